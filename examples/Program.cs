// A short host program: builds a small project in the stand-in host, creates MPPlatform "MP1",
// shows its pages and prints the result. Starts: (none) the new-group wizard, "configure" the
// configuration wizard, "properties" the property grid; with "--auto" each runs without user input.
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib;
using torneTec.Common.Wizard;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.InterfaceDefinitions.PlatformManagement.Assignment;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.Dialogs.Controls;
using torneTec.PlatformManagement.Host;
using torneTec.PlatformObjects;
using torneTec.PlatformObjects.Configuration;
using torneTec.Visualization.PropertyGrid;

namespace torneTec.Examples
{
    /// <summary>
    /// Runs one of three demos, chosen by the first argument that is not "--auto", and returns the
    /// process exit code: 0 on success, 1 when the wizard is canceled, 2 for an unknown argument.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            bool auto = args.Contains("--auto");
            // For example, {"--auto", "configure"} gives start "configure" with auto true, and an
            // empty argument list gives "new".
            string start = args.FirstOrDefault(a => a != "--auto") ?? "new";
            HostProject host = new HostProject();
            // Fills the host project with three DS1006 board platforms before any multiprocessor
            // group is created.
            Array.ForEach(new[] { "DS1006_A", "DS1006_B", "DS1006_C" }, name => host.Create(new BoardPlatform(PlatformType.DS1006), name));

            // A second, registered but inactive MP platform to copy from.
            MPPlatform other = host.Create(new MPPlatform(), "MP2");
            other.PoActive = false;
            // The register info is filled through the automation interface and then handed to MP2;
            // the members R1 to R3 are then given to the group itself by AddMembers.
            MPRegisterInfo info = new MPRegisterInfo();
            info.Create(host, "MP2");
            Array.ForEach(new[] { "R1", "R2", "R3" }, name => ((IPmMultiprocessorRegisterInfo)info).AddWithCustomName(PlatformType.DS1006, name));
            other.Register(info);
            AddMembers(other, "R1 R2 R3");

            // MP1 is the platform that every demo works on.
            MPPlatform mp = host.Create(new MPPlatform(), "MP1");
            // Must come before any window is created, so it sits ahead of the wizard and the
            // property form.
            Application.EnableVisualStyles();
            switch (start)
            {
                case "new":
                    return RunWizard(mp, mp.ProvideWizardPages(WizardPurpose.NewPlatform, 0), auto);
                case "configure":
                    // The configuration pages work on existing members, so MP1 gets two members,
                    // P1 and P2, first.
                    AddMembers(mp, "P1 P2");
                    return RunWizard(mp, new MPConfigurationCoordinator(mp, host).ProvideWizardPages(), auto);
                case "properties":
                    // Only "properties" leaves the switch; the other cases return. The three links
                    // form a ring: P1 port 0 to P2 port 1, P2 port 2 to P3 port 3, and P3 port 1
                    // to P1 port 2.
                    IPlatformObject[] m = AddMembers(mp, "P1 P2 P3");
                    TopologyInformation topology = ((Device)mp.Device).Topology;
                    topology.Link(m[0].PoName, 0, m[1].PoName, 1);
                    topology.Link(m[1].PoName, 2, m[2].PoName, 3);
                    topology.Link(m[2].PoName, 1, m[0].PoName, 2);
                    break;
                default:
                    Console.Error.WriteLine("usage: Example.exe [configure|properties] [--auto]");
                    return 2;
            }

            // "properties": the topology rows, then the group in the host's property grid.
            MPTopologyGridList rows = mp.TopologyDataList;
            Console.WriteLine("Gigalink topology of " + mp.PoName + " (system type " + mp.SystemType + "):");
            // Each row is read through its type descriptor. A row without a property named
            // Gigalink0 to Gigalink3 gives a null descriptor, and GetValue then throws a
            // NullReferenceException.
            for (int i = 0; i < rows.Count; i++)
            {
                object row = rows.Item(i);
                PropertyDescriptorCollection links = TypeDescriptor.GetProperties(row);
                Console.WriteLine("  {0,-14} {1}", row, string.Join("  ", Enumerable.Range(0, 4).Select(n => "Gigalink" + n + "=" + links["Gigalink" + n].GetValue(row))));
            }

            Form form = new Form { Text = mp.PoName + " properties", Size = new System.Drawing.Size(520, 560) };
            form.Controls.Add(new XGrid { Dock = DockStyle.Fill, SelectedObject = mp });
            if (auto)
            {
                // BeginInvoke posts the close, so it runs only after Shown returns and the form
                // has appeared once.
                form.Shown += (sender, e) => form.BeginInvoke(new Action(form.Close));
            }

            // Blocks until the form closes.
            Application.Run(form);
            return 0;
        }

        /// <summary>Gives the group one DS1006 member per name, as the device layer does.</summary>
        private static IPlatformObject[] AddMembers(MPPlatform mp, string names)
        {
            ((IMPGroupDataSink)mp).SetMpSystemAssingmentInfo(names.Split(' ').Length, "DS1006", names);
            ((IMPGroupDataSink)mp).TriggerChildrenRequested();
            // The count is the number of space-separated names ("P1 P2" gives 2). The children
            // exist only after TriggerChildrenRequested.
            return ((IPlatformGroup)mp).GetChildren();
        }

        private static int RunWizard(MPPlatform mp, object[] pages, bool auto)
        {
            // Page objects that are not controls are dropped, so the page count can be smaller
            // than the array given.
            WizardForm wizard = new WizardForm(pages.OfType<Control>().ToArray());
            if (auto)
            {
                wizard.Shown += (sender, e) => wizard.BeginInvoke(new Action(wizard.RunAuto));
            }

            Application.Run(wizard);
            // Finished stays false when the window is closed through Cancel or the title bar.
            if (!wizard.Finished)
            {
                Console.WriteLine("Wizard canceled.");
                return 1;
            }

            Console.WriteLine("Assignment of " + mp.PoName + ":");
            foreach (IAssignmentInfo child in ((IPlatformAssignment)mp).AssignmentInfo.Children)
            {
                // The port address is printed in hex, for example 0x300.
                Console.WriteLine("  {0,-6} port 0x{1:X}  {2}  {3}  net client '{4}'", child.ProcessorName, child.PortAddress, child.PlatformType, child.ConnectionType, child.NetClient);
            }

            return 0;
        }
    }

    /// <summary>The host's wizard, small: one page at a time with Back, Next, Finish and Cancel.</summary>
    internal class WizardForm : Form
    {
        /// <summary>
        /// The pages must hold at least one control, since the constructor shows index 0 straight
        /// away.
        /// </summary>
        private readonly Control[] m_pages;
        private readonly Panel m_pagePanel = new Panel { Dock = DockStyle.Fill };
        private readonly Label m_caption = new Label { Dock = DockStyle.Top, Height = 24 };
        private readonly Button m_back = new Button { Text = "< Back" };
        private readonly Button m_next = new Button { Text = "Next >" };
        private readonly Button m_finish = new Button { Text = "Finish" };
        private readonly Button m_cancel = new Button { Text = "Cancel" };
        /// <summary>
        /// -1 means no page is shown yet, so the first ShowPage skips PaneLeft.
        /// </summary>
        private int m_index = -1;

        public WizardForm(Control[] pages)
        {
            m_pages = pages;
            Text = "MP platform wizard";
            Size = new System.Drawing.Size(720, 480);
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            // With right-to-left flow the buttons read Back, Next, Finish, Cancel from the left.
            buttons.Controls.AddRange(new Control[] { m_cancel, m_finish, m_next, m_back });
            // The page panel fills the form, so it is added first: WinForms docks it last, into
            // the space the caption and the button bar leave.
            Controls.AddRange(new Control[] { m_pagePanel, m_caption, buttons });
            m_back.Click += (sender, e) => ShowPage(m_index - 1);
            m_next.Click += (sender, e) => Next();
            m_finish.Click += (sender, e) => Finish();
            // Closing without setting Finished makes OnFormClosed send WizardCanceled.
            m_cancel.Click += (sender, e) => Close();
            ShowPage(0);
        }

        public bool Finished { get; private set; }

        /// <summary>Presses Next through the pages and then Finish; the new-group page first gets its type and two rows.</summary>
        public void RunAuto()
        {
            do
            {
                // The page is filled only while its tree is still empty: the first type is chosen
                // and Add is pressed twice.
                ConfigureMultiprocessorControl control = m_pages[m_index] as ConfigureMultiprocessorControl;
                if (control != null && control.Tree.Nodes.Count == 0)
                {
                    control.MpTypeComboBox.SelectedIndex = 0;
                    control.AddButton.PerformClick();
                    control.AddButton.PerformClick();
                }
            }
            while (m_index < m_pages.Length - 1 && Next());

            Finish();
            if (!Finished)
            {
                // The number is 1-based, as in ShowPage's output.
                Console.WriteLine("Page {0} refuses to go on.", m_index + 1);
                Close();
            }
        }

        /// <summary>Closing ends the wizard: WizardFinished on each pane after Finish, else WizardCanceled.</summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Every IWizardPane page is told, in page order, including pages that were never
            // shown.
            foreach (IWizardPane pane in m_pages.OfType<IWizardPane>())
            {
                (Finished ? new Action(pane.WizardFinished) : pane.WizardCanceled)();
            }

            base.OnFormClosed(e);
        }

        /// <summary>The page's answer to Next and Finish.</summary>
        private bool PageAllows()
        {
            IWizardInhibitNextPage inhibit = m_pages[m_index] as IWizardInhibitNextPage;
            IWizardPaneFlowControl flow = m_pages[m_index] as IWizardPaneFlowControl;
            // A page that implements neither interface always allows going on.
            return (inhibit == null || inhibit.IsSwitchToNextPageAllowed) && (flow == null || flow.PaneConfigurationComplete);
        }

        private bool Next()
        {
            bool allowed = PageAllows();
            if (allowed)
            {
                ShowPage(m_index + 1);
            }

            // The result lets RunAuto stop on a refusing page.
            return allowed;
        }

        private void Finish()
        {
            // When the page refuses, Finished stays false and the wizard remains open.
            Finished = PageAllows();
            if (Finished)
            {
                Close();
            }
        }

        private void ShowPage(int index)
        {
            (m_index >= 0 ? m_pages[m_index] as IWizardPane : null)?.PaneLeft();
            m_index = index;
            Control page = m_pages[index];
            page.Dock = DockStyle.Fill;
            // Clearing only removes the previous page from the panel; the page itself is kept for
            // later use.
            m_pagePanel.Controls.Clear();
            m_pagePanel.Controls.Add(page);
            // Without a caption provider, the page's type name is shown instead.
            m_caption.Text = (page as IWizardCaptionStringProvider)?.CaptionString ?? page.GetType().Name;
            m_back.Enabled = index > 0;
            m_next.Enabled = index < m_pages.Length - 1;
            // For example, with 3 pages at index 2, Back and Finish are enabled and Next is
            // disabled.
            m_finish.Enabled = index == m_pages.Length - 1;
            (page as IWizardPane)?.PaneEntered();
            Console.WriteLine("Page {0} of {1}: {2}", index + 1, m_pages.Length, m_caption.Text);
        }
    }
}

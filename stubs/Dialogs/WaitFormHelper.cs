// Stand-in for the host program: the wait form and window-handle wrapper of torneTec.PlatformManagement.Dialogs.
namespace torneTec.PlatformManagement.Dialogs
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Shows a small borderless form with a text while a long call runs; Dispose closes it.
    /// </summary>
    public class WaitFormHelper : IDisposable
    {
        private readonly IWin32Window m_owner;
        private readonly Point m_location;
        private readonly string m_text;
        private Form m_form;

        public WaitFormHelper(IWin32Window owner, Point location, string text)
        {
            m_owner = owner;
            m_location = location;
            m_text = text;
        }

        /// <summary>
        /// The text of the last wait form shown (by any helper).
        /// </summary>
        public static string LastText { get; private set; }

        public string Text
        {
            get { return m_text; }
        }

        /// <summary>
        /// Shows the form at once (the caller blocks the message loop, so a delay could never
        /// elapse); <paramref name="delay"/> is kept as given by the caller, in milliseconds.
        /// </summary>
        public void ShowWaitForm(int delay)
        {
            if (m_form != null)
            {
                return;
            }

            LastText = m_text;
            m_form = new Form();
            m_form.FormBorderStyle = FormBorderStyle.None;
            m_form.ShowInTaskbar = false;
            m_form.Size = new Size(300, 60);
            m_form.Text = m_text;
            Label label = new Label();
            label.Dock = DockStyle.Fill;
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.BorderStyle = BorderStyle.FixedSingle;
            label.Text = m_text;
            m_form.Controls.Add(label);

            if (m_location != Point.Empty)
            {
                m_form.StartPosition = FormStartPosition.Manual;
                m_form.Location = m_location;
            }
            else
            {
                m_form.StartPosition = FormStartPosition.CenterScreen;
            }

            Form ownerForm = m_owner == null ? null : Control.FromHandle(m_owner.Handle) as Form;
            if (ownerForm != null)
            {
                m_form.Show(ownerForm);
            }
            else
            {
                m_form.Show();
            }

            m_form.Refresh();
        }

        public void Dispose()
        {
            if (m_form != null)
            {
                m_form.Close();
                m_form.Dispose();
                m_form = null;
            }
        }
    }

    /// <summary>
    /// Presents a native window handle as an <see cref="IWin32Window"/>.
    /// </summary>
    public class NativeWindowWrapper : IWin32Window
    {
        private readonly IntPtr m_handle;

        public NativeWindowWrapper(IntPtr handle)
        {
            m_handle = handle;
        }

        public IntPtr Handle
        {
            get { return m_handle; }
        }
    }
}

namespace torneTec.PlatformObjects.UITypeEditors
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using torneTec.InterfaceDefinitions.PlatformManagement.Internal;

    /// <summary>
    /// Drop-down editor for a net client: offers the network clients used recently, as the
    /// edited object gives them through <see cref="IRecentNetworkClients"/>. Any other text can
    /// still be typed in.
    /// </summary>
    public class RecentNetworkClientsTypeEditor : UITypeEditor
    {
        #region UITypeEditor Members
        /// <summary>
        /// The recent clients are chosen from a drop-down list.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// Shows the recent clients and returns the one chosen; without a choice, or without recent
        /// clients, the value stays.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService editorService = provider != null ? provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService : null;
            IRecentNetworkClients recentClients = context != null ? context.Instance as IRecentNetworkClients : null;
            List<string> clients = recentClients != null ? recentClients.RecentNetworkClients : null;
            if (editorService == null || clients == null)
            {
                return value;
            }

            ListBox listBox = new ListBox();
            listBox.BorderStyle = BorderStyle.None;
            foreach (string client in clients)
            {
                listBox.Items.Add(client);
            }

            listBox.SelectedItem = value as string;
            listBox.Click += (sender, e) => editorService.CloseDropDown();
            editorService.DropDownControl(listBox);
            return listBox.SelectedItem ?? value;
        }
        #endregion UITypeEditor Members
    }
}

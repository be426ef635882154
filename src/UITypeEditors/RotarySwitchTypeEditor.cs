namespace torneTec.PlatformObjects.UITypeEditors
{
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;

    /// <summary>
    /// Drop-down editor for a port address: offers the rotary switch positions 0x300 to 0x3F0,
    /// the default port addresses of the boards.
    /// </summary>
    public class RotarySwitchTypeEditor : UITypeEditor
    {
        #region Constants
        /// <summary>
        /// The port address of the first switch position
        /// </summary>
        private const int FirstPortAddress = 0x300;

        /// <summary>
        /// The distance of two switch positions
        /// </summary>
        private const int PortAddressStep = 0x10;

        /// <summary>
        /// The number of switch positions
        /// </summary>
        private const int PositionCount = 16;
        #endregion Constants

        #region UITypeEditor Members
        /// <summary>
        /// The port addresses are chosen from a drop-down list.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// Shows the port addresses as "0x300", "0x310", ... and returns the one chosen; without a
        /// choice the value stays.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService editorService = provider != null ? provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService : null;
            if (editorService == null)
            {
                return value;
            }

            ListBox listBox = new ListBox();
            listBox.BorderStyle = BorderStyle.None;
            for (int position = 0; position < PositionCount; position++)
            {
                listBox.Items.Add("0x" + (FirstPortAddress + (position * PortAddressStep)).ToString("X"));
            }

            listBox.SelectedItem = value as string;
            listBox.Click += (sender, e) => editorService.CloseDropDown();
            editorService.DropDownControl(listBox);
            return listBox.SelectedItem ?? value;
        }
        #endregion UITypeEditor Members
    }
}

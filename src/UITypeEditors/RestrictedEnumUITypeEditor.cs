namespace torneTec.PlatformObjects.UITypeEditors
{
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using torneTec.Visualization.PropertyGrid;

    /// <summary>
    /// Drop-down editor for an enum property that offers only the values the edited object
    /// allows through <see cref="IRestrictEnumeration"/>.
    /// </summary>
    public class RestrictedEnumUITypeEditor : UITypeEditor
    {
        #region UITypeEditor Members
        /// <summary>
        /// The values are chosen from a drop-down list.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// Shows the allowed values and returns the one chosen; without a choice the value stays.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService editorService = provider != null ? provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService : null;
            if (editorService == null || context == null || context.PropertyDescriptor == null || !context.PropertyDescriptor.PropertyType.IsEnum)
            {
                return value;
            }

            // An object that does not restrict its values gets all values of the enum.
            Type enumType = context.PropertyDescriptor.PropertyType;
            IRestrictEnumeration restriction = context.Instance as IRestrictEnumeration;
            ListBox listBox = new ListBox();
            listBox.BorderStyle = BorderStyle.None;
            foreach (object enumValue in Enum.GetValues(enumType))
            {
                if (restriction == null || restriction.IsValidEnumValue(context.PropertyDescriptor.Name, enumType, enumValue))
                {
                    listBox.Items.Add(enumValue);
                }
            }

            listBox.SelectedItem = value;
            listBox.Click += (sender, e) => editorService.CloseDropDown();
            editorService.DropDownControl(listBox);
            return listBox.SelectedItem ?? value;
        }
        #endregion UITypeEditor Members
    }
}

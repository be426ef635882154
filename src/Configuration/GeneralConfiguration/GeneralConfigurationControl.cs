using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using torneTec.Visualization.PropertyGrid;

namespace torneTec.PlatformObjects.Configuration.GeneralConfiguration
{
    /// <summary>
    /// A user control for general Multiprocessor platform configuration.
    /// </summary>
    /// <remarks>
    /// Contains components to view and modify the General Configuration of a Multiprocessor platform.
    /// </remarks>
    public class GeneralConfigurationControl : WizardUserControl
    {
        #region Event SelectedPlatformChanged

        /// <summary>
        /// Raised when a new platform is selected in <see cref="availableComboBox"/>.
        /// </summary>
        public event EventHandler SelectedPlatformChanged;

        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Controls

        private XGrid Grid;
        private ComboBox availableComboBox;
        private Label label1;
        private Label label2;
        private Label InfoText;

        #endregion

        #region Contructor

        /// <summary>
        /// Constructs a new <see cref="GeneralConfigurationControl"/> object.
        /// </summary>
        public GeneralConfigurationControl()
        {
            this.InitializeComponent();
            // The handler is hooked after InitializeComponent so it exists on the created combo
            // box. It forwards user selection changes as SelectedPlatformChanged.
            this.availableComboBox.SelectedIndexChanged += new EventHandler(this.availableComboBox_SelectedIndexChanged);
        }

        #endregion

        #region protected override void Dispose( bool disposing )

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Grid = new XGrid();
            this.availableComboBox = new ComboBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.InfoText = new Label();
            base.SuspendLayout();
            this.Grid.AccessibleName = "";
            this.Grid.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;
            this.Grid.CellBackgroundColor = SystemColors.Window;
            this.Grid.DisplayMode = DisplayMode.TwoColumnsInOne;
            this.Grid.FooterHeight = 94;
            this.Grid.FooterVisible = true;
            this.Grid.HeaderVisible = false;
            this.Grid.IsReadOnly = false;
            this.Grid.IsStoreExpandableStateActive = true;
            this.Grid.Location = new Point(6, 62);
            this.Grid.Name = "Grid";
            this.Grid.PropertyChangeCounter = 0;
            this.Grid.SelectedObject = null;
            this.Grid.SelectedObjects = null;
            this.Grid.Size = new Size(337, 274);
            this.Grid.TabIndex = 0;
            this.Grid.TableCellBackgroundColor = SystemColors.Window;
            this.Grid.UndoStack = null;
            this.Grid.ViewMode = ViewMode.Standard;
            this.Grid.ViewSerial = false;
            this.availableComboBox.FormattingEnabled = true;
            this.availableComboBox.Location = new Point(6, 18);
            this.availableComboBox.Name = "availableComboBox";
            this.availableComboBox.Size = new Size(121, 21);
            this.availableComboBox.TabIndex = 1;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(99, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Available Platforms:";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(3, 44);
            this.label2.Name = "label2";
            this.label2.Size = new Size(112, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "General Configuration:";
            this.InfoText.Anchor = AnchorStyles.Left |  AnchorStyles.Bottom;
            this.InfoText.AutoSize = true;
            this.InfoText.Location = new Point(3, 339);
            this.InfoText.Name = "InfoText";
            this.InfoText.Size = new Size(0, 13);
            this.InfoText.TabIndex = 4;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.InfoText);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.availableComboBox);
            base.Controls.Add(this.Grid);
            base.Name = "GeneralConfigurationControl";
            base.Size = new Size(343, 352);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        #endregion

        #region ComboBox SelectedIndexChanged event handler

        /// <summary>
        /// Event handler on selected index changed.
        /// </summary>
        /// <param name="sender">The <see cref="System.Windows.Forms.ComboBox"/> control which is invoking this event.</param>
        /// <param name="e">A <see cref="System.EventArgs"/> class.</param>
        private void availableComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            //fire the SelectedPlatformChanged event
            if (this.SelectedPlatformChanged != null)
            {
                // Reuses the combo box's EventArgs and reports this control as the sender instead
                // of the combo box.
                this.SelectedPlatformChanged(this, e);
            }
        }

        #endregion

        #region Public Properties

        #region public object GridObject { set }

        /// <summary>
        /// Sets the object which is displayed in the <see cref="XGrid"/> ui.
        /// </summary>
        public object GridObject
        {
            set
            {
                // Passes null as the second argument of the grid's SetSelectedObject.
                this.Grid.SetSelectedObject(value, null);
            }
        }

        #endregion

        #region public object[] ComboBoxItems { set }

        /// <summary>
        /// Sets the platforms that are presented in the combo box.
        /// </summary>
        public object[] ComboBoxItems
        {
            // Replaces the whole list. Clearing can change the selection and raise
            // SelectedPlatformChanged before the new items are added.
            set
            {
                this.availableComboBox.Items.Clear();
                this.availableComboBox.Items.AddRange(value);
            }
        }

        #endregion

        #region Public Property SelectedPlatform

        /// <summary>
        /// Gets or sets the selected platform in the <see cref="ComboBox"/> control.
        /// </summary>
        /// <remarks>
        /// The platform which is selected in the combo box control.
        /// </remarks>
        public object SelectedPlatform
        {
            // Null when nothing is selected. The items are whatever objects were passed to
            // ComboBoxItems.
            get
            {
                return this.availableComboBox.SelectedItem;
            }
            set
            {
                // Setting an item that isn't in the list leaves the selection unchanged; a real
                // change raises SelectedPlatformChanged.
                this.availableComboBox.SelectedItem = value;
            }
        }

        /// <summary>
        /// Gets or sets the information text that is displayed at the lower left corner of the general configuration page.
        /// </summary>
        /// <remarks>
        /// The information text shown in the lower left corner of the general configuration page.
        /// </remarks>
        public string InformationText
        {
            get
            {
                return this.InfoText.Text;
            }
            set
            {
                this.InfoText.Text = value;
            }
        }

        #endregion

        #endregion
    }
}

/*
 * A wizard pane that shows an editable property grid above Add and Remove buttons. The buttons do
 * nothing here: each click is passed on as AddButtonClicked or RemoveButtonClicked, so the owner
 * decides what adding or removing means. The owner turns the buttons on or off through AddAllowed
 * and RemoveAllowed and sets the object to edit through GridObject. InitializeComponent, called
 * from the constructor, builds the grid and both buttons before any of these members is used.
 */
namespace torneTec.PlatformObjects.Configuration.MemberConfiguration
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using torneTec.Visualization.PropertyGrid;

    /// <summary>
    /// A wizard pane for member configuration
    /// </summary>
    public class MemberConfigurationControl : WizardUserControl
    {
        /// <summary>
        /// Event vor add button clicked notification
        /// </summary>
        public event EventHandler AddButtonClicked;

        /// <summary>
        /// Event vor remove button clicked notification
        /// </summary>
        public event EventHandler RemoveButtonClicked;

        /// <summary>
        /// UI container
        /// </summary>
        private IContainer components;

        /// <summary>
        /// The grid container
        /// </summary>
        public XGrid Grid;

        /// <summary>
        /// The add button
        /// </summary>
        private Button addButton;

        /// <summary>
        /// The remove button
        /// </summary>
        private Button removeButton;

        /// <summary>
        /// Initializes a new instance of the MemberConfigurationControl class
        /// </summary>
        public MemberConfigurationControl()
        {
            // This must run before anything else, because AddAllowed, RemoveAllowed and GridObject
            // use the child controls it creates.
            this.InitializeComponent();
        }

        /// <summary>
        /// The add button has been clicked.
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void addButton_Click(object sender, EventArgs e)
        {
            // With no subscriber, the click is ignored.
            if (this.AddButtonClicked != null)
            {
                // The sender is this pane, not the button, so subscribers get the pane.
                this.AddButtonClicked(this, new EventArgs());
            }
        }

        /// <summary>
        /// The remove button has been clicked.
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void removeButton_Click(object sender, EventArgs e)
        {
            if (this.RemoveButtonClicked != null)
            {
                this.RemoveButtonClicked(this, new EventArgs());
            }
        }

        /// <summary>
        /// Add button state
        /// </summary>
        public bool AddAllowed
        {
            get
            {
                // The state lives only in the button's Enabled property; there is no separate flag
                // to keep in sync.
                return this.addButton.Enabled;
            }

            set
            {
                this.addButton.Enabled = value;
            }
        }

        /// <summary>
        /// Remove button state
        /// </summary>
        public bool RemoveAllowed
        {
            get
            {
                return this.removeButton.Enabled;
            }

            set
            {
                // Disabling the button blocks clicks, so RemoveButtonClicked is not raised while
                // this is false.
                this.removeButton.Enabled = value;
            }
        }

        /// <summary>
        /// Set the object manager data object
        /// </summary>
        public object GridObject
        {
            // This property has no getter; the edited object can be read only from Grid.
            set
            {
                this.Grid.SetSelectedObject(value, null);
            }
        }

        /// <summary>
        /// Release component resources
        /// </summary>
        /// <param name="disposing">Disposing resources</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            // Base disposal also disposes the grid and buttons, since they were added to Controls.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Called from constructor
        /// </summary>
        private void InitializeComponent()
        {
            this.Grid = new XGrid();

            // 
            // grid
            // 
            this.Grid.AccessibleName = string.Empty;
            this.Grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.Grid.CellBackgroundColor = SystemColors.Window;
            this.Grid.DisplayMode = DisplayMode.Boolean;
            this.Grid.FooterHeight = 90;
            this.Grid.FooterVisible = true;
            this.Grid.HeaderVisible = true;
            this.Grid.IsReadOnly = false;
            this.Grid.IsStoreExpandableStateActive = true;
            this.Grid.Location = new Point(0, 0);
            this.Grid.Name = "Grid";
            this.Grid.PropertyChangeCounter = 0;
            this.Grid.SelectedObject = null;
            this.Grid.SelectedObjects = null;
            this.Grid.Size = new Size(402, 218);
            this.Grid.TabIndex = 0;
            this.Grid.TableCellBackgroundColor = SystemColors.Window;
            this.Grid.UndoStack = null;
            this.Grid.ViewMode = ViewMode.Custom;
            this.Grid.ViewSerial = false;

            this.addButton = new System.Windows.Forms.Button();
            this.removeButton = new System.Windows.Forms.Button();
            this.SuspendLayout();

            this.addButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.addButton.Location = new System.Drawing.Point(3, 224);
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(75, 23);
            this.addButton.TabIndex = 1;
            this.addButton.Text = "Add";
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new System.EventHandler(this.addButton_Click);

            this.removeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.removeButton.Location = new System.Drawing.Point(84, 224);
            this.removeButton.Name = "removeButton";
            this.removeButton.Size = new System.Drawing.Size(75, 23);
            this.removeButton.TabIndex = 2;
            this.removeButton.Text = "Remove";
            this.removeButton.UseVisualStyleBackColor = true;
            this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
            
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.removeButton);
            this.Controls.Add(this.addButton);
            this.Controls.Add(this.Grid);
            this.Name = "MemberConfigurationControl";
            this.Size = new System.Drawing.Size(405, 256);
            this.ResumeLayout(false);
        }
    }
}

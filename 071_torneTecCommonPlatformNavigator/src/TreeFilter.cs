/*
 * A modal dialog of four checkboxes. DeviceContextMenu shows it from its Filter item and reads the
 * four boolean properties after ShowDialog returns OK. The constructor sizes the group box to the
 * widest checkbox so translated labels fit, keeps the width of the button strip, and gives the
 * form and its controls fixed Name and AccessibleName values. Select All and Deselect All set all
 * four boxes at once, while OK and Cancel end the dialog through their DialogResult values. When
 * shown modally, the form announces its opening and closing to accessibility clients. Checkbox
 * states persist for as long as the same instance is reused.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace torneTec.Common.PlatformNavigator
{
    /// <summary>
    /// Dialog for the Filter menu item.
    /// </summary>
    public class TreeFilter : Form
    {
        #region Creation, Initialization, Destruction
        /// <summary>
        /// Constructor for TreeFilter.
        /// </summary>
        public TreeFilter ()
        {
            InitializeComponent ();
            // Measured after InitializeComponent, this is the part of the form width not covered
            // by the group box, the strip that holds the buttons. It is added back after the box
            // is resized, so that strip keeps its width.
            int buttonWidth = this.Size.Width - this.m_groupBox1.Size.Width;
            // Finds the widest of the four checkboxes. They are AutoSize, so their widths follow
            // the label text. With the designer widths (online 142, experiment 130, measuring 125,
            // connected 119), online wins at 142.
            int checboxBoxWidth = this.m_onlineDevices.Width;
            if (checboxBoxWidth < this.m_devicesInExperiment.Width)
            {
                checboxBoxWidth = this.m_devicesInExperiment.Width;
            }
            if (checboxBoxWidth < this.m_connectedDevices.Width)
            {
                checboxBoxWidth = this.m_connectedDevices.Width;
            }
            if (checboxBoxWidth < this.m_measuringDevices.Width)
            {
                checboxBoxWidth = this.m_measuringDevices.Width;
            }
            //resize groupbox visibility for translation.
            this.m_groupBox1.Size = new System.Drawing.Size (checboxBoxWidth + 40, 120);
            // The box is now widest checkbox + 40 wide and always 120 high; for example 142 + 40 =
            // 182 by 120. The form becomes that width plus buttonWidth and keeps its height. Its
            // MinimumSize of 300 by 220 limits how narrow it can get, and the right-anchored
            // buttons follow its right edge.
            this.Size = new System.Drawing.Size (this.m_groupBox1.Size.Width + buttonWidth, this.Size.Height);
            // Fixed names replace the designer names and are copied into AccessibleName. This
            // gives each control an identifier that does not depend on the resource-based Text.
            this.Name = "dsDeviceFilterDialog";
            this.AccessibleName = this.Name;

            this.m_okButton.Name = "dsOK";
            this.m_okButton.AccessibleName = this.m_okButton.Name;

            this.m_cancelButton.Name = "dsCancel";
            this.m_cancelButton.AccessibleName = this.m_cancelButton.Name;

            this.m_devicesInExperiment.Name = "dsExperimentDevices";
            this.m_devicesInExperiment.AccessibleName = this.m_devicesInExperiment.Name;

            this.m_connectedDevices.Name = "dsConnectedDevices";
            this.m_connectedDevices.AccessibleName = this.m_connectedDevices.Name;

            this.m_measuringDevices.Name = "dsMeasuringDevices";
            this.m_measuringDevices.AccessibleName = this.m_measuringDevices.Name;

            this.m_onlineDevices.Name = "dsOnlineDevices";
            this.m_onlineDevices.AccessibleName = this.m_onlineDevices.Name;

            this.m_selectAll.Name = "dsSelectAll";
            this.m_selectAll.AccessibleName = this.m_selectAll.Name;

            this.m_deselectAll.Name = "dsDeselectAll";
            this.m_deselectAll.AccessibleName = this.m_deselectAll.Name;
        }

        #endregion
        #region Event Handlers
        /// <summary>
        /// Event handler for the Ok Button.
        /// </summary>
        /// <param name="sender">Object.</param>
        /// <param name="e">Event Argument.</param>
        private void OkButtonClick (object sender, EventArgs e)
        {
            // The button's DialogResult of OK is what ShowDialog returns to DeviceContextMenu. For
            // a form shown modally, Close hides it without disposing it, so the same instance and
            // its checkbox states can be shown again.
            this.Close ();
        }

        /// <summary>
        /// Event handler for the Select All Button.
        /// </summary>
        /// <param name="sender">Object.</param>
        /// <param name="e">Event Argument.</param>
        private void SelectAllClick (object sender, EventArgs e)
        {
            // Changes only the boxes. Nothing reaches the filter bits in DeviceContextMenu until
            // the dialog ends with OK.
            this.m_connectedDevices.Checked = true;
            this.m_devicesInExperiment.Checked = true;
            this.m_measuringDevices.Checked = true;
            this.m_onlineDevices.Checked = true;
        }

        /// <summary>
        /// Event handler for the Deselect All Button.
        /// </summary>
        /// <param name="sender">Object.</param>
        /// <param name="e">Event Argument.</param>
        private void DeselectAllClick (object sender, EventArgs e)
        {
            // Like SelectAllClick, this changes only the boxes. The caller reads them only after
            // an OK result.
            this.m_connectedDevices.Checked = false;
            this.m_devicesInExperiment.Checked = false;
            this.m_measuringDevices.Checked = false;
            this.m_onlineDevices.Checked = false;
        }

        #endregion
        #region Public Members
        /// <summary>
        /// Returns the value of the DevicesInExperiment Checkbox.
        /// </summary>
        public bool DevicesInExperiment
        {
            // DeviceContextMenu reads this as filter bit 0. ConnectedDevices feeds bit 1,
            // OnlineDevices bit 2 and MeasuringDevices bit 3.
            get { return this.m_devicesInExperiment.Checked; }
        }

        /// <summary>
        /// Returns the value of the ConnectedDevices Checkbox.
        /// </summary>
        public bool ConnectedDevices
        {
            // Read after the dialog has closed. Because the form is hidden rather than disposed,
            // this still returns the last checked state.
            get { return this.m_connectedDevices.Checked; }
        }

        /// <summary>
        /// Returns the value of the MeasuringDevices Checkbox.
        /// </summary>
        public bool MeasuringDevices
        {
            get { return this.m_measuringDevices.Checked; }
        }

        /// <summary>
        /// Returns the value of the OnlineDevices Checkbox.
        /// </summary>
        public bool OnlineDevices
        {
            get { return this.m_onlineDevices.Checked; }
        }
        #endregion
        #region Protected Members
        /// <summary>
        /// Invoke OnLoad event handler.
        /// </summary>
        /// <param name="e">EventArgs.</param>
        protected override void OnLoad (EventArgs e)
        {
            base.OnLoad (e);
            // Modal is true only while the form is shown through ShowDialog, so a modeless Show
            // sends no start notification.
            if (this.Modal)
            {
                // NOTE: Modal dialogs need to notify that it is open via "SystemDialogStart"
                this.AccessibilityNotifyClients (System.Windows.Forms.AccessibleEvents.SystemDialogStart, 0, (-1));
            }
        }

        /// <summary>
        /// Invoke OnClosing event handler.
        /// </summary>
        /// <param name="e">CancelEventArgs</param>
        protected override void OnClosing (CancelEventArgs e)
        {
            // Tested before base.OnClosing raises the Closing event, so the end notice depends on
            // e.Cancel as it stands before any Closing subscriber runs.
            if (this.Modal && !e.Cancel)
            {
                // NOTE:  dialogs need to notify that it will be closed via "SystemDialogEnd"
                this.AccessibilityNotifyClients (System.Windows.Forms.AccessibleEvents.SystemDialogEnd, 0, (-1));
            }
            base.OnClosing (e);
        }
        #endregion
        #region Protected Inherited Members
        /// <summary> Caller should dispose of this form when it is not needed. </summary>
        protected override void Dispose (bool disposing)
        {
            // Detaches the three Click handlers and disposes components only when disposing is
            // true and components is set. The Cancel button has no handler to detach.
            if (disposing && this.components != null)
            {
                this.m_okButton.Click -= this.OkButtonClick;
                this.m_selectAll.Click -= this.SelectAllClick;
                this.m_deselectAll.Click -= this.DeselectAllClick;
                this.components.Dispose ();
            }
            base.Dispose (disposing);
        }

        #endregion
        #region Private Members
        private System.ComponentModel.IContainer components;

        private Button m_okButton;
        private Button m_cancelButton;
        private GroupBox m_groupBox1;
        private CheckBox m_devicesInExperiment;
        private CheckBox m_connectedDevices;
        private CheckBox m_measuringDevices;
        private CheckBox m_onlineDevices;
        private Button m_selectAll;
        private Button m_deselectAll;
        #endregion
        #region Windows Form Designer generated code
        /// <summary>
        /// Designer setup. The four checkboxes are stacked in the group box from y 20 to y 89 with
        /// tab order experiment 1, connected 2, online 3, measuring 4. OK and Cancel take tabs 5
        /// and 6, and Select All and Deselect All take 7 and 8.
        /// </summary>
        private void InitializeComponent ()
        {
            this.m_okButton = new Button ();
            this.m_cancelButton = new Button ();
            this.m_groupBox1 = new GroupBox ();
            this.m_onlineDevices = new CheckBox ();
            this.m_devicesInExperiment = new CheckBox ();
            this.m_measuringDevices = new CheckBox ();
            this.m_connectedDevices = new CheckBox ();
            this.m_selectAll = new Button ();
            this.m_deselectAll = new Button ();
            this.m_groupBox1.SuspendLayout ();
            this.SuspendLayout ();
            // 
            // m_okButton
            // 
            this.m_okButton.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            // Clicking OK makes ShowDialog return DialogResult.OK. Because OK is also the
            // AcceptButton set below, pressing Enter gives the same result.
            this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_okButton.Location = new System.Drawing.Point (124, 152);
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.Size = new System.Drawing.Size (75, 23);
            this.m_okButton.TabIndex = 5;
            this.m_okButton.Text = Properties.Resources.BN_OK;
            this.m_okButton.UseVisualStyleBackColor = true;
            this.m_okButton.Click += this.OkButtonClick;
            // 
            // m_cancelButton
            // 
            this.m_cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            // Cancel has no Click handler. Its Cancel result alone ends the modal dialog, and
            // DeviceContextMenu then skips its filter update.
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelButton.Location = new System.Drawing.Point (205, 152);
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.Size = new System.Drawing.Size (75, 23);
            this.m_cancelButton.TabIndex = 6;
            this.m_cancelButton.Text = Properties.Resources.BN_CANCEL;
            this.m_cancelButton.UseVisualStyleBackColor = true;
            // 
            // m_groupBox1
            // 
            this.m_groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            // The group box is anchored on all four sides, so it stretches with the form in both
            // directions.
            this.m_groupBox1.Controls.Add (this.m_onlineDevices);
            this.m_groupBox1.Controls.Add (this.m_devicesInExperiment);
            this.m_groupBox1.Controls.Add (this.m_measuringDevices);
            this.m_groupBox1.Controls.Add (this.m_connectedDevices);
            this.m_groupBox1.Location = new System.Drawing.Point (12, 12);
            this.m_groupBox1.Name = "m_groupBox1";
            this.m_groupBox1.Size = new System.Drawing.Size (187, 116);
            this.m_groupBox1.TabIndex = 0;
            this.m_groupBox1.TabStop = false;
            this.m_groupBox1.Text = "Filter";
            // 
            // m_onlineDevices
            // 
            this.m_onlineDevices.AutoSize = true;
            this.m_onlineDevices.Location = new System.Drawing.Point (6, 66);
            this.m_onlineDevices.Name = "m_onlineDevices";
            // This is the designer width only. AutoSize recomputes it from the resource Text, and
            // that recomputed width is what the constructor compares.
            this.m_onlineDevices.Size = new System.Drawing.Size (142, 17);
            this.m_onlineDevices.TabIndex = 3;
            this.m_onlineDevices.Text = Properties.Resources.LB_Online;
            this.m_onlineDevices.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.m_onlineDevices.UseVisualStyleBackColor = true;
            // 
            // m_devicesInExperiment
            // 
            this.m_devicesInExperiment.AutoSize = true;
            this.m_devicesInExperiment.Location = new System.Drawing.Point (6, 20);
            this.m_devicesInExperiment.Name = "m_devicesInExperiment";
            this.m_devicesInExperiment.Size = new System.Drawing.Size (130, 17);
            this.m_devicesInExperiment.TabIndex = 1;
            this.m_devicesInExperiment.Text = Properties.Resources.LB_INEXPERIMENT;
            this.m_devicesInExperiment.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.m_devicesInExperiment.UseVisualStyleBackColor = true;
            // 
            // m_measuringDevices
            // 
            this.m_measuringDevices.AutoSize = true;
            this.m_measuringDevices.Location = new System.Drawing.Point (6, 89);
            this.m_measuringDevices.Name = "m_measuringDevices";
            this.m_measuringDevices.Size = new System.Drawing.Size (125, 17);
            this.m_measuringDevices.TabIndex = 4;
            this.m_measuringDevices.Text = Properties.Resources.LB_MEASUREMENT;
            this.m_measuringDevices.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.m_measuringDevices.UseVisualStyleBackColor = true;
            // 
            // m_connectedDevices
            // 
            this.m_connectedDevices.AutoSize = true;
            this.m_connectedDevices.Location = new System.Drawing.Point (6, 43);
            this.m_connectedDevices.Name = "m_connectedDevices";
            this.m_connectedDevices.Size = new System.Drawing.Size (119, 17);
            this.m_connectedDevices.TabIndex = 2;
            this.m_connectedDevices.Text = Properties.Resources.LB_CONNECTED;
            this.m_connectedDevices.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.m_connectedDevices.UseVisualStyleBackColor = true;
            // 
            // m_selectAll
            // 
            this.m_selectAll.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            // Anchored top-right, so Select All and Deselect All stay at the same distance from
            // the right edge when the constructor changes the form width.
            this.m_selectAll.Location = new System.Drawing.Point (208, 20);
            this.m_selectAll.Name = "m_selectAll";
            this.m_selectAll.Size = new System.Drawing.Size (76, 23);
            this.m_selectAll.TabIndex = 7;
            this.m_selectAll.Text = Properties.Resources.BN_SELECTALL;
            this.m_selectAll.UseVisualStyleBackColor = true;
            this.m_selectAll.Click += this.SelectAllClick;
            // 
            // m_deselectAll
            // 
            this.m_deselectAll.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_deselectAll.Location = new System.Drawing.Point (209, 49);
            this.m_deselectAll.Name = "m_deselectAll";
            this.m_deselectAll.Size = new System.Drawing.Size (75, 23);
            this.m_deselectAll.TabIndex = 8;
            this.m_deselectAll.Text = Properties.Resources.BN_DESELECTALL;
            this.m_deselectAll.UseVisualStyleBackColor = true;
            this.m_deselectAll.Click += this.DeselectAllClick;
            // 
            // TreeFilter
            // 
            this.AcceptButton = this.m_okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            // Client area of 295 by 187. The constructor later replaces the outer width and keeps
            // the outer height.
            this.ClientSize = new System.Drawing.Size (295, 187);
            this.Controls.Add (this.m_deselectAll);
            this.Controls.Add (this.m_selectAll);
            this.Controls.Add (this.m_groupBox1);
            this.Controls.Add (this.m_cancelButton);
            this.Controls.Add (this.m_okButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            // A minimum outer size of 300 by 220, which sets a lower limit on the width the
            // constructor can give the form.
            this.MinimumSize = new System.Drawing.Size (300, 220);
            this.Name = "TreeFilter";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Filter";
            // The dialog stays above other windows, opens centred on the screen and has no taskbar
            // entry.
            this.TopMost = true;
            this.m_groupBox1.ResumeLayout (false);
            // Forces a layout pass on the group box after resuming, which ResumeLayout(false)
            // alone skips. This happens before the constructor reads the checkbox widths.
            this.m_groupBox1.PerformLayout ();
            this.ResumeLayout (false);
        }

        #endregion
    }
}

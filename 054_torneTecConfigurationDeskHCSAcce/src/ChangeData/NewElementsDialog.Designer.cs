namespace torneTec.ConfigurationDesk.HCSAccess.ChangeData
{
    partial class NewElementsDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            this.m_btOk = new System.Windows.Forms.Button();
            this.m_btCancel = new System.Windows.Forms.Button();
            this.m_labelNumericInput = new System.Windows.Forms.Label();
            this.m_btHelp = new System.Windows.Forms.Button();
            this.m_niNumber = new NumericInputUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.m_niNumber)).BeginInit();
            this.SuspendLayout();
            // 
            // m_btOk
            // 
            this.m_btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btOk.Location = new System.Drawing.Point(11, 61);
            this.m_btOk.Name = "m_btOk";
            this.m_btOk.Size = new System.Drawing.Size(75, 23);
            this.m_btOk.TabIndex = 2;
            this.m_btOk.Text = "OK";
            this.m_btOk.UseVisualStyleBackColor = true;
            this.m_btOk.Click += new System.EventHandler(this.ButtonOkClicked);
            // 
            // m_btCancel
            // 
            this.m_btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btCancel.Location = new System.Drawing.Point(92, 61);
            this.m_btCancel.Name = "m_btCancel";
            this.m_btCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btCancel.TabIndex = 3;
            this.m_btCancel.Text = "Cancel";
            this.m_btCancel.UseVisualStyleBackColor = true;
            // 
            // m_labelNumericInput
            // 
            this.m_labelNumericInput.Location = new System.Drawing.Point(8, 14);
            this.m_labelNumericInput.Name = "m_labelNumericInput";
            this.m_labelNumericInput.Size = new System.Drawing.Size(155, 13);
            this.m_labelNumericInput.TabIndex = 0;
            this.m_labelNumericInput.Text = "Number of elements";
            // 
            // m_btHelp
            // 
            this.m_btHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btHelp.Location = new System.Drawing.Point(173, 61);
            this.m_btHelp.Name = "m_btHelp";
            this.m_btHelp.Size = new System.Drawing.Size(75, 23);
            this.m_btHelp.TabIndex = 4;
            this.m_btHelp.Text = "Help";
            this.m_btHelp.UseVisualStyleBackColor = true;
            this.m_btHelp.Click += new System.EventHandler(this.HelpClicked);
            // 
            // m_niNumber
            // 
            this.m_niNumber.Location = new System.Drawing.Point(12, 34);
            this.m_niNumber.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.m_niNumber.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.m_niNumber.Name = "m_niNumber";
            this.m_niNumber.Size = new System.Drawing.Size(155, 20);
            this.m_niNumber.TabIndex = 1;
            this.m_niNumber.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // NewElementsDialog
            // 
            this.AcceptButton = this.m_btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.m_btCancel;
            this.ClientSize = new System.Drawing.Size(263, 96);
            this.ControlBox = false;
            this.Controls.Add(this.m_btHelp);
            this.Controls.Add(this.m_labelNumericInput);
            this.Controls.Add(this.m_niNumber);
            this.Controls.Add(this.m_btCancel);
            this.Controls.Add(this.m_btOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewElementsDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Create items";
            ((System.ComponentModel.ISupportInitialize)(this.m_niNumber)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button m_btOk;
        private System.Windows.Forms.Button m_btCancel;
        private NumericInputUpDown m_niNumber;
        private System.Windows.Forms.Label m_labelNumericInput;
        private System.Windows.Forms.Button m_btHelp;
    }
}

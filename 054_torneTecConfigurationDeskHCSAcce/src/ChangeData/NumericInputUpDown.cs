using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace torneTec.ConfigurationDesk.HCSAccess.ChangeData
{
    /// <summary>
    /// A customized numeric up down control.
    /// </summary>
    public class NumericInputUpDown : NumericUpDown
    {
        /// <summary>
        /// Needed for building control into Microsoft Visual Studio Designer.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public NumericInputUpDown()
        {
            InitializeComponent();
        }
          
        /// <summary>
        /// Overrides the UpdateEditText function so that the text in the text box is not replaced by the value
        /// </summary>
        protected override void UpdateEditText()
        {
        }

        /// <summary>
        /// Selects the text in the text box when the control receives the focus
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected override void OnGotFocus(EventArgs e)
        {
             // The base call comes first so the control has focus before the selection. Selecting
             // all the text lets typing replace the number.
             base.OnGotFocus(e);

             // With empty text there is nothing to select, so Select is skipped.
             if ((this.Text != null) && (this.Text.Length > 0))
             {
                 // select the whole text
                 this.Select(0, (this.Text.Length));
             }
        }

        /// <summary>
        /// Override DownButton, Buttons do not call UpdateEditText
        /// </summary>
        public override void DownButton()
        {
            // The own UpdateEditText is empty, so typed text is never rewritten from Value. The
            // buttons change Value, so the base method is called explicitly to show the new
            // number.
            base.DownButton();

            // when preesing the buttons there is an other effect as at keybord press.
            // seems that the buttons don't check the gray area.
            base.UpdateEditText();
        }
        /// <summary>
        /// Override UpButton, Buttons do not call UpdateEditText
        /// </summary>
        public override void UpButton()
        {
            // Same reason as DownButton: without this the arrow buttons would change Value but
            // leave the old text visible.
            base.UpButton();

            // when preesing the buttons there is an other effect as at keybord press.
            // seems that the buttons don't check the gray area.
            base.UpdateEditText();
        }

        #region Component Designer generated code

        /// <summary>
        /// Dispose override to enable designer
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    // components only holds designer-created parts; the control itself is released
                    // by the base call.
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support 
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}

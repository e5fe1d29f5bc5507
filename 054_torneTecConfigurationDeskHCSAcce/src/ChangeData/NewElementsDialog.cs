#region Using directives

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using System.Drawing;

using torneTec.ConfigurationDesk.HCSAccess.ChangeData;

#endregion

namespace torneTec.ConfigurationDesk.HCSAccess.ChangeData
{
    /// <summary>
    /// Generic dialog to create arbitrary number of elements in the configuration desk automation client.
    /// </summary>
    public partial class NewElementsDialog : Form
    {
        /// <summary>
        /// This value contains the result of a value check.
        /// </summary>
        public enum ValueCheck
        {
            /// <summary>
            /// no check was performed
            /// </summary>
            NotChecked = 0,
            /// <summary>
            /// value is ok
            /// </summary>
            ValueIsValid,
            /// <summary>
            /// value is less then the minimum
            /// </summary>
            ValueExceedsMin,
            /// <summary>
            /// value is greater then the maximum
            /// </summary>
            ValueExceedsMax,
            /// <summary>
            /// value isn't convertible to a decimal
            /// </summary>
            ValueIsNaN
        }

        /// <summary>
        /// Contains a information about a value check
        /// </summary>
        public class ValueCheckEventArgs : EventArgs
        {
            private ValueCheck m_valueCheck;
            private string m_valueText;
            private int m_MinValue;
            private int m_MaxValue;

            /// <summary>
            /// Construct the Arguments.
            /// </summary>
            /// <param name="vc">Type of value check : To big, to small, NAN</param>
            /// <param name="vs">The string that should converted to a value</param>
            /// <param name="min">The minimum that is set to the dialog</param>
            /// <param name="max">The maximum that is set to the dialog</param>
            public ValueCheckEventArgs(ValueCheck vc, string vs, int min, int max)
            {
                m_valueCheck = vc;
                m_valueText = vs;
                m_MinValue = min;
                m_MaxValue = max;
            }
            /// <summary>
            /// The set minimum for the check
            /// </summary>
            public int MinValue
            {
                get { return m_MinValue; }
            }
            /// <summary>
            /// The set maximum for the check
            /// </summary>
            public int MaxValue
            {
                get { return m_MaxValue; }
            }
            /// <summary>
            /// the result of the value check
            /// </summary>
            public ValueCheck ValueCheck
            {
                get { return m_valueCheck; }
            }
            /// <summary>
            /// The string that should be converted to a value
            /// </summary>
            public string ValueText
            {
                get { return m_valueText; }
            }
        }


        static readonly string LABELDOTS    = "...";
        private bool m_displayErrorMessageBox;
        private CultureInfo m_currentCulture;
        private ToolTip m_toolTip;
        private bool m_isAutoSizeNUDLabel;
        private string m_completeNumericLabel;
        private Decimal? m_startValue;

        /// <summary>
        /// Construct a generic NewElementsDialog.
        /// Implements a context sensitive help and the language is US English by default.
        /// </summary>
        public NewElementsDialog()
        {
            this.InitializeComponent();
            // The designer sets ControlBox to false, so it is turned back on here after
            // InitializeComponent.
            this.ControlBox = true;         // needed so that it has get the icon
            this.MinimizeBox = false;       // like a modal dialog
            this.MaximizeBox = false;       // like a modal dialog
            this.m_startValue = new decimal?();

            this.m_toolTip = new ToolTip();
            this.m_isAutoSizeNUDLabel = false;
            this.m_displayErrorMessageBox = true;
            this.m_currentCulture = new CultureInfo("en-US"); //a US English Culture
            // work around to allow negative value in the UI
            this.m_niNumber.Minimum = new decimal(-1, -1, -1, true, 0);
            this.m_niNumber.Maximum = new decimal(-1, -1, -1, false, 0);
            // arrow keys
            m_niNumber.InterceptArrowKeys = true;

            this.CurrentMinimum = new decimal(-1, -1, -1, true, 0);
            this.CurrentMaximum = new decimal(-1, -1, -1, false, 0);

            // Must run after InitializeComponent, because it overwrites the designer texts with
            // the en-US resource strings.
            this.UpdateControlLabels();

            // for the AutomationIDs in the TestGui
            // this should help to have more unique AutomationIDs
            this.m_btOk.Name = "dsOkButton";
            // AccessibleName mirrors Name so UI automation can find each control by that name.
            this.m_btOk.AccessibleName = this.m_btOk.Name;
            this.m_btOk.AccessibleDescription = "OkButtonForDialog";

            this.m_btCancel.Name = "dsCancelButton";
            this.m_btCancel.AccessibleName = this.m_btCancel.Name;
            this.m_btCancel.AccessibleDescription = "CancelButtonForDialog";

            this.m_btHelp.Name = "dsHelpButton";
            this.m_btHelp.AccessibleName = this.m_btHelp.Name;
            this.m_btHelp.AccessibleDescription = "HelpButtonForDialog";

            this.m_labelNumericInput.Name = "dsLabelForNumericUpDown";
            this.m_labelNumericInput.AccessibleName = this.m_labelNumericInput.Name;
            this.m_labelNumericInput.AccessibleDescription = "LabelForNumericUpDown";
            
            this.m_niNumber.Name = "dsNumericUpDown";
            this.m_niNumber.AccessibleName = this.m_niNumber.Name;
            this.m_niNumber.AccessibleDescription = "NumericUpDownControl";
        }

        /// <summary>
        /// This event is raised when the value of the dialog isn't valid. 
        /// While a dialog window is opened the window can be closed. 
        /// So the information about the validation could be missed and there is no error message.
        /// </summary>
        public event EventHandler<ValueCheckEventArgs> ValueValidationFailed;

        /// <summary>
        /// Called when [load].
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Applied again at load so the label follows the last LabelAutoSizeNumericUpDown
            // setting.
            m_labelNumericInput.AutoSize = m_isAutoSizeNUDLabel;    // distribute the setting to the associated label
            if (m_startValue.HasValue)
            {
                Decimal v = m_startValue.Value;
                // Text is set rather than Value, because the own UpdateEditText never writes Value
                // into the text. StartValue is not range-checked here; an out-of-range start value
                // is caught when OK is pressed.
                m_niNumber.Text = v.ToString();
            }
            else
            {
                // Without a start value the minimum is shown. With the constructor's default range
                // this is decimal.MinValue.
                m_niNumber.Text = this.CurrentMinimum.ToString();
            }

            // Focusing selects the whole text via NumericInputUpDown.OnGotFocus.
            m_niNumber.Focus();
        }

        /// <summary>
        /// Overrides the OnClosing function of Form to prevent the closing of the dialog if the value isn't ok.
        /// </summary>
        /// <param name="e">CancelEventArgs of the standard value</param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Only a close with OK is checked; Cancel or the close box close with any text.
            // Cancelling here keeps the dialog open after ButtonOkClicked has already notified the
            // user.
            if ((this.DialogResult == DialogResult.OK) && (CheckNumericUpDownValue() != ValueCheck.ValueIsValid))
            {
                e.Cancel = true; // check value here
            }
            base.OnClosing(e);
        }

        /// <summary>
        /// Gets or sets if a message box should be displayed if the value of the dialog isn't valid.
        /// The default is that the message should be displayed.
        /// </summary>
        public bool DisplayErrorMessageBox
        {
            get { return m_displayErrorMessageBox; }
            set { m_displayErrorMessageBox = value; }
        }

        /// <summary>
        /// Gets or sets the start value for the text box
        /// </summary>
        public Decimal? StartValue
        {
            get { return m_startValue; }
            set { m_startValue = value; }
        }

        /// <summary>
        /// Gets or sets the CultureInfo to determine the language for the dialog.
        /// Default is US.
        /// </summary>
        public CultureInfo CurrentCulture
        {
            get { return m_currentCulture; }
            set
            {
                m_currentCulture = value;
                this.UpdateControlLabels();
            }
        }

        /// <summary>
        /// Gets or sets if the label should be extended when the length of the text is bigger as the control.
        /// Default is no
        /// </summary>
        public bool LabelAutoSizeNumericUpDown
        {
            get { return m_isAutoSizeNUDLabel; }
            set
            {
                m_isAutoSizeNUDLabel = value;
                this.UpdateNumericUpDownLabel();
            }
        }

        /// <summary>
        /// Gets or sets the value of the inputUpDown control.
        /// </summary>
        public Decimal CurrentNumber
        {
            get { return this.m_niNumber.Value; }
            // NumericUpDown throws ArgumentOutOfRangeException if the value lies outside
            // Minimum..Maximum.
            set { this.m_niNumber.Value = value; }
        }

        /// <summary>
        /// Gets or sets the minimum value of the inputUpDown control.
        /// </summary>
        public Decimal CurrentMinimum
        {
            get { return this.m_niNumber.Minimum; }
            // NumericUpDown raises Value, and if needed Maximum, when Minimum is set above them.
            set { this.m_niNumber.Minimum = value; }
        }

        /// <summary>
        /// Gets or sets the maximum value of the inputUpDown control.
        /// </summary>
        public Decimal CurrentMaximum
        {
            get { return this.m_niNumber.Maximum; }
            set { this.m_niNumber.Maximum = value; }
        }

        /// <summary>
        /// Gets or sets the label of the input to constraint the value.
        /// </summary>
        public string NumericUpDownControlLabel
        {
            get { return this.m_labelNumericInput.Text;}
            set 
            { 
                // The full text is kept for the tooltip and for re-fitting when width or auto-size
                // changes. The label itself may show a shortened form.
                m_completeNumericLabel = value;
                // The tooltip always shows the full text, even when the label is cut to "...".
                m_toolTip.SetToolTip(this.m_labelNumericInput, m_completeNumericLabel);
                UpdateNumericUpDownLabel();
            }
        }

        #region internal behavior

        private void UpdateControlLabels()
        {
          
            // because the default format for dialog is US
            this.m_btOk.Text = global::torneTec.ConfigurationDesk.HCSAccess.ChangeData.Properties.Resources.ResourceManager.GetString("NewElementsDialogOkButton", m_currentCulture);
            this.m_btCancel.Text = global::torneTec.ConfigurationDesk.HCSAccess.ChangeData.Properties.Resources.ResourceManager.GetString("NewElementsDialogCancelButton", m_currentCulture);
            this.m_btHelp.Text = global::torneTec.ConfigurationDesk.HCSAccess.ChangeData.Properties.Resources.ResourceManager.GetString("NewElementsDialogHelpButton", m_currentCulture);

            // This resets the label to the default text, so setting CurrentCulture after
            // NumericUpDownControlLabel replaces a custom label on screen.
            this.m_labelNumericInput.Text = global::torneTec.ConfigurationDesk.HCSAccess.ChangeData.Properties.Resources.ResourceManager.GetString("NewElementsDialogDefaultLabelNumericUpDown", m_currentCulture);
        }

        private void UpdateNumericUpDownLabel()
        {
            m_labelNumericInput.SuspendLayout();

            // this switches between the "..." label and the complete description
            m_labelNumericInput.AutoSize = m_isAutoSizeNUDLabel;
            // In fixed mode the label may be as wide as the up-down box. In auto-size mode it may
            // reach from its left edge to the form's right edge.
            int availableLabelWidth = m_niNumber.Width;

            if (!this.LabelAutoSizeNumericUpDown)
            {
                m_labelNumericInput.Width = m_niNumber.Width;
            }
            else
            {
                availableLabelWidth = this.Width - m_labelNumericInput.Location.X;
            }
            this.m_labelNumericInput.Text = this.FitNumericUpDownLabel(availableLabelWidth);

            m_labelNumericInput.ResumeLayout(true);
        }

        /// <summary>
        /// Resize the label text to not overlap the surrounding
        /// </summary>
        /// <param name="_width">
        /// Because you can move and resize object to a form there is no default value.
        /// So you need to give the width to the function to prevent the overlapping.
        /// </param>
        /// <returns>
        /// returns the complete text or the dotted one if the label to long
        /// </returns>
        private string FitNumericUpDownLabel(int _width)
        {
            string shorterLabel = string.Empty;

            // CreateGraphics needs the window handle, so the measurements use the form's font at
            // screen resolution.
            using (Graphics g = this.CreateGraphics())
            {
                g.PageUnit = GraphicsUnit.Pixel;
                // size of the complete string 
                SizeF labelBox = g.MeasureString(this.m_completeNumericLabel, this.Font);
                Size l = labelBox.ToSize();

                // Example: with an available width of 155 and text measuring 200, the text is
                // shortened; at 150 it is kept whole.
                if(l.Width > _width)
                {
                    // size of the dots
                    SizeF labelDotBox = g.MeasureString(LABELDOTS, this.Font);
                    // width of an "W" the biggest letter
                    SizeF labelBoxW = g.MeasureString("W", this.Font);

                    Size labelSize = labelBoxW.ToSize();
                    Size dotBoxSize = labelDotBox.ToSize();

                    // Reserves room for the dots plus one "W", so the last character added still
                    // fits. Example: 155 - 12 - 11 = 132 pixels left for text.
                    int availableLabelWidthWithoutDots = _width - dotBoxSize.Width - labelSize.Width;
          
                    // remove the dots element to be sure that the blank text is not to big
                    m_labelNumericInput.Text = m_completeNumericLabel;

                    // The result keeps at least one character and at most Length - 1 characters
                    // before the dots.
                    int i = 1;
                    do
                    {
                        shorterLabel = this.m_completeNumericLabel.Substring(0, i);
                        i++;
                        // if the length is to big the loop should be finished
                        labelBox = g.MeasureString(shorterLabel, this.Font);
                        l = labelBox.ToSize();

                    } while ((l.Width < availableLabelWidthWithoutDots) && (i < this.m_completeNumericLabel.Length));

                    shorterLabel += LABELDOTS;
                    m_labelNumericInput.Text = shorterLabel;
                }
                else
                {
                    shorterLabel = this.m_completeNumericLabel;
                }
            }
            return shorterLabel;
        }

        private Nullable<Decimal> ConvertFromString(string p)
        {
            Nullable<Decimal> value = null;
            try
            {
                Decimal parsed;
                if (Decimal.TryParse(p, out parsed))
                {
                    value = parsed;
                }
            }
            catch(ArgumentException /*ae*/ )
            {
            }

            return value;
        }


        /// <summary>
        /// Get the current value as Nullable&lt;Int32&gt;.
        /// Because of range checks in the control, the integer value can't be outside of the range.
        /// The converion could possibly faild on integer side.
        /// </summary>
        /// <returns>Null to indicate an error. Otherwise a value of the control</returns>
        public Nullable<Int32> GetCurrentNumericUpDownValueAsNullableInt32()
        {
            return this.ConvertToInt32(this.m_niNumber.Value);
        }

        /// <summary>
        /// Set the control value with an Int32 value.
        /// Because of range checks in the control, the value can't be outside of the range.
        /// </summary>
        /// <param name="cn">the new value</param>
        /// <returns>false to indicate an error, otherwise true</returns>
        public bool SetCurrentNumericUpDownValueFromInt32(Int32 cn)
        {
            Nullable<Decimal> d = this.ConvertFromInt32(cn);
            if (d == null)
            {
                return false;
            }
            this.m_niNumber.Value = d.Value;
            return true;
        }

        /// <summary>
        /// Set the control value with Int32 as minimum.
        /// Because of range checks in the control, the value can't be outside of the range.
        /// </summary>
        /// <param name="cmi">a minimum value</param>
        /// <returns>false to indicate an error, otherwise true</returns>
        public bool SetCurrentNumericUpDownMinimumFromInt32(Int32 cmi)
        {
            Nullable<Decimal> d = this.ConvertFromInt32(cmi);
            if (d == null)
            {
                return false;
            }
            this.m_niNumber.Minimum = d.Value;
            return true;
        }

        /// <summary>
        /// Get the current minimum as Nullable&lt;Int32&gt;.
        /// Because of range checks in the control, the integer value can't be outside of the range.
        /// The converion could possibly faild on integer side.
        /// </summary>
        /// <returns>Null to indicate an error. Otherwise a minimum value of the control</returns>
        public Nullable<Int32> GetCurrentNumericUpDownMinimumAsNullableInt32()
        {
            return this.ConvertToInt32(this.m_niNumber.Minimum);
        }

        /// <summary>
        /// Set the control value with Int32 as maximum.
        /// Because of range checks in the control, the value can't be outside of the range.
        /// </summary>
        /// <param name="cma">a maximum value</param>
        /// <returns>false to indicate an error, otherwise true</returns>
        public bool SetCurrentNumericUpDownMaximumFromInt32(Int32 cma)
        {
            Nullable<Decimal> d = this.ConvertFromInt32(cma);
            if (d == null)
            {
                return false;
            }
            this.m_niNumber.Maximum = d.Value;
            return true;
        }

        /// <summary>
        /// Get the current maximum as Nullable&lt;Int32&gt;.
        /// Because of range checks in the control, the integer value can't be outside of the range.
        /// The converion could possibly faild on integer side.
        /// </summary>
        /// <returns>Null to indicate an error. Otherwise a maximum value of the control</returns>
        public Nullable<Int32> GetCurrentNumericUpDownMaximumAsNullableIn32()
        {
            return this.ConvertToInt32(this.m_niNumber.Maximum);
        }


        private Nullable<Decimal> ConvertFromInt32(Int32 ci)
        {
            Nullable<Decimal> d;
            try
            {
                // Every Int32 fits exactly in a decimal, so this conversion never yields null.
                Decimal z = ((IConvertible)ci).ToDecimal(this.m_currentCulture);
                d = z;
            }
            catch(ArgumentNullException /*ane*/ )
            {
                d = null;
            }
            catch(NotSupportedException /*nse*/)
            {
                d = null;
            }

            return d;
        }

        private Nullable<Int32> ConvertToInt32(Decimal d)
        {
            Nullable<Int32> i;
            try
            {
                // Truncates toward zero, so 2.7 becomes 2. Values outside the Int32 range give
                // null.
                i = decimal.ToInt32(d);
            }
            catch(OverflowException /*oe*/ )
            {
                i = null;
            }

            return i;
        }

        /// <summary>
        /// Create a HelpEventArgs for triggering the help event.
        /// </summary>
        private void HelpClicked(object sender, EventArgs e)
        {
            // The help button's position stands in for the mouse position, and the form's
            // HelpRequested event is raised.
            HelpEventArgs clickArgs = new HelpEventArgs(m_btHelp.Location);
            this.OnHelpRequested(clickArgs);
        }

        private void ButtonOkClicked(object sender, EventArgs e)
        {
            // The check reads the text, not Value, so out-of-range or non-numeric input is caught
            // before the control could clamp or reject it.
            ValueCheck rangeCheck = this.CheckNumericUpDownValue();
            if (rangeCheck != ValueCheck.ValueIsValid)
            {
                // The button's DialogResult is OK, so the form still tries to close. OnClosing
                // repeats the check and cancels the close.
                RangeCheckUserNotify(rangeCheck);
                // would give the numericUpDown control the focus.
                m_niNumber.Focus();
            }
        }

        private ValueCheck CheckNumericUpDownValue()
        {
            Nullable<Decimal> current = ConvertFromString(m_niNumber.Text);

            if (current == null)
            {
                return ValueCheck.ValueIsNaN;
            }
            else if (current < m_niNumber.Minimum)
            {
                return ValueCheck.ValueExceedsMin;
            }
            else if (current > m_niNumber.Maximum)
            {
                return ValueCheck.ValueExceedsMax;
            }
            else
            {
                return ValueCheck.ValueIsValid;
            }
        }

        private void RangeCheckUserNotify(ValueCheck rc)
        {
            // NotChecked and ValueIsValid never notify.
            if ((rc != ValueCheck.ValueIsValid) && (rc != ValueCheck.NotChecked))
            {
                // The event is raised before the message box, so subscribers learn of the failure
                // even when the box is turned off.
                FireValueValidationFailedEvent(rc);
                if (m_displayErrorMessageBox)
                {
                    string msg = string.Empty;
                    switch (rc)
                    {
                        case ValueCheck.ValueExceedsMin:
                            msg = global::torneTec.ConfigurationDesk.HCSAccess.ChangeData.Properties.Resources.ResourceManager.GetString("NewElementsDialogRangeMinimumWarning", m_currentCulture);
                            msg += ": ";
                            msg += this.CurrentMinimum.ToString();
                            break;

                        case ValueCheck.ValueExceedsMax:
                            msg = global::torneTec.ConfigurationDesk.HCSAccess.ChangeData.Properties.Resources.ResourceManager.GetString("NewElementsDialogRangeMaximumWarning", m_currentCulture);
                            msg += ": ";
                            msg += this.CurrentMaximum.ToString();
                            break;

                        case ValueCheck.ValueIsNaN:
                            msg = global::torneTec.ConfigurationDesk.HCSAccess.ChangeData.Properties.Resources.ResourceManager.GetString("NewElementsDialogNotaNumberWarning", m_currentCulture);
                            break;
                    }

                    string msgBoxCaption = global::torneTec.ConfigurationDesk.HCSAccess.ChangeData.Properties.Resources.ResourceManager.GetString("NewElementsDialogMessageBoxCaption", m_currentCulture);
                    // Stop icon with an OK button only. The texts come from resources in
                    // m_currentCulture.
                    MessageBox.Show(msg, msgBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Stop);   // now language independent because of resources

                    this.m_niNumber.Focus();
                }
            }
        }

        private void FireValueValidationFailedEvent(ValueCheck rc)
        {
            if (ValueValidationFailed != null)
            {
                // Only raised when someone subscribes. Bounds that do not convert to Int32 are
                // reported as Int32.MinValue or Int32.MaxValue.
                this.ValueValidationFailed(this, new ValueCheckEventArgs(rc, this.m_niNumber.Text, this.GetCurrentNumericUpDownMinimumAsNullableInt32() ?? Int32.MinValue, this.GetCurrentNumericUpDownMaximumAsNullableIn32() ?? Int32.MaxValue));
                m_niNumber.Focus();
            }
        }

        #endregion
    }
}

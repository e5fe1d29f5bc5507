using System;
using System.Windows.Forms;

namespace torneTec.ConfigurationDesk.HCSAccess.ChangeData
{
    /// <summary>
    /// Contains the type of help requerst that instantiated the event and the help file.
    /// </summary>
    public class HelpRequestedEventArgs : HelpEventArgs
    {
        /// <summary>
        /// Construct a HelpRequestedEventArgs.
        /// </summary>
        /// <param name="hId"> ID as integer to an entry in the help file that is used for context sensitive help. </param>
        /// <param name="hF"> Gives the name and the path of help file. </param>
        /// <param name="oA"> Standard ControlButton ClickEventArgs. </param>
        /// <param name="dH"> Window handle of the raising dialog. </param>
        public HelpRequestedEventArgs(int hId, string hF, HelpEventArgs oA, IntPtr dH)
            : base(oA.MousePos)
        {
            // oA must not be null. Its MousePos has already been read by the base constructor call
            // before this body runs.
            m_helpFile = hF;
            m_helpID = hId;
            m_dialogHandle = dH;
            // Copies the Handled flag so a handler that already marked the click args as handled
            // keeps that state.
            Handled = oA.Handled;
        }

        private int m_helpID;
        /// <summary>
        /// ID as integer to an entry in the help file that is used for context sensitive help.
        /// </summary>
        public int HelpID
        {
            get { return m_helpID; }
        }

        private string m_helpFile;
        /// <summary>
        /// Gives the name and the path of the help file.
        /// </summary>
        public string HelpFile
        {
            get { return m_helpFile; }
        }

        private IntPtr m_dialogHandle;
        /// <summary>
        /// Window handle of the raising dialog.
        /// </summary>
        public IntPtr ParentHandle
        {
            get { return m_dialogHandle; }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;

namespace torneTec.Common.Foundation.GUIDataStructures.Menus
{
    /// <summary>
    /// A menu item that knows the text and the static/dynamic environment it was made for; whether it
    /// may run is asked of <see cref="LicenseAvailableFunctor"/> when it is clicked.
    /// </summary>
    public class GeneralMenuItem : ToolStripMenuItem
    {
        public GeneralMenuItem(string originalText, string staticEnv, string dynamicEnv)
            : this(originalText, staticEnv, dynamicEnv, new string[0])
        {
        }

        public GeneralMenuItem(string originalText, string staticEnv, string dynamicEnv, IEnumerable<string> args)
            : base(originalText + string.Concat(args ?? new string[0]))
        {
            OriginalText = originalText;
            StaticEnv = staticEnv;
            DynamicEnv = dynamicEnv;
        }

        /// <summary>Decides whether a clicked item may run; null lets every item run.</summary>
        public static Functor<GeneralMenuItem, bool> LicenseAvailableFunctor { get; set; }

        /// <summary>Told of each item that ran, with the time it took.</summary>
        public static VoidFunctor<GeneralMenuItem, TimeSpan> MenuItemExecutedFunctor { get; set; }

        public string OriginalText { get; private set; }

        public string StaticEnv { get; private set; }

        public string DynamicEnv { get; private set; }

        public Functor<bool> EnabledFunctor { get; set; }

        public Functor<bool> CheckedFunctor { get; set; }

        private VoidFunctor<GeneralMenuItem> m_DropDownItemsFunctor;

        /// <summary>Fills the drop-down items each time the drop-down opens.</summary>
        public VoidFunctor<GeneralMenuItem> DropDownItemsFunctor
        {
            get { return m_DropDownItemsFunctor; }
            set
            {
                m_DropDownItemsFunctor = value;
                // An empty drop-down would never open: a placeholder stands until it is filled.
                if (value != null && DropDownItems.Count == 0)
                    DropDownItems.Add(new ToolStripSeparator());
            }
        }

        public override bool Enabled
        {
            get { return base.Enabled && (EnabledFunctor == null || EnabledFunctor()); }
            set { base.Enabled = value; }
        }

        /// <summary>Rebuilds the drop-down items through <see cref="DropDownItemsFunctor"/>.</summary>
        public void FillDropDownItems()
        {
            if (m_DropDownItemsFunctor == null)
                return;
            DropDownItems.Clear();
            m_DropDownItemsFunctor(this);
        }

        protected override void OnDropDownShow(EventArgs e)
        {
            FillDropDownItems();
            base.OnDropDownShow(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (CheckedFunctor != null)
                Checked = CheckedFunctor();
            base.OnPaint(e);
        }

        protected override void OnClick(EventArgs e)
        {
            if (LicenseAvailableFunctor != null && !LicenseAvailableFunctor(this))
                return;
            Stopwatch watch = Stopwatch.StartNew();
            base.OnClick(e);
            if (MenuItemExecutedFunctor != null)
                MenuItemExecutedFunctor(this, watch.Elapsed);
        }
    }
}

/*
 * Keeps a dictionary of named values per control in a ConditionalWeakTable, so the stored data
 * does not keep a control alive and goes away once the control is collected.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace torneTec.Common.Foundation.GUIDataStructures.Misc
{
    /// <summary>Named data attached to a control by whoever hosts it (e.g. how to activate its tool window).</summary>
    public static class AdditionalControlData
    {
        private static readonly ConditionalWeakTable<Control, Dictionary<string, object>> data = new ConditionalWeakTable<Control, Dictionary<string, object>>();

        public static void SetAdditionalData(Control control, string name, object value)
        {
            // GetOrCreateValue makes the control's dictionary on the first set; setting a name
            // again replaces its value.
            data.GetOrCreateValue(control)[name] = value;
        }

        public static object GetAdditionalData(Control control, string name)
        {
            object value;
            Dictionary<string, object> values;
            // Gives null for a control with no data or for an unknown name, the same as for a
            // stored null.
            return data.TryGetValue(control, out values) && values.TryGetValue(name, out value) ? value : null;
        }
    }
}

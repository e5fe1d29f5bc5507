using System.Globalization;
using System.Threading;

namespace torneTec.Common.Foundation.GUIDataStructures.Misc
{
    /// <summary>The language the program's texts are shown in: the one the program was started with.</summary>
    public static class LocalizationImpl
    {
        public static CultureInfo UICulture { get; private set; }

        /// <summary>Takes the UI language of the starting thread as the program's language.</summary>
        public static void Initialize()
        {
            UICulture = Thread.CurrentThread.CurrentUICulture;
        }

        /// <summary>Makes the program's language the default of every thread started later.</summary>
        public static void InterpretDefaultLocalization()
        {
            CultureInfo.DefaultThreadCurrentUICulture = UICulture;
        }
    }
}

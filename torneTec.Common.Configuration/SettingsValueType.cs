using System.Runtime.InteropServices;

namespace torneTec.Common.Configuration
{
    /// <summary>The type a setting is stored with.</summary>
    public enum SettingsValueType
    {
        Ldt_String = 0,
        Ldt_Int32 = 1,
    }

    /// <summary>The program's installation: where its files are.</summary>
    [Guid("5E2B7A91-3C4D-4E8F-9A1B-6C7D8E9F0A13")]
    public interface IEnvironmentAccessor
    {
        /// <summary>The folder of the installation set (the products installed together).</summary>
        string InstallationSetPath { get; }
    }
}

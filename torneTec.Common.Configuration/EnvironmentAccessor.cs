/*
 * Keeps program settings in memory as strings keyed by "section\name", with a set that records
 * which keys were last written as Int32. One static Settings object backs the read and write
 * interfaces of every EnvironmentAccessor, so a write through any accessor is seen by all. Each
 * access locks the values dictionary, and that lock also guards the Int32 set.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace torneTec.Common.Configuration
{
    /// <summary>Reads the user settings of the program, by section and name.</summary>
    [Guid("43be0824-2b06-455c-a7cc-c46e549ee186")]
    public interface IReadSettings
    {
        string ReadString(string section, string name, string defaultValue);
        int ReadInt32(string section, string name, int defaultValue);
        bool IsSet(string section, string name);
        SettingsValueType GetValueType(string section, string name);
    }

    /// <summary>Writes the user settings of the program, by section and name.</summary>
    [Guid("a7e5b5d1-5335-49c0-8726-39eb030ae03e")]
    public interface IWriteSettings
    {
        void WriteString(string section, string name, string value);
        void WriteInt32(string section, string name, int value);
    }

    /// <summary>
    /// Access to the user settings of the running program. Every accessor reads and writes the
    /// same settings, held for the life of the process.
    /// </summary>
    public class EnvironmentAccessor
    {
        private static readonly Settings settings = new Settings();

        public IReadSettings ReadSettings { get { return settings; } }
        public IWriteSettings WriteSettings { get { return settings; } }

        private sealed class Settings : IReadSettings, IWriteSettings
        {
            /// <summary>
            /// The keys are compared ordinally, ignoring case, so section "A" with name "b" and
            /// section "a" with name "B" share one entry.
            /// </summary>
            private readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            /// <summary>
            /// Holds the keys whose current value came from WriteInt32; only GetValueType reads it.
            /// </summary>
            private readonly HashSet<string> int32Values = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            public string ReadString(string section, string name, string defaultValue)
            {
                lock (values)
                {
                    string value;
                    return values.TryGetValue(section + "\\" + name, out value) ? value : defaultValue;
                }
            }

            public void WriteString(string section, string name, string value)
            {
                lock (values)
                {
                    values[section + "\\" + name] = value;
                    // Removing the key means that a string written over an Int32 value then
                    // reports Ldt_String.
                    int32Values.Remove(section + "\\" + name);
                }
            }

            public int ReadInt32(string section, string name, int defaultValue)
            {
                // IsSet and ReadString each take the lock separately. Any stored text is parsed,
                // so a value written by WriteString that is not a number makes int.Parse throw a
                // FormatException.
                return IsSet(section, name) ? int.Parse(ReadString(section, name, null)) : defaultValue;
            }

            public bool IsSet(string section, string name)
            {
                lock (values)
                {
                    return values.ContainsKey(section + "\\" + name);
                }
            }

            public SettingsValueType GetValueType(string section, string name)
            {
                lock (values)
                {
                    // A key that was never written also reports Ldt_String.
                    return int32Values.Contains(section + "\\" + name) ? SettingsValueType.Ldt_Int32 : SettingsValueType.Ldt_String;
                }
            }

            public void WriteInt32(string section, string name, int value)
            {
                lock (values)
                {
                    // The number is stored as text, for example -7 as "-7", so ReadString returns
                    // it as a string as well.
                    values[section + "\\" + name] = value.ToString();
                    int32Values.Add(section + "\\" + name);
                }
            }
        }
    }
}

using System;

namespace torneTec.HostCoreServer.Translation
{
    /// <summary>The properties of an entity a translator gives texts for.</summary>
    public enum TranslatableProperty
    {
        Name,
        Description,
        Unit,
        /// <summary>The text of the current value.</summary>
        Value,
        /// <summary>The texts of all known values, as a dictionary value -> text.</summary>
        Values,
        Label,
        EnumFormatters,
        Comment,
        Image,
        Icon,
        FullName,
        DisplayName,
        DetailedName,
        WorkingName,
        PortName,
        Number,
        Range,
        Default,
        Display,
        AllValues,
        AllowedValues,
        UIStyle,
    }

    /// <summary>Thrown by a translator asked for a property it does not give.</summary>
    [Serializable]
    public class PropertyNotSupportedException : NotSupportedException
    {
        public PropertyNotSupportedException(string property, string entity)
            : base("The property '" + property + "' of '" + entity + "' cannot be translated.")
        {
            Property = property;
            Entity = entity;
        }

        public string Property { get; }

        public string Entity { get; }
    }
}

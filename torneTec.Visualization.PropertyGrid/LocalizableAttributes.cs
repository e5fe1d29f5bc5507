using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using System.Resources;

namespace torneTec.Visualization.PropertyGrid
{
    /// <summary>Reads a text of a property grid attribute from the resources of the given assembly.</summary>
    internal static class LocalizedText
    {
        internal static string Get(string resourceKey, string baseName, string assemblyName)
        {
            return new ResourceManager(baseName, Assembly.Load(assemblyName)).GetString(resourceKey) ?? resourceKey;
        }
    }

    /// <summary>A property grid category whose name is a resource text.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class)]
    public class LocalizableCategoryAttribute : CategoryAttribute
    {
        private readonly string baseName;
        private readonly string assemblyName;

        public LocalizableCategoryAttribute(string resourceKey, string baseName, string assemblyName) : base(resourceKey)
        {
            this.baseName = baseName;
            this.assemblyName = assemblyName;
        }

        protected override string GetLocalizedString(string value)
        {
            return LocalizedText.Get(value, baseName, assemblyName);
        }
    }

    /// <summary>A property description that is a resource text.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class)]
    public class LocalizableDescriptionAttribute : DescriptionAttribute
    {
        public LocalizableDescriptionAttribute(string resourceKey, string baseName, string assemblyName)
            : base(LocalizedText.Get(resourceKey, baseName, assemblyName))
        {
        }
    }

    /// <summary>The help topic of a property.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class)]
    public class HelpIDAttribute : Attribute
    {
        public HelpIDAttribute(int helpId)
        {
            HelpId = helpId;
        }

        public int HelpId { get; private set; }
    }

    /// <summary>The property's text field is shown read-only while its object says so (IReadOnlyProvider).</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class TextFieldReadOnlyAttribute : Attribute
    {
    }

    /// <summary>An object of the property grid that can be read-only as a whole.</summary>
    public interface IReadOnlyProvider
    {
        bool IsReadOnly { get; }
    }

    /// <summary>Base type of the property grid's editors.</summary>
    public class UITypeEditorEx : UITypeEditor
    {
    }

    /// <summary>Multi-line text editor with a watermark for a property of T.</summary>
    public class MultilineEditControlWithWatermark<T> : UITypeEditorEx
    {
    }
}

using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace torneTec.HostCoreServer.DataAccess.ImportExportHelper
{
    #region DataContract
    /// <summary>
    /// Encapsulates the property details for a given type. This helps the TopologyTable
    /// type in creating generic layouts.
    /// </summary>
    public class DataContract
    {
        #region Construction and Destruction

        /// <summary>
        /// Default constructor: Accepts the type name to which this information is applicable
        /// </summary>
        /// <param name="type">Type</param>
        /// <param name="propertyName">Property name of type</param>
        /// <param name="allowedValues">Allowed values for the property of this type</param>
        public DataContract(string type, string propertyName, string propType, string allowedValues, MethodInfo getter, MethodInfo setter)
        {
            // All values are stored as given, so null arguments stay null despite the empty-string
            // field defaults.
            this.type = type;
            this.propertyName = propertyName;
            this.propertyType = propType;
            this.allowedValues = allowedValues;
            this.propertyGetter = getter;
            this.propertySetter = setter;
        }

        #endregion

        #region Access Specifiers

        /// <summary>
        /// Type for which this information is specified
        /// </summary>
        public string Type
        {
            get { return type; }
        }

        /// <summary>
        /// Property name for the specified type
        /// </summary>
        public string PropertyName
        {
            get { return propertyName; }
        }


        /// <summary>
        /// Property type, expected to be object returned by the type defined by <see @Property> 
        /// </summary>
        public string PropertyType
        {
            get { return propertyType; }
        }

        /// <summary>
        /// Allowed values for the given type property, this string contains enumeration values delimited by ';'
        /// </summary>
        public string AllowedValues
        {
            // Kept as one raw string; splitting it into values is left to the caller.
            get { return allowedValues; }
        }


        /// <summary>
        /// Property getter function. Operates only on the expected property as mentioned by object and
        /// property type above lines of code.
        /// </summary>
        public MethodInfo PropertyGetter
        {
            // May be null when the configured accessor name does not resolve to a static
            // non-public method on the helper type.
            get { return propertyGetter; }
        }

        /// <summary>
        /// Property setter function. 
        /// </summary>
        public MethodInfo PropertySetter
        {
            get { return propertySetter; }
        }

        #endregion

        #region Private Variables

        /// <summary>
        /// Type under question.
        /// </summary>
        private string type = string.Empty;


        /// <summary>
        /// Property name on for the type <see cref="type"/>
        /// </summary>
        private string propertyName = string.Empty;

        /// <summary>
        /// Type name for property name.
        /// </summary>
        private string propertyType = string.Empty;

        /// <summary>
        /// allowed values for this property name
        /// </summary>
        private string allowedValues = string.Empty;

        /// <summary>
        /// Property getter and property setter delegate.
        /// </summary>
        private MethodInfo propertyGetter = null;
        /// <summary>
        /// Invoking a null getter or setter fails, so callers should check it first.
        /// </summary>
        private MethodInfo propertySetter = null;

        #endregion
    }
    #endregion
}

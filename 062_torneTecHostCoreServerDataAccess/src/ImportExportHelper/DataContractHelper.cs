using System;
using System.Globalization;
using System.Reflection;

namespace torneTec.HostCoreServer.DataAccess.ImportExportHelper
{
    /// <summary>
    /// Property getter and setter of the data contracts, named by the layout's propertySetterGetter attribute:
    /// they read and write the contract's property of the given object.
    /// </summary>
    internal static class DataContractHelper
    {
        private static object Default_GetterFunction(object instance, DataContract contract)
        {
            PropertyInfo property = instance.GetType().GetProperty(contract.PropertyName);
            return (property != null) ? property.GetValue(instance, null) : null;
        }

        private static void Default_SetterFunction(object instance, DataContract contract, object value)
        {
            PropertyInfo property = instance.GetType().GetProperty(contract.PropertyName);
            if (property != null)
            {
                property.SetValue(instance, Convert.ChangeType(value, property.PropertyType, CultureInfo.InvariantCulture), null);
            }
        }
    }
}

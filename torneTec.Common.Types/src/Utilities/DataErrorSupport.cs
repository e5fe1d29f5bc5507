using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace torneTec.Common.Types.Utilities
{
    /// <summary>
    /// IDataErrorInfo for a view model: validation rules registered per property; a property's
    /// error is the first non-empty answer of its rules, Error joins the errors of all properties.
    /// </summary>
    public class DataErrorSupport
    {
        private readonly object instance;
        private readonly List<KeyValuePair<string, Func<object, string, string>>> rules = new List<KeyValuePair<string, Func<object, string, string>>>();

        public DataErrorSupport(object instance)
        {
            this.instance = instance;
        }

        public void AddValidationRule<T>(Expression<Func<T>> property, Func<object, string, string> rule)
        {
            rules.Add(new KeyValuePair<string, Func<object, string, string>>(((MemberExpression)property.Body).Member.Name, rule));
        }

        public string this[string memberName]
        {
            get
            {
                return rules.Where(r => r.Key == memberName).Select(r => r.Value(instance, memberName)).FirstOrDefault(e => !string.IsNullOrEmpty(e)) ?? string.Empty;
            }
        }

        public string Error
        {
            get
            {
                return string.Join(Environment.NewLine, rules.Select(r => r.Key).Distinct().Select(m => this[m]).Where(e => e.Length > 0));
            }
        }
    }
}

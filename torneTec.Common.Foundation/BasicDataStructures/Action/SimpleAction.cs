using System.Collections.Generic;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;

namespace torneTec.Common.Foundation.BasicDataStructures.Action
{
    /// <summary>
    /// An action made of functors. It makes sense only where its licence is in principle available
    /// (LicenseInPrincipleAvailableFunctor, asked with the action and its name) and its own functor
    /// agrees; it can run only where it makes sense and its CanDoOp functor agrees.
    /// </summary>
    public class SimpleAction : IAction, IAdditionalInformation
    {
        private readonly Dictionary<string, object> additionalInformation = new Dictionary<string, object>();

        public SimpleAction(string name, string category)
        {
            Name = name;
            Category = category;
        }

        /// <summary>Asked with the action and its name; false hides every action it rules.</summary>
        public static Functor<IAction, string, bool> LicenseInPrincipleAvailableFunctor { get; set; }

        public string Name { get; private set; }
        public string Category { get; private set; }
        public Functor<string, bool> OpMakesSenseFunctor { get; set; }
        public Functor<string, bool> CanDoOpFunctor { get; set; }
        public Functor<string, object> DoOpFunctor { get; set; }

        public bool OpMakesSense(string dynEnv)
        {
            Functor<IAction, string, bool> licenseAvailable = LicenseInPrincipleAvailableFunctor;
            if (licenseAvailable != null && !licenseAvailable(this, Name))
            {
                return false;
            }
            return OpMakesSenseFunctor == null || OpMakesSenseFunctor(dynEnv);
        }

        public bool CanDoOp(string dynEnv)
        {
            return OpMakesSense(dynEnv) && (CanDoOpFunctor == null || CanDoOpFunctor(dynEnv));
        }

        public object DoOp(string dynEnv)
        {
            return DoOpFunctor != null ? DoOpFunctor(dynEnv) : null;
        }

        public object AdditionalInformation(string key)
        {
            object value;
            return additionalInformation.TryGetValue(key, out value) ? value : null;
        }

        public void SetAdditionalInformation(string key, object value)
        {
            additionalInformation[key] = value;
        }
    }
}

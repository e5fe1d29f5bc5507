/*
 * Keeps a shared, lock-guarded table of named appearance adjusters, each mapping property names to
 * values, and builds menu entries that apply one of them to a target. SetAdjuster fills the table,
 * and AdjusterFunctor returns a lookup delegate over one adjuster that falls back to a
 * caller-given default. The menu methods add nothing until ApplyAdjusterFunctor is assigned. The
 * "Appearances" submenu fills its drop-down with one entry per adjuster name. Clicking an entry
 * passes the current target and that name to ApplyAdjusterFunctor.
 */
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Containers;
using torneTec.Common.Foundation.GUIDataStructures.Menus;
using System;

namespace torneTec.ConfigurationDesk.HCSAccess.SignalChain
{
    /// <summary>
    /// Create a menu for set an appearance.
    /// </summary>
    public static class AppearanceConfigurator
    {
        private static string s_DefaultAdjusterName = "Default";

        /// <summary>
        /// Outer key is the adjuster name; the inner dictionary maps property names to values. Both
        /// AdjusterFunctor and SetAdjuster lock on this object.
        /// </summary>
        private static ExtendedDictionary<string, ExtendedDictionary<string, object>> s_Dict =
            new ExtendedDictionary<string, ExtendedDictionary<string, object>>();

        /// <summary>
        /// Default name to be used
        /// </summary>
        public static string DefaultAdjusterName
        {
            get { return s_DefaultAdjusterName; }
            set { s_DefaultAdjusterName = value; }
        }


        /// <summary>
        /// Functor to be used for applying existing adjusters (setAppearance)
        /// </summary>
        public static VoidFunctor<object, string /*appearance name*/> ApplyAdjusterFunctor
        {
            get;
            set;
        }

        /// <summary>
        /// Create an adjuster functor for the specified name.
        /// Returns null if no adjuster with this name exists.
        /// Properties not set for the adjuster yield the given default.
        /// </summary>
        /// <param name="name">e.g. component.Type</param>
        /// <returns></returns>
        public static Functor<string /*property name*/, object /*default*/, object> AdjusterFunctor(string name)
        {
            if (name == null)
                return null;

            lock (s_Dict)
            {
                // A null result means no adjuster has this name, so the caller gets null instead
                // of a delegate.
                ExtendedDictionary<string, object> r = s_Dict[name];
                if (r == null)
                    return null;

                // The delegate holds the inner dictionary itself, so properties set later for this
                // name are visible through it. Example: with Color=Red stored, ("Color", Black)
                // returns Red and ("Width", 2) returns 2.
                return delegate (string s, object v)
                {
                    return !r.ContainsKey(s) ? v : r[s];
                };
            }
        }


        /// <summary>
        /// Sets the value of a property for the named adjuster.
        /// The adjuster is created if it does not exist yet.
        /// </summary>
        /// <param name="adjusterFunctorName">see AdjusterFunctor</param>
        /// <param name="propertyName">name of any property</param>
        /// <param name="prop">value of the property</param>
        public static void SetAdjuster(string adjusterFunctorName, string propertyName, object prop)
        {
            // Null names are ignored without error, but a null property value is stored like any
            // other.
            if (adjusterFunctorName == null || propertyName == null)
                return;

            lock (s_Dict)
            {
                // The first property set for a name creates its adjuster; later calls overwrite
                // the value for the same property.
                if (!s_Dict.ContainsKey(adjusterFunctorName))
                    s_Dict[adjusterFunctorName] = new ExtendedDictionary<string, object>();

                s_Dict[adjusterFunctorName][propertyName] = prop;
            }
        }

        public static void AddSetAppearanceMenuItems(object menu, string dynEnv, Functor<object> targetFunctor,
            Functor<string> currentNameFunctor, VoidFunctor<string> appliedFunctor)
        {
            // Without an apply functor, a click would have nothing to do, so no entries are added.
            if (ApplyAdjusterFunctor == null)
                return;

            foreach (string appearanceName in s_Dict.Keys)
            {
                GeneralMenuItem subItem = new GeneralMenuItem(appearanceName, "torneTec.ConfigurationDesk.HCSAccess.SignalChain.AppearanceConfigurator.AddSetAppearanceMenuItems",
                    dynEnv, Array.Empty<string>());
                // For example, an adjuster named "Default" gets the item name "dsDefault".
                subItem.Name = "ds" + appearanceName;
                subItem.AccessibleName = subItem.Name;
                subItem.AccessibleDescription = subItem.Name;

                // The entry is enabled only while targetFunctor yields a non-null target.
                subItem.EnabledFunctor = delegate
                {
                    return targetFunctor() != null;
                };

                // The check and click delegates below both capture this name.
                string id1 = appearanceName;

                if (currentNameFunctor != null)
                {
                    // The check mark shows when the current name equals this entry's name. Without
                    // currentNameFunctor, the check state is left unset.
                    subItem.CheckedFunctor = delegate
                    {
                        return id1 == currentNameFunctor();
                    };
                }

                subItem.Click += delegate
                {
                    // The property is read again at click time, so a later reassignment is
                    // honoured and clearing it makes the click do nothing.
                    VoidFunctor<object, string> applyAdj = ApplyAdjusterFunctor;
                    if (applyAdj == null)
                        return;

                    object target = targetFunctor();
                    applyAdj(target, id1);

                    // The callback runs only after the adjuster has been applied, and it receives
                    // the applied name.
                    if (appliedFunctor != null)
                        appliedFunctor(id1);
                };

                MenuHelper.AddMenuItem(menu, subItem);
            }
        }

        public static void AddSetAppearanceSubMenu(object menu, string dynEnv, Functor<object> targetFunctor)
        {
            // This overload gives no check mark and no callback after applying.
            AddSetAppearanceSubMenu(menu, dynEnv, targetFunctor, null, null);
        }

        public static void AddSetAppearanceSubMenu(object menu, string dynEnv, Functor<object> targetFunctor,
            Functor<string> currentNameFunctor, VoidFunctor<string> appliedFunctor)
        {
            if (ApplyAdjusterFunctor == null)
                return;

            var item = new GeneralMenuItem("Appearances", "torneTec.ConfigurationDesk.HCSAccess.SignalChain.AppearanceConfigurator.AddSetAppearanceSubMenu",
                dynEnv, Array.Empty<string>());
            item.Name = "dsAppearances";
            item.AccessibleName = item.Name;
            item.AccessibleDescription = "Appearances";

            // Entries are added to the submenu item itself, not to the parameter the delegate
            // receives.
            item.DropDownItemsFunctor = delegate (GeneralMenuItem i)
            {
                AddSetAppearanceMenuItems(item, dynEnv, targetFunctor, currentNameFunctor, appliedFunctor);
            };

            MenuHelper.AddMenuItem(menu, item);
        }


    }
}

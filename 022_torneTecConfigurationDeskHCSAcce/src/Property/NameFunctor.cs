using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Property;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.HwResourceManagement;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.SystemConfiguration.HwResourceManagement;
using System;
using System.Linq;
using System.Reflection;
using torneTec.HostCoreServer.Translation;
using System.Text;
using torneTec.Common.Foundation.BasicDataStructures.Containers;
using torneTec.Common.Foundation.BasicDataStructures.Enumerable;
using torneTec.Common.MessageHandler.MessageWrapper;
using torneTec.ConfigurationDesk.HCSAccess.ChangeData;
using torneTec.ConfigurationDesk.HCSAccess.Messages;
using torneTec.ConfigurationDesk.HCSAccess.DataModelAccess;
using BlockModificationKind = torneTec.HostCoreServer.SystemConfiguration.BlockModifications;

namespace torneTec.ConfigurationDesk.HCSAccess.Property
{
    /// <summary>
    /// Gets the name of a working element.
    /// It additionally provides some names for other objects.
    /// If no matching object is provided, it returns the ToString representation of the object.
    /// </summary>
    /// <typeparam name="T">Type of object on which the functor works.</typeparam>
    public class NameFunctor<T> : FunctorBase<T>, IFunctor<T, object>
    {
        /// <summary>
        /// Set in the constructor; every translation uses one fixed property and an "en-US"
        /// context, whatever the UI culture.
        /// </summary>
        private TranslatableProperty translatableProperty;
        private torneTec.HostCoreServer.Translation.ITranslator translator;
        private torneTec.HostCoreServer.Translation.ITranslationContext translationContext;

        /// <summary>
        /// All rename messages go through this wrapper under one module identity.
        /// </summary>
        private MessageWrapper msgWrapper = new MessageWrapper(
            ChangeDataConstants.MessageMainModule,
            ChangeDataConstants.MessageSubModule,
            ChangeDataConstants.MessageModuleName
            );

        /// <summary>
        /// Constructor, every functor must implement this,
        /// </summary>
        /// <param name="sP">Simple property on which the functor works.</param>
        public NameFunctor(SimpleProperty<T, object> sP)
            : base(sP)
        {
            translatableProperty = TranslatableProperty.Default;
            translator = TranslatorFactory.TranslatorInstance;
            translationContext = TranslatorFactory.CreateTranslationContext("en-US");

            // Called from the derived constructor because the handlers are instance methods on
            // this class; the base constructor cannot connect them.
            RegisterWithRelevantSystemConfigurations(
                       connectProperty,
                       dissconnectProperty
                       );
        }


        /// <summary>
        /// Standardizes ("\n" -> "⎕" , "\r" -> ""), adjusts return value.
        /// </summary>
        /// <remarks>
        /// Why ⎕? Other characters behave strange (even encodings are weird!), some replacements don't translate,
        /// sometimes only one at the symbols are decoded, some signs even don't show up.
        /// </remarks>
        public object Standardize(object obj)
        {
            var ret = (obj as string);
            if (ret == null)
            {
                return obj;
            }
            // For example "a\r\nb" becomes "a⎕b": the \n is replaced first and the leftover \r is
            // then removed.
            ret = ret.Replace("\n", "⎕");
            ret = ret.Replace("\r", "");
            return ret;
        }

        /// <summary>
        /// Provides the name for the working element according to the <see cref="TranslatableProperty.WorkingName"/> or another attribute
        /// for other objects.
        /// </summary>
        /// <param name="t">Object providing its name.</param>
        /// <returns>Name of the object.</returns>
        public object Apply(T t)
        {
            object ret = Apply1(t);
            ret = Standardize(ret);
            return ret;
        }
        /// <summary>
        /// Provides the name for the working element according to the <see cref="TranslatableProperty.WorkingName"/> or another attribute
        /// for other objects.
        /// </summary>
        /// <param name="t">Object providing its name.</param>
        /// <returns>Name of the object.</returns>
        public object Apply1(T t)
        {
            if (t == null)
            {
                return null;
            }
            // Exposing on each read registers the element with the manager, so an element only
            // gets change tracking once it has been shown.
            Expose(t);
            if (t is ITreeItem)
            {
                // Can throw an exception if the exposed visu item is not contained in the HWN; for example if the object does not belong to the ConfigurationDesk application
                try
                {
                    // A failed translation falls through to the checks below instead of failing
                    // the whole read.
                    return translator.Translate((t as ITreeItem), translatableProperty, translationContext);
                }
                catch (Exception)
                {
                }
            }
            // Order matters: types that implement several of these interfaces take the first
            // branch that matches.
            if (t is IWorkingNode)
            {
                return (t as IWorkingNode).Name;
            }
            if (t is IPort)
            {
                try
                {
                    return translator.Translate((t as IPort), translatableProperty, translationContext);
                }
                catch (Exception)
                {
                }
            }
            if (t is IArrangementGroup)
            {
                return (t as IArrangementGroup).Name;
            }
            if (t is ISubBlock)
            {
                try
                {

                    return translator.Translate((t as ISubBlock), translatableProperty, translationContext);
                }
                catch (Exception)
                {
                }
            }
            if (t is ILink)
            {
                // All links show the same fixed text.
                return "Link";
            }
            if (t is IConsistentElement)
            {
                return (t as IConsistentElement).Name;
            }
            if (t is ResourceProvider)
            {
                return (t as ResourceProvider).Name;
            }
            if (t is AtomicResource)
            {
                return (t as AtomicResource).Name;
            }
            if (t is ResourceRequirement)
            {
                return (t as ResourceRequirement).Name;
            }
            if (t is AtomicResourceRequirement)
            {
                return (t as AtomicResourceRequirement).Name;
            }
            if (t is ChannelType)
            {
                return (t as ChannelType).Name;
            }
            if (t is BoardType)
            {
                return (t as BoardType).Name;
            }
            if (t is INamedValue)
            {
                return (t as INamedValue).Name;
            }
            if (t is IChannelRequest)
            {
                return (t as IChannelRequest).Name;
            }
            if (t is IPin)
            {
                IPin p = (t as IPin);
                StringBuilder pinNameAndNubmer = new StringBuilder();
                string pinName = p.Name;
                // For example name "DIO" and number 3 give "DIO(3)"; an empty name gives just "3".
                if (pinName != null && pinName != "")
                {

                    pinNameAndNubmer.Append(pinName);
                    pinNameAndNubmer.Append("(");
                    pinNameAndNubmer.Append(p.LocalNumber);
                    pinNameAndNubmer.Append(")");
                }
                else
                {
                    pinNameAndNubmer.Append(p.LocalNumber);
                }
                return pinNameAndNubmer.ToString();
            }
            // Fallback through reflection for any other type that has a public Name property; its
            // value may be a non-string.
            PropertyInfo propertyInfo = t.GetType().GetProperty("Name");
            if (propertyInfo != null)
            {
                return propertyInfo.GetValue(t, null);
            }
            return t.ToString();

        }


        /// <summary>
        /// Sets the new name of a working element.
        /// </summary>
        /// <param name="p">Working element and its new name.</param>
        /// <returns>True if the object can be renamed, false otherwise.</returns>
        public bool SetValue(torneTec.Common.Foundation.FundamentalTypes.Pair<T, object> p)
        {
            T t = p.First;
            // Throws if the new value is null.
            string newName = p.Second.ToString();
            if (t is IArrangementGroup)
            {
                var toRename = (t as IArrangementGroup);
                string oldName = toRename.Name;
                // first check for potential changes we want to propagate to the user, then report
                // failures of the renaming to the user
                string stringToSet = CheckName(newName, oldName);
                // Failures are reported to the user instead of thrown, so true is returned even
                // when the rename did not take place.
                try
                {
                    toRename.Name = stringToSet;
                }
                catch (DuplicatedNameException)
                {
                    msgWrapper.Submit(new WorkingViewRenamedFailedDuplicatedName(stringToSet, oldName));
                }
                catch (Exception)
                {
                    // Reports the name as typed, not the trimmed one.
                    msgWrapper.Submit(new WorkingViewRenamedFailedUnspecifiedError(newName, oldName));
                }
                // True means the type can be renamed, not that renaming worked.
                return true;
            }
            return false;
        }

        private string CheckName(string newName, string oldName)
        {
            string toReturn = newName;
            // Only leading or trailing spaces are checked; other whitespace such as tabs stays
            // untouched.
            if (newName.StartsWith(" ") || newName.EndsWith(" "))
            {
                toReturn = newName.Trim();
                msgWrapper.Submit(new WorkingViewRenamedNameModifiedGeneral(newName, oldName, "Leading and trailing white spaces will be removed."));
            }
            return toReturn;
        }

        /// <summary>
        /// Provides the information whether the value of the passed parameter can be set for the adapter.
        /// </summary>
        /// <param name="t">Adapter/Property object for which to check.</param>
        /// <param name="v"></param>
        /// <returns>true, if the value can be set, otherwise false.</returns>
        public bool CanSetValue(T t, object v)
        {
            // Matches the types SetValue handles; all other types report that they cannot be set.
            if (t is IArrangementGroup)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Provides the information, which type of simple property the functor provides. 
        /// This allows to specify the object with correct cast in the return value.
        /// </summary>
        /// <param name="t">DataObject that contains the simple property. It is expected to be of type <typeparamref name="T"/> 
        /// but this is not verified</param>
        /// <returns> The type of the value of the property.</returns>
        public IType ValueType(T t)
        {
            // Only arrangement groups other than the top level global and temporary working views can be renamed.
            if (t is IArrangementGroup)
            {
                var asArrG = (t as IArrangementGroup);
                // Null is returned for every arrangement group except a root group named as the
                // global or temporary working view; those, like all other types, get the
                // unchangeable type.
                if (!((asArrG.Name == torneTec.ConfigurationDesk.HCSAccess.DataModelAccess.DataModel.GlobalWorkingViewName
                    || (asArrG.Name == torneTec.ConfigurationDesk.HCSAccess.DataModelAccess.DataModel.TemporaryWorkingViewName)) && asArrG.Parent == null))
                {
                    return null;
                }

            }
            return ITypeServicePoint.unchangeableType;
        }

        // Handles the arrangements changed event. Key for the triggered change is the bool name.
        private void ArrangementsChangedEventHandler(object sender, ArrangementsChangedEventArgs e)
        {

            // The arrangement groups and their elements are unchanged.
            // We can use SimplePropertyChangedEventArgs, that does not record any additional information.
            // Only the name of an arrangement changes.
            // Hence, immediately return if Renamed is empty.
            // For any other case (unknown or additions or deletions,
            // we rely on ViewBase to correctly update the number of elements
            // to show in addition to the changed names.

            var renamed = e.Renamed;
            // An empty Renamed means no names changed, so nothing is raised; a null Renamed means
            // the change is unknown, and an event is raised without a changed set.
            if (renamed != null && renamed.HasAtMostCountValues(0))
            {
                return;
            }
            var eA = new SimplePropertyChangedEventArgs<T, object>();
            // An empty dictionary of additional information, so listeners read this as a pure name
            // change.
            eA.SetAdditionalInformationChanged(new ExtendedDictionaryBiDir<string, bool>());

            if (renamed != null)
            {
                ExtendedDictionaryBiDir<T, bool> changed = new ExtendedDictionaryBiDir<T, bool>();
                eA.SetChanged(changed);
                foreach (var arrG in renamed)
                {
                    // Due to the check above Renamed is not IRelation<IArrangementGroup, bool>
                    // and it is guaranteed that each IArrangementGroup is of type T.
                    changed[(T)arrG] = true;
                }
            }


            RaiseEvent(eA);
        }

        /// <summary>
        /// Connects an <see cref="EventHandler"/> to changed event of a(n) <typeparamref name="T"/> object.
        /// Otherwise this function does nothing.
        /// </summary>
        /// <param name="t">Object to connect an event to.</param>
        public override void RegisterWithElementEvents(T t)
        {
            base.RegisterWithElementEvents(t);

        }

        /// <summary>
        /// Disconnects an <see cref="EventHandler"/> from changed event of a(n) <typeparamref name="T"/> object.
        /// </summary>
        /// <param name="t">Object to connect an event to.</param>
        public override void UnregisterWithElementEvents(T t)
        {
            base.UnregisterWithElementEvents(t);
        }

        /// <summary>
        /// Event handler that handles changes of a the given simple property.
        /// This event handler raises an event of its parent simple property, 
        /// which is determined by this <see cref="FunctorBase{T}"/>.
        /// All event handlers, where the the functor with RegisterWithElementEvents and 
        /// unregisters them with UnregisterWithElementEvents are connected to it.
        /// </summary>
        /// <remarks>
        /// This is used for example for setting the name of working elements.
        /// This version raises only an event with the correct content to avoid unnecessary refreshes.
        /// </remarks>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void ElementChanged(object sender, EventArgs e)
        {
            bool somethingChanged = false;
            SimplePropertyChangedEventArgs<T, object> eA = new SimplePropertyChangedEventArgs<T, object>();
            ExtendedDictionaryBiDir<T, bool> changed = new ExtendedDictionaryBiDir<T, bool>();

            // The name of a block or the names of its modified ports may have changed.
            BlockChangedEventArgs blockArgs = e as BlockChangedEventArgs;
            if (blockArgs != null)
            {
                // Checks the Name flag bit, so other modification kinds set at the same time do
                // not hide it.
                if ((blockArgs.BlockModifications & BlockModificationKind.Name) == BlockModificationKind.Name)
                {
                    somethingChanged = true;
                    changed[(T)blockArgs.Block] = true;
                }
                var modifiedPorts = blockArgs.ModifiedPorts;
                if (modifiedPorts != null)
                {
                    if (modifiedPorts.Count > 0)
                    {
                        somethingChanged = true;
                        foreach (IPort port in modifiedPorts)
                        {
                            // The cast throws if T cannot hold an IPort.
                            changed[(T)port] = true;
                        }
                    }
                }
            }
            TreesChangedEventArgs treesArgs = e as TreesChangedEventArgs;
            if (treesArgs != null)
            {
                var modifiedTrees = treesArgs.ModifiedTrees;
                if (modifiedTrees != null && modifiedTrees.Count > 0)
                {
                    foreach (var modTree in modifiedTrees)
                    {
                        // For a tree that can create a block, only its first existing block is
                        // marked; an empty ExistingBlocks would throw here.
                        if (modTree.IsBlockCreatable())
                        {
                            somethingChanged = true;
                            changed[(T)modTree.ExistingBlocks[0]] = true;
                        }
                    }
                }
            }
            // Nothing is raised if no name relevant change is found, which avoids needless
            // refreshes.
            if (somethingChanged)
            {
                eA.SetChanged(changed);
                RaiseEvent(eA);
            }
        }



        /// <summary>
        /// Connect the event handlers when the property.
        /// </summary>
        /// <remarks>
        /// Beware: Do not access from multiple threads to avoid inconsistencies between the connecting and the disconnecting member functions.
        /// </remarks>
        /// <param name="fB"></param>
        /// <param name="sC"></param>
        private void connectProperty(FunctorBase<T> fB, ISystemConfiguration sC)
        {
            // BlockChanged and TreesChanged share one handler, which tells the two apart by the
            // type of the event args.
            sC.ArrangementsChanged += ArrangementsChangedEventHandler;
            sC.BlockChanged += ElementChanged;
            sC.TreesChanged += ElementChanged;
        }
        /// <summary>
        /// Disconnect the event handlers when the property.
        /// </summary>
        /// <remarks>
        /// Beware: Do not access from multiple threads to avoid inconsistencies between the connecting and the disconnecting member functions.
        /// </remarks>
        /// <param name="fB"></param>
        /// <param name="sC"></param>
        private void dissconnectProperty(FunctorBase<T> fB, ISystemConfiguration sC)
        {
            // Must remove exactly what connectProperty added, using the same method group, or
            // handlers pile up at each re-registration.
            sC.ArrangementsChanged -= ArrangementsChangedEventHandler;
            sC.BlockChanged -= ElementChanged;
            sC.TreesChanged -= ElementChanged;
        }
    }
}

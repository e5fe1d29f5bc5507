/*
 * Keeps the diagnosis entries of one RapidPro module in the shared entries list and turns incoming
 * device messages into entries, events and submitted Diag messages. NewDiagnosis matches a message
 * against existing entries by channel flag, error code, slot and layer. A triggered message adds
 * or updates an entry, and an acknowledged one updates it and may remove it. Each change raises
 * HWDiagnosis with the module or the affected channel as sender. Configuration listeners,
 * registered in the constructor, drop acknowledged entries of a channel whose Diagnose setting is
 * switched off. ResetModule sends one reset to the device and marks the pending entries so their
 * acknowledgements remove them.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using torneTec.HostCoreServer.DataModelActions;
using torneTec.HostCoreServer.HWSystem.DataStorage;
using torneTec.HostCoreServer.HWSystem.Frame;
using torneTec.HostCoreServer.HWSystem.Messages;
using torneTec.HostCoreServer.HWSystem.RapidProPlugin;
using LoggerFactory = torneTec.HostCoreServer.HWSystem.Log.LoggerFactory;
using ILogger = torneTec.HostCoreServer.HWSystem.Log.ILogger;

namespace torneTec.HostCoreServer.HWSystem.Diagnose
{
    using IHWModule = torneTec.HostCoreServer.HWSystem.Frame.IHWModule;

    /// <summary>
    /// Diagnosis helper implementation for RapidPro.
    /// </summary>
    public class DiagnosisHelper : IInternalDiagnosisHelper
    {
        /// <summary>
        /// Diagnosis entries are cleared on acknowledge pattern.
        /// </summary>
        private const int AcknowledgeBit = 0x01;
        /// <summary>
        /// Index for the channel flag in a message address.
        /// </summary>
        private const int ChannelPattern = 0x06;
        /// <summary>
        /// Index for the layer in a message address.
        /// </summary>
        private const int DiagnosisLayer = 2;
        /// <summary>
        /// Index for the slot in a message address.
        /// </summary>
        private const int DiagnosisSlot = 4;
        /// <summary>
        /// Index for the error code in a message address.
        /// </summary>
        private const int ErrorCode = 5;

        /// <summary>
        /// Error code for a shutdown message.
        /// </summary>
        internal const uint Shutdown = 1;

        /// <summary>
        /// Created lazily by GetDiagInfo and keyed by channel number, so repeated calls for one
        /// channel return the same HWDiagnosisInfo.
        /// </summary>
        private Dictionary<uint, HWDiagnosisInfo> diagnoseInfo;
        /// <summary>
        /// Backing delegate for the custom HWDiagnosis accessors; FireDiagnosis invokes it
        /// directly.
        /// </summary>
        private EventHandler<DiagnosisEventArgs> diagnosisHandler;
        /// <summary>
        /// Order matters: ClearDiagnosisEntries and ClearDiagnosis(IHWModule) only look at the
        /// first entry.
        /// </summary>
        private readonly List<DiagnosticEntry> entries = new List<DiagnosticEntry>();
        private readonly IHWModule module;
        private ILogger logger = LoggerFactory.GetLogger(typeof(DiagnosisHelper));
        // a regex pattern to determine the channel number from the path of a diagnosis configuration node
        private static readonly Regex ChannelNumber = new Regex("Channel (?<channelNo>\\d)" + Regex.Escape(@"\Configuration\GlobalConfiguration\Diagnose"));
        private const string DiagnoseSubPath = @"Configuration\GlobalConfiguration\Diagnose";
        private const string ChannelPath = "Channel {0}";
        /// <summary>
        /// Formatted with a channel number, e.g. 2 gives "Channel
        /// 2\Configuration\GlobalConfiguration\Diagnose".
        /// </summary>
        private const string DiagnosePathPattern = ChannelPath + @"\Configuration\GlobalConfiguration\Diagnose";
        /// <summary>
        /// Name of the regex group that captures the channel digit.
        /// </summary>
        private const string ChannelNo = "channelNo";

        /// <summary>
        /// Event is Fired when new diagnosis is available.
        /// </summary>
        public event EventHandler<DiagnosisEventArgs> HWDiagnosis
        {
            // Adds the handler unless an equal delegate is already subscribed. It then replays
            // every current entry, so a late subscriber sees diagnoses that already exist.
            add
            {
                bool addListener = true;
                if (diagnosisHandler != null && diagnosisHandler.GetInvocationList() != null)
                {
                    foreach (Delegate del in diagnosisHandler.GetInvocationList())
                    {
                        // Delegate equality compares target and method, so the same method on the
                        // same object counts as a duplicate.
                        if (del.Equals(value))
                            addListener = false;
                    }
                }

                if (addListener)
                    diagnosisHandler += value;

                foreach (DiagnosticEntry entry in entries)
                {
                    try
                    {
                        // FireDiagnosis invokes the whole invocation list, so existing subscribers
                        // receive the replay as well.
                        FireDiagnosis(entry);
                    }
                    catch (Exception ex)
                    {
                        // A throwing listener is logged, and the replay goes on with the next
                        // entry.
                        logger.Warn("DiagnoseListener threw an exception", ex);
                    }
                }
            }
            remove
            {
                diagnosisHandler -= value;
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="module">The module the diagnosis helper is assigned for.</param>
        internal DiagnosisHelper(IHWModule module)
        {
            this.module = module;
            IModuleConfiguration config = module.ConfigElement as IModuleConfiguration;
            // If the module's config element is not an IModuleConfiguration, no listeners are
            // registered. Switching Diagnose off then does not clear entries through
            // value_ActionEvent.
            if (config != null)
            {
                // register for set actions on the diagnosis nodes
                IConsistentNode dataRoot = GetDataRoot(config);
                if (dataRoot != null)
                {
                    // Channels are numbered from 1 here, matching the "Channel {0}" node names.
                    for (int iChannelNumber = 1; iChannelNumber <= config.Channels.Count; iChannelNumber++)
                        RegisterDiagnoseSetListener(dataRoot, iChannelNumber);
                }
            }
        }

        /// <summary>
        /// A channel without a Diagnose node is skipped silently.
        /// </summary>
        private void RegisterDiagnoseSetListener(IConsistentNode root, int i)
        {
            IConsistentValue diagEnable;
            if ((root.TryGetValue(String.Format(DiagnosePathPattern, i), out diagEnable)))
            {
                diagEnable.ActionEvent += value_ActionEvent;
            }
        }

        /// <summary>
        /// Handles the set action on the configuration node and deletes the channel messages, if necessary
        /// </summary>
        /// <param name="sender">source sender</param>
        /// <param name="e">action event parameters</param>
        [Action(ActionTarget.Change)]
        private void value_ActionEvent(object sender, ActionEventArgs e)
        {
            ValueSetActionEventArgs setArgs = e as ValueSetActionEventArgs;
            IConsistentElement element = sender as IConsistentElement;
            // Reacts only when a set action actually changes the value. Other action types and
            // senders that are not IConsistentElement are ignored.
            if (setArgs != null && element != null && HasChanged(setArgs))
            {
                if (IsPrio2Disabled(setArgs))
                {
                    // The element's path relative to its root must contain "Channel
                    // N\Configuration\GlobalConfiguration\Diagnose". For example, "Channel 3\..."
                    // yields 3.
                    Match m = ChannelNumber.Match(element.GetPath(element.Root));
                    if (m.Success)
                    {
                        try
                        {
                            int channelNumber = Convert.ToInt32(m.Groups[ChannelNo].Value);
                            // The captured number is 1-based, so channel 3 becomes
                            // module.Channels[2]. Each acknowledged entry removed from that
                            // channel is fired, so listeners learn of the removal.
                            foreach (DiagnosticEntry entry in ClearDiagnosis(module.Channels[channelNumber - 1]))
                                FireDiagnosis(entry);
                        }
                        catch (Exception)
                        { /* conversion of channel numbers or getting a channel should not fail */}
                    }
                }
            }
        }

        /// <summary>
        /// Diagnose is disabled when the new value converts to false; Convert.ToBoolean(null) also
        /// gives false.
        /// </summary>
        private static bool IsPrio2Disabled(ValueSetActionEventArgs setArgs)
        {
            return !Convert.ToBoolean(setArgs.NewValue);
        }

        private static bool HasChanged(ValueSetActionEventArgs setArgs)
        {
            // The static object.Equals treats two nulls as equal and calls no method on a null
            // value.
            return !Equals(setArgs.NewValue, setArgs.OldValue);
        }

        private static IConsistentNode GetDataRoot(IModuleConfiguration config)
        {
            // Null when ConfigData is not an IDataModelNode; the constructor then registers
            // nothing.
            IDataModelNode dataModelNode = config.ConfigData as IDataModelNode;
            return dataModelNode != null ? dataModelNode.ConsistentNode : null;
        }

        /// <summary>
        /// Clears the first diagnosis entry if it is acknowledged.
        /// </summary>
        public void ClearDiagnosisEntries()
        {
            IEnumerator<DiagnosticEntry> iEnumerator = entries.GetEnumerator();
            // Only the first entry is examined. It is removed if acknowledged; otherwise nothing
            // changes, and no event is raised either way.
            if (iEnumerator.MoveNext() && EntryIsAcknowleged(iEnumerator.Current))
            {
                entries.Remove(iEnumerator.Current);
            }
        }

        /// <summary>
        /// Clears one diganosis entry.
        /// </summary>
        /// <param name="paramEntry">The diagnostic entry that has to be cleared.</param>
        public void ClearDiagnosisEntry(IDiagnosticEntry paramEntry)
        {
            DiagnosticEntry entry = paramEntry as DiagnosticEntry;

            // Objects that are not DiagnosticEntry, entries held elsewhere and unacknowledged
            // entries are ignored; a removal raises no event.
            if (entry != null && entries.Contains(entry) && EntryIsAcknowleged(entry))
            {
                entries.Remove(entry);
            }
        }

        /// <summary>
        /// Returns the info object for the given channel number.
        /// </summary>
        /// <param name="channelNo">The requested channel.</param>
        /// <returns>Diagnosis info object for the requested channel.</returns>
        public IDiagnosisInfo GetDiagInfo(uint channelNo)
        {
            if (diagnoseInfo == null)
                diagnoseInfo = new Dictionary<uint, HWDiagnosisInfo>();

            if (!diagnoseInfo.ContainsKey(channelNo))
                diagnoseInfo.Add(channelNo, new HWDiagnosisInfo(channelNo, module));

            return diagnoseInfo[channelNo];
        }

        /// <summary>
        /// Returns all diagnosis entries for the given channel.
        /// </summary>
        /// <param name="channelNo">The channel number of the diagnosis entries.</param>
        /// <returns>Diagnosis entries for the requested channel or module.
        /// <para>Returns an empty collection if the requested entry does not exist.</para>
        /// </returns>
        public ICollection<IDiagnosticEntry> GetDiagnosticEntries(uint channelNo)
        {
            // Channel 0 means module-level entries. Other channels map eight to a slot: channel 11
            // on a module at slot 4 gives (10 % 8) + 1 = 3 and slot 10 / 8 + 4 = 5. Channel 8
            // gives channel 8 on slot 4.
            if (channelNo == 0)
                return GetDiagnosticEntriesForModule();
            else
                return GetDiagnosticEntries((channelNo - 1) % 8 + 1, (channelNo - 1) / 8 + module.ModulePosition.Slot);
        }

        /// <summary>
        /// <see cref="IInternalDiagnosisHelper.NewDiagnosis"/>
        /// </summary>
        /// <param name="args">An event argument of type RapidProDiagnosisEventArgs</param>
        public void NewDiagnosis(object args)
        {
            // Arguments of any other type are ignored. A null result means an acknowledgement with
            // no matching entry.
            RapidProDiagnosisEventArgs diagEventArgs = args as RapidProDiagnosisEventArgs;
            if (diagEventArgs != null)
            {
                DiagnosticEntry entry = NewDiagnosis(diagEventArgs);
                // The typed overload has already fired for this entry through UpdateDiagnosis, so
                // listeners receive the entry again here.
                if (entry != null)
                    FireDiagnosis(entry);
            }
        }

        /// <summary>
        /// Does nothing without subscribers. Exceptions from listeners propagate to the caller.
        /// </summary>
        private void FireDiagnosis(DiagnosticEntry entry)
        {
            if (diagnosisHandler != null)
            {
                DiagnosisEventArgs args = new DiagnosisEventArgs(entry);
                // Picks the sender: channel 0 sends the module; channel N ≤ Channels.Count sends
                // Channels[N-1]. For example, ChannelNo 3 on an eight-channel module sends
                // Channels[2]; a number above the count falls back to the module.
                if (entry.ChannelNo == 0)
                {
                    diagnosisHandler(module, args);
                }
                else
                {
                    if (module.Channels.Count >= entry.ChannelNo)
                        diagnosisHandler(module.Channels[(int)entry.ChannelNo - 1], args);
                    else
                        diagnosisHandler(module, args);  // we used to fire the module handle for channel diagnosis
                }
            }
        }

        /// <summary>
        /// Resets the module.
        /// </summary>
        public void ResetModule()
        {
            // Without an IDeviceAccess on the module's topology, the reset does nothing.
            IDeviceAccess handle = ((ITopologyGetter)module).HWTopology.HardwareAccess as IDeviceAccess;

            if (handle != null)
            {
                try
                {
                    bool firstResetSend = false;
                    // i advances only when an entry is kept, because Remove shifts the next entry
                    // into index i. For example, [acknowledged A, triggered B, triggered C]
                    // removes A, resets with B's message values, and marks B and C as Resetting.
                    // Removals here raise no event.
                    for (int i = 0; i < entries.Count; )
                    {
                        DiagnosticEntry entry = entries[i];
                        if (entry.State == DiagnosticTriggerStatus.Acknowledged)
                        {
                            entries.Remove(entry);
                            // continue and try it the next entry
                            continue;
                        }

                        if (!firstResetSend)
                        {
                            firstResetSend = true;
                            // Only one reset is sent per call, using the first unacknowledged
                            // entry.
                            handle.ResetModuleWithDiagnosis(entry.MessageValues);
                        }

                        // NewAcknolewgedDiagnosis removes a Resetting entry once its
                        // acknowledgement arrives.
                        entry.Resetting = true;
                        i++;
                    }
                }
                catch (DeviceCommunicationException e)
                {
                    // A communication failure stops the loop, so later entries stay unmarked; the
                    // failure is reported as a message.
                    MessageHelper.ResetModuleFailed(module, e);
                }
                catch (Exception)
                {
                    MessageHelper.ResetModuleAnyExceptionFailed(module);
                }
            }
        }

        /// <summary>
        /// Appends the entry and fires it, so listeners see every new entry.
        /// </summary>
        internal void AddDiagnosis(DiagnosticEntry newEntry)
        {
            entries.Add(newEntry);
            UpdateDiagnosis(newEntry);
        }

        private IEnumerable<DiagnosticEntry> ClearDiagnosis(IHWChannel channel)
        {
            // Iterates a copy so entries can be removed without invalidating the enumerator. The
            // removed entries are returned for the caller to fire.
            List<DiagnosticEntry> allEntries = new List<DiagnosticEntry>(entries);
            List<DiagnosticEntry> removedEntries = new List<DiagnosticEntry>();
            foreach (DiagnosticEntry entry in allEntries)
            {
                if (entry.State == DiagnosticTriggerStatus.Acknowledged && EntryBelongsToChannel(channel, entry))
                {
                    entries.Remove(entry);
                    removedEntries.Add(entry);
                }
            }
            return removedEntries;
        }

        internal void ClearDiagnosis(IHWModule module)
        {
            // Same first-entry rule as ClearDiagnosisEntries, raising no event.
            IEnumerator<DiagnosticEntry> iEnumerator = entries.GetEnumerator();
            if (iEnumerator.MoveNext() && EntryIsAcknowleged(iEnumerator.Current))
            {
                entries.Remove(iEnumerator.Current);
            }
        }

        internal void ClearDiagnosis(IHWModule module, DiagnosticEntry entry)
        {
            if (entries.Contains(entry) && EntryIsAcknowleged(entry))
            {
                entries.Remove(entry);
            }
        }

        internal void ClearDiagnosis(IHWChannel channel, DiagnosticEntry entry)
        {
            // Removes the entry only if it is held, acknowledged and its ChannelNo equals the
            // channel's number.
            if (entries.Contains(entry) && EntryIsAcknowleged(entry) && EntryBelongsToChannel(channel, entry))
            {
                entries.Remove(entry);
            }
        }

        /// <summary>
        /// Returns the first entry matching the message identification, or null. data needs at
        /// least seven elements because index 6 is read.
        /// </summary>
        internal DiagnosticEntry FindDiagnosis(uint[] data)
        {
            Predicate<DiagnosticEntry> criteria = delegate(DiagnosticEntry entry)
            {
                return CompareDiagnosisEntry(data, entry);
            };

            return entries.Find(criteria);
        }

        internal ICollection<IDiagnosticEntry> GetDiagnosticEntries(uint channelNo, uint slot)
        {
            List<IDiagnosticEntry> resultEntries = new List<IDiagnosticEntry>();
            foreach (DiagnosticEntry entry in entries)
            {
                // Whether an entry belongs to the channel and slot is decided by
                // DiagnosticEntry.IsDiagnosisForChannel.
                if (entry.IsDiagnosisForChannel(channelNo, slot))
                    resultEntries.Add(entry);
            }
            return resultEntries;
        }

        internal ICollection<IDiagnosticEntry> GetDiagnosticEntriesForModule()
        {
            List<IDiagnosticEntry> resultEntries = new List<IDiagnosticEntry>();
            for (int i = 0; i < entries.Count; i++)
            {
                // A channel flag of 0 marks a module-level entry, as in IsModuleDiagnosis.
                if (entries[i].ChannelFlag == 0x00)
                    resultEntries.Add(entries[i]);
            }
            return resultEntries;
        }

        void IInternalDiagnosisHelper.ClearDiagnosisOnIdle()
        {
            // Drops every entry without firing events. The RapidPro DiagnosisHandler calls this
            // when the processor reports the Init state.
            entries.Clear();
        }

        /// <summary>
        /// Bit 0 of ErrorCodeLow selects the path. For example, ErrorCodeLow 4 is triggered and
        /// creates or updates an entry, while 5 is an acknowledgement and only updates an existing
        /// entry. An acknowledgement without a match leaves null, and nothing is submitted.
        /// </summary>
        internal DiagnosticEntry NewDiagnosis(RapidProDiagnosisEventArgs args)
        {
            DeviceMessageValues messageValues = args.MessageValues;
            uint[] data = args.GetMessageIdentification();
            DiagnosticEntry diagnosticEntry = FindDiagnosis(data);
            if (IsTriggered(messageValues.ErrorCodeLow))
                diagnosticEntry = NewTriggeredDiagnosis(messageValues, data, diagnosticEntry);
            else if (diagnosticEntry != null)
                diagnosticEntry = NewAcknolewgedDiagnosis(messageValues, diagnosticEntry);

            SubmitDiagnosisMessage(diagnosticEntry);

            return diagnosticEntry;
        }

        internal void RemoveDiagnosis(DiagnosticEntry entry)
        {
            // Removes the entry, then fires it so listeners see the removal.
            entries.Remove(entry);
            UpdateDiagnosis(entry);
        }

        internal void UpdateDiagnosis(DiagnosticEntry entry)
        {
            FireDiagnosis(entry);
        }

        private static bool CompareDiagnosisEntry(uint[] data, DiagnosticEntry entry)
        {
            // Compares index 6 with the channel flag, index 5 with the error code, index 4 with
            // the slot and index 2 with the layer. System, rack and board were already matched by
            // DiagnosisHandler before routing.
            return data[ChannelPattern] == entry.ChannelFlag &&
                data[ErrorCode] == entry.ErrorCode &&
                entry.Slot == data[DiagnosisSlot] &&
                entry.Layer == data[DiagnosisLayer];
        }

        private static bool EntryBelongsToChannel(IHWChannel channel, DiagnosticEntry enumerator)
        {
            return enumerator.ChannelNo == channel.ChannelNo;
        }

        private static bool EntryIsAcknowleged(DiagnosticEntry enumerator)
        {
            return enumerator.State == DiagnosticTriggerStatus.Acknowledged;
        }

        private List<IHWChannel> GetHWChannelsOnSlot(uint slot)
        {
            // Converts an absolute slot to one relative to the module's first slot. For example,
            // slot 5 on a module at slot 4 gives 1. A smaller slot wraps around as uint and
            // matches no channel.
            uint relativeSlot = slot - module.ModulePosition.Slot;
            List<IHWChannel> result = new List<IHWChannel>(8);

            foreach (IHWChannel channel in module.Channels)
            {
                if (channel.RelativeSlot == relativeSlot)
                    result.Add(channel);
            }

            return result;
        }

        private static bool IsModuleDiagnosis(DiagnosticEntry entry)
        {
            return entry.ChannelFlag == 0x00;
        }

        private bool IsTriggered(uint errorCodeLow)
        {
            // A cleared acknowledge bit means the diagnosis is active (triggered).
            return (errorCodeLow & AcknowledgeBit) == 0x00;
        }

        private DiagnosticEntry NewAcknolewgedDiagnosis(DeviceMessageValues messageValues, DiagnosticEntry diagnosticEntry)
        {
            // Update State among other things.
            diagnosticEntry.UpdateEntry(messageValues, DiagnosticTriggerStatus.Acknowledged);

            uint channelNumber = diagnosticEntry.ChannelNo;
            IValue enabled;
            // Looks up the Diagnose setting for the entry's channel. If that node is absent,
            // enabled stays null and only Resetting decides.
            module.ConfigElement.ConfigData.TryGetValue(String.Format(DiagnosePathPattern, channelNumber), out enabled);

            bool removeEntry = diagnosticEntry.Resetting;
            if (enabled != null)
            {                
                // The entry is removed when a reset is pending or when Diagnose is configured off.
                removeEntry = removeEntry || !Convert.ToBoolean(enabled.Value); 
            }

            // Listeners are notified in both branches; only the removal differs.
            if (removeEntry)
            {
                entries.Remove(diagnosticEntry);
                UpdateDiagnosis(diagnosticEntry);
            }
            else
            {
                UpdateDiagnosis(diagnosticEntry);
            }

            return diagnosticEntry;
        }

        private DiagnosticEntry NewTriggeredDiagnosis(DeviceMessageValues messageValues, uint[] data, DiagnosticEntry diagnosticEntry)
        {
            // A repeated trigger updates the existing entry instead of adding a duplicate.
            if (diagnosticEntry != null)
            {
                // Some values may changed since our last diag update
                diagnosticEntry.UpdateEntry(messageValues, DiagnosticTriggerStatus.Triggered);
                UpdateDiagnosis(diagnosticEntry);
            }
            else
            {
                // New Diagnosis
                diagnosticEntry = new DiagnosticEntry(data[ErrorCode], data[ChannelPattern], messageValues, data, module);
                AddDiagnosis(diagnosticEntry);
            }
            return diagnosticEntry;
        }

        private static void SetErrorMessageFlagIfShutdown(DiagnosticEntry diagnosticEntry, BaseMessage message)
        {
            // Error code 1 (Shutdown) raises the message to Error severity.
            if (diagnosticEntry.ErrorCode == Shutdown)
            {
                message.Severity = Severity.Error;
            }
        }

        private static void SubmitDiagnosisMessage(DiagnosticEntry diagnosticEntry)
        {
            if (diagnosticEntry != null)
            {
                // Acknowledged entries are submitted as Alive. Triggered entries keep Diag's own
                // severity unless they are a shutdown.
                Diag diagnosisMessage = new Diag(diagnosticEntry.Message);
                //Mark received Alive messages as Alive messages
                if (diagnosticEntry.State == DiagnosticTriggerStatus.Acknowledged)
                {
                    diagnosisMessage.Severity = Severity.Alive;
                }
                else
                {
                    //If Reset is received by the model, submit the corresponding
                    //diagnoseMessage as error message. Trigger the snapshotting of the message pool.
                    SetErrorMessageFlagIfShutdown(diagnosticEntry, diagnosisMessage);
                }
                MessageFactory.MessageManager.Submit(diagnosisMessage);
            }
        }
    }
}

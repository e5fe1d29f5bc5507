/*
 * Passes each translation to the caller's context and records sub-blocks, ports and tree items
 * that were translated, so that later configuration changes can be reported as TranslationChanged
 * events. Block changes on a recorded block become a change set that maps each affected entity to
 * its changed properties, always Name here. Added trees report every item in them, whether
 * recorded or not. Removals of ports, blocks and tree items drop them from the registry.
 */
using torneTec.HostCoreServer.Translation;
using torneTec.HostCoreServer.SystemConfiguration.HwResourceManagement;
using System;
using System.Collections.Generic;

namespace torneTec.HostCoreServer.SystemConfiguration
{
    internal class TranslationProvider
    {
        /// <summary>
        /// Subscribes to three configuration events, so the configuration holds references to this
        /// provider through the handlers.
        /// </summary>
        internal TranslationProvider(ISystemConfiguration systemConfig)
        {
            this.systemConfig = systemConfig;

            // Register the change listener
            this.systemConfig.BlockChanged += BlockChangedListener;
            this.systemConfig.ConfigurationElementsChanged += ConfigurationChangedListener;
            this.systemConfig.TreesChanged += TreesChangedListener;
        }

        internal object Tranlsate(object entity, ITranslationContext context, TranslatableProperty property)
        {

            // Only types that RequiresUpdates accepts are recorded; the translation itself always
            // goes to the context.
            if (RequiresUpdates(entity) && !registry.ContainsKey(entity))
            {
                registry[entity] = true;
            }

            return context.Translate(entity, property);
         }

        internal event EventHandler<TranslationChangedEventArgs> TranlsationChanged;
        protected void OnTranlsationChanged(TranslationChangedEventArgs e)
        {
            if (TranlsationChanged != null)
            {
                TranlsationChanged(this, e);
            }
        }

        /// <summary>
        /// Ignores blocks that were never recorded. A flag test passes only when all bits of the
        /// flag are set in BlockModifications.
        /// </summary>
        private void BlockChangedListener(object sender, BlockChangedEventArgs e)
        {

            // Handle changes of registered blocks
            if (registry.ContainsKey(e.Block))
            {
                Dictionary<object, List<TranslatableProperty>> changeSet = new Dictionary<object, List<TranslatableProperty>>();

                // Handle changes of block itself (location, selection)
                if (BlockModification.ModifiedLocation == (e.BlockModifications & BlockModification.ModifiedLocation))
                {
                    AddToChangeSet(e.Block, TranslatableProperty.Name, changeSet);
                }

                // Registered port changed?
                if (BlockModification.ModifiedPorts == (e.BlockModifications & BlockModification.ModifiedPorts))
                {
                    foreach (IPort port in e.ModifiedPorts)
                    {
                        switch (e.GetModificationType(port))
                        {
                            case PortModification.Added:
                                // Added ports are reported but not recorded, while removed ports
                                // are dropped from the registry and not reported.
                                AddToChangeSet(port, TranslatableProperty.Name, changeSet);
                                break;
                            case PortModification.Removed:
                                registry.Remove(port);
                                break;
                        }
                    }
                }

                // Raised for every recorded block, even when neither flag matched and the change
                // set is empty.
                OnTranlsationChanged(new TranslationChangedEventArgs(changeSet));
            }
        }

        private void TreesChangedListener(object sender, TreesChangedEventArgs e)
        {
            foreach (ITreeItem tree in e.ModifiedTrees)
            {
                switch (e.GetModificationType(tree))
                {
                    // Each added tree gets its own event listing every visited item.
                    case TreeModification.Added:

                        Dictionary<object, List<TranslatableProperty>> changeSet = new Dictionary<object, List<TranslatableProperty>>();

                        SystemConfiguration.VisitTree(tree, delegate (ITreeItem treeItem)
                        {
                            AddToChangeSet(treeItem, TranslatableProperty.Name, changeSet);
                        });

                        OnTranlsationChanged(new TranslationChangedEventArgs(changeSet));

                        break;
                    case TreeModification.Removed:
                        SystemConfiguration.VisitTree(tree, delegate (ITreeItem treeItem)
                        {
                            registry.Remove(treeItem);

                        });
                        break;
                }
            }
        }

        /// <summary>
        /// Dictionary.Remove does nothing for an entity that was never recorded.
        /// </summary>
        private void ConfigurationChangedListener(object sender, ConfigurationElementsChangedEventArgs e)
        {
            // remove blocks and ports from registry

            foreach (IBlock deletedBlock in e.DeletedBlocks)
            {
                registry.Remove(deletedBlock);
            }
            foreach (IPort port in e.RemovedPorts)
            {
                registry.Remove(port);
            }
        }

        /// <summary>
        /// Groups properties by entity; adding Name twice for the same port gives one entry whose
        /// list holds Name twice.
        /// </summary>
        private static void AddToChangeSet(object entity, TranslatableProperty property, Dictionary<object, List<TranslatableProperty>> changeSet)
        {
            List<TranslatableProperty> list;
            if (!changeSet.TryGetValue(entity, out list))
            {
                list = new List<TranslatableProperty>(1);
                changeSet.Add(entity, list);
            }
            list.Add(property);
        }

        private static bool RequiresUpdates(object entity)
        {
            return entity is ISubBlock || entity is IPort || entity is ITreeItem;
        }

        /// <summary>
        /// Accepts a wider set than RequiresUpdates, also covering pins and channel requests.
        /// </summary>
        private static bool IsSupported(object entity)
        {
            return entity is ISubBlock ||
            entity is IPort ||
            entity is ITreeItem ||
            entity is IPin ||
            entity is IChannelRequest;
        }

        private readonly ISystemConfiguration systemConfig;
        /// <summary>
        /// Used as a set of recorded entities; every stored value is true.
        /// </summary>
        private Dictionary<object, bool> registry = new Dictionary<object, bool>();
    }
}

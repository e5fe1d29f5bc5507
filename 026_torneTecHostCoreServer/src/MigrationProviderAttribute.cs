using System;
using System.Collections.Generic;
using System.Reflection;

namespace torneTec.HostCoreServer
{
    /// <summary>
    /// Marks a migration provider. migrateId is an identifier for the migration and must be the
    /// same for all migration providers for items of the same kind. It must be different from the
    /// migrateId values for many other items kinds because the migrateId identifies the item kind.
    /// requiredVersion is the version an item of the item kind with the above migrate id should have
    /// and providedVersion is the version the item will have after migration.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple=false)]
    public sealed class MigrationProviderAttribute : Attribute
    {
        private string migrateId;
        private int providedVersion;
        private int requiredVersion;

        /// <summary>
        /// Constructor for a migration provider attribute.
        /// </summary>
        /// <param name="migrateId">Identifies the item kind. All providers for a particular item kind must
        /// have the same value.</param>
        /// <param name="requiredVersion">Specifies the version an item is required to have to be migrated by
        /// the migration provider.</param>
        /// <param name="providedVersion">Specifies the version an item will have after it has been migrated
        /// by the migration provider. It must be larger than requiredVersion.</param>
        public MigrationProviderAttribute(string migrateId, int requiredVersion, int providedVersion)
        {
            this.migrateId = migrateId;
            this.providedVersion = providedVersion;
            this.requiredVersion = requiredVersion;

            // The fields are set before this check, but a failed check still throws, so no
            // attribute with a non-increasing version can exist. That guarantees progress in
            // Migrator.MigrateItem.
            if (providedVersion <= requiredVersion)
            {
                throw new Exception("Provided version is smaller than the required version.");
            }
        }

        /// <summary>
        /// The identifier for the item kind of this migration provider.
        /// </summary>
        public string MigrateId
        {
            get
            {
                return migrateId;
            }
        }

        /// <summary>
        /// The version provided by the migration.
        /// </summary>
        public int ProvidedVersion
        {
            get
            {
                return providedVersion;
            }
        }

        /// <summary>
        /// The version required by the migration.
        /// </summary>
        public int RequiredVersion
        {
            get
            {
                return requiredVersion;
            }
        }
    }

    /// <summary>
    /// To migrate an item the MigrateItem function has to be implemented.
    /// Then a MigrationProviderAttribute has to be added to the class.
    /// The class has to be derived from MigrationProviderBase<ItemType>.
    /// Typically ItemType is a ListViewItem but it could be another type.
    /// All migration providers for items of a particular type have to implement
    /// the same ItemType.
    /// </summary>
    /// <typeparam name="ItemType">The item type the migration provider should operate in.
    /// Only items of this type can be managed by the migration provider.
    /// Typically ItemType is a ListViewItem.</typeparam>
    public abstract class MigrationProviderBase<ItemType>
    {
        /// <summary>
        /// Providers can use this to call Migrator.MigrateItem for nested items.
        /// </summary>
        private Migrator<ItemType>      migrator;

        /// <summary>
        /// The function to be implemented. It modifies the given item to bring it into the state as
        /// provided by the migration provider. If the item is not what this migration provider expects
        /// either an exception should be thrown or null should be returned.
        /// </summary>
        /// <param name="item">The item to be migrated.</param>
        /// <returns>null or the migrated item.</returns>
        public abstract ItemType MigrateItem(ItemType item);

        /// <summary>
        /// A constructor that should be provided by all migration provider classes. It takes a reference to
        /// the migrator. It should be passed to the base implementation of the constructor.
        /// </summary>
        /// <param name="migrator">The migrator that had created the migration provider.</param>
        protected MigrationProviderBase(Migrator<ItemType> migrator)
        {
            this.migrator = migrator;
        }

        /// <summary>
        /// This property provides access to the migrator object.
        /// </summary>
        public Migrator<ItemType> Migrator
        {
            get
            {
                return migrator;
            }
        }
    }

    /// <summary>
    /// This abstract base class has to be derived from for implementing an item kind specific migrator class. The derived
    /// class has to iterate over all assemblies to find classes marked with MigrationProviderAttribute whose MigrateId fits
    /// the one the migrator expects to manage. All found migration provider classes have to be derived from
    /// MigrationProviderBase with exactly the same item type.
    /// </summary>
    public abstract class Migrator<ItemType> : IMigrator<ItemType>
    {
        struct MigrationProviderItem
        {
            public Type             migrationProvider;
            public int              providedVersion;

            public MigrationProviderItem(Type migrationProvider, int providedVersion)
            {
                this.migrationProvider = migrationProvider;
                this.providedVersion = providedVersion;
            }
        }

        /// <summary>
        /// This is static per closed generic type, so it is shared by all migrators with the same
        /// ItemType and is filled once on first construction. Concurrent first constructions are
        /// not synchronized.
        /// </summary>
        private static Dictionary<string, SortedList<int, MigrationProviderItem>> migrationProviders = null;

        /// <summary>
        /// The function to implement. It has to return the migration id of the item the
        /// migrator expects to manage.
        /// </summary>
        /// <param name="item">The item in which the migration id is needed.</param>
        /// <returns>The migration id of the given item.</returns>
        protected abstract string GetItemMigrateId(ItemType item);

        /// <summary>
        /// The function to implement. It has to return the version of an item in which the the migration
        /// id is needed.
        /// </summary>
        /// <param name="item">The item its item version is needed.</param>
        /// <returns>The item version of the given item.</returns>
        protected abstract int GetItemVersion(ItemType item);

        /// <summary>
        /// The constructor that has to be called from the derived classes.
        /// </summary>
        protected Migrator()
        {
            // Each derived migrator's construction triggers the one-time scan, which happens
            // before any MigrateItem call can run.
            ScanForMigrationProviders();
        }

        /// <summary>
        /// The function to migrate an item until it has a particular wanted version.
        /// </summary>
        /// <param name="versionWanted">Specifies the item version up to the item has to be migrated.</param>
        /// <param name="item">The item that has to be migrated.</param>
        /// <returns>The given item or a newly created migrated item.</returns>
        public ItemType MigrateItem(int versionWanted, ItemType item)
        {
            ItemType migratedItem = item;
            int currentVersion = GetItemVersion(migratedItem);
            string migrateId = GetItemMigrateId(migratedItem);

            // Nothing happens when the item is already at or above versionWanted, and the same
            // instance is returned. A step may overshoot versionWanted, for example going 2->5
            // when 4 was wanted, and the loop then stops at 5.
            while (currentVersion < versionWanted)
            {
                // Each step is looked up by the item's current version as the required-version
                // key. A missing migrate id or a gap in the chain throws KeyNotFoundException.
                // With providers 1->3 and 3->4, an item at version 2 fails here.
                MigrationProviderItem migrationProviderItem = migrationProviders[migrateId][currentVersion];

                // A new provider instance is created for every step, through the constructor that
                // takes this migrator as its only argument. A provider lacking that constructor
                // fails here. A null result from the provider reaches GetItemVersion below.
                migratedItem = ((MigrationProviderBase<ItemType>)Activator.CreateInstance(migrationProviderItem.migrationProvider,
                    new object[] { this })).MigrateItem(migratedItem);

                // The version is read back from the returned item instead of being taken from the
                // attribute, so the check below can catch a provider that did not really advance
                // the item.
                currentVersion = GetItemVersion(migratedItem);

                // This check also keeps the loop finite. Every accepted step raises the version,
                // because the attribute rejects providedVersion <= requiredVersion.
                if (currentVersion != migrationProviderItem.providedVersion)
                {
                    throw new Exception("Migration version mismatch.");
                }

                // The id is read again so a step may hand the item over to another item kind's
                // chain for the next iteration.
                migrateId = GetItemMigrateId(migratedItem);
            }

            return migratedItem;
        }

        /// <summary>
        /// If the given type has a MigrationProviderAttribute and the class is derived from
        /// MigrationProviderBase the type will be added to the list of known migration providers.
        /// The key of the list is the migrateId. While the migration providers in the assemblies are scanned
        /// the migrateId is compared with comparison operations. Only if the migrateId is the same optimized
        /// comparison methods can be used (e.g. reference equality comparer).
        /// </summary>
        /// <param name="type">The type to be checked if it is a migration provider type.</param>
        private static void AddProvider(Type type)
        {
            object[] attributes = type.GetCustomAttributes(typeof(MigrationProviderAttribute), false);

            // Only direct subclasses of MigrationProviderBase<ItemType> count. Types that derive
            // further down, or that use another ItemType, are skipped without a message, and so
            // are providers of other migrators.
            if (attributes.Length == 1 && type.BaseType == typeof(MigrationProviderBase<ItemType>))
            {
                MigrationProviderAttribute attribute = (MigrationProviderAttribute)attributes[0];

                if (!migrationProviders.ContainsKey(attribute.MigrateId))
                {
                    migrationProviders.Add(attribute.MigrateId, new SortedList<int, MigrationProviderItem>());
                }

                SortedList<int, MigrationProviderItem> list = migrationProviders[attribute.MigrateId];

                // The key is the required version, so there can be only one provider per starting
                // version of an item kind. That keeps the chain deterministic.
                if (list.ContainsKey(attribute.RequiredVersion))
                {
                    throw new Exception("There is already a migration provider that provides this version.");
                }

                // Only the provided version is stored next to the type. It becomes the expected
                // result version when MigrateItem runs.
                list.Add(attribute.RequiredVersion, new MigrationProviderItem(type, attribute.ProvidedVersion));
            }
        }

        /// <summary>
        /// If there are migration providers marked with MigrationProviderAttribute in an assembly they will
        /// be added to the list of known migration providers. If the list is empty the assemblies will be scanned.
        /// </summary>
        private static void ScanForMigrationProviders()
        {
            // A non-null dictionary means the scan already ran. Providers in assemblies that the
            // loader did not report at that time are never added later.
            if (migrationProviders == null)
            {
                migrationProviders = new Dictionary<string, SortedList<int, MigrationProviderItem>>();

                foreach (ITypeInfo attribute in AssemblyLoader.GetClassNamesForAttribute(
                    typeof(MigrationProviderAttribute).FullName))
                {
                    // The type is resolved from its assembly-qualified name. If that name cannot
                    // be resolved, Type.GetType returns null and AddProvider throws on it.
                    AddProvider(Type.GetType(String.Format("{0}, {1}", attribute.TypeName, attribute.AssemblyName)));
                }
            }
        }

    }

    /// <summary>
    /// The interface of a migrator needed by a migration provider.
    /// </summary>
    /// <typeparam name="ItemType">The type of the item the migrator manages.</typeparam>
    public interface IMigrator<ItemType>
    {
        ItemType MigrateItem(int versionWanted, ItemType item);
    }
}

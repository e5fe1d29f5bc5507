/*
 * Tests a generic migrator that brings an item to a target version through providers found by
 * their MigrationProvider attribute. ItemMigrator tells the migrator an item's id and version; the
 * id picks the providers and each one moves the item one version up. The tests show a two-step
 * migration, no change when the item is already past the target, and the exceptions for a missing
 * step, an unknown id, a provider that does not advance the version and an attribute whose
 * versions are equal.
 */
using System;
using System.Collections.Generic;
using torneTec.HostCoreServer;
using Xunit;

namespace Security.Tests
{
    public class Part026Tests
    {
        /// <summary>
        /// Steps counts how many providers have handled the item.
        /// </summary>
        public class Item
        {
            public string Id;
            public int Version;
            public int Steps;
        }

        /// <summary>
        /// The id selects the chain of providers, and the version tells the migrator where the item
        /// stands.
        /// </summary>
        public class ItemMigrator : Migrator<Item>
        {
            protected override string GetItemMigrateId(Item item) { return item.Id; }
            protected override int GetItemVersion(Item item) { return item.Version; }
        }

        /// <summary>
        /// Arguments are the item id, the version migrated from and the version reached.
        /// </summary>
        [MigrationProvider("Part026Item", 1, 2)]
        public class From1To2 : MigrationProviderBase<Item>
        {
            public From1To2(Migrator<Item> migrator) : base(migrator) { }
            /// <summary>
            /// Returns a new item one step further instead of changing the one passed in.
            /// </summary>
            public override Item MigrateItem(Item item) { return new Item { Id = item.Id, Version = 2, Steps = item.Steps + 1 }; }
        }

        [MigrationProvider("Part026Item", 2, 3)]
        public class From2To3 : MigrationProviderBase<Item>
        {
            public From2To3(Migrator<Item> migrator) : base(migrator) { }
            public override Item MigrateItem(Item item) { return new Item { Id = item.Id, Version = 3, Steps = item.Steps + 1 }; }
        }

        // claims 1 -> 2 but leaves the item where it was
        [MigrationProvider("Part026Stuck", 1, 2)]
        public class Stuck : MigrationProviderBase<Item>
        {
            public Stuck(Migrator<Item> migrator) : base(migrator) { }
            public override Item MigrateItem(Item item) { return item; }
        }

        [Fact]
        public void ItemIsMigratedStepByStepThroughTheFoundProviders()
        {
            ItemMigrator migrator = new ItemMigrator();
            // Version 1 goes through From1To2 and then From2To3 to reach 3, so Steps ends at 2.
            Item migrated = migrator.MigrateItem(3, new Item { Id = "Part026Item", Version = 1 });
            Assert.Equal(3, migrated.Version);
            Assert.Equal(2, migrated.Steps);

            Item current = new Item { Id = "Part026Item", Version = 3 };
            // An item already at version 3 is returned as the same instance when asked for version
            // 2.
            Assert.Same(current, migrator.MigrateItem(2, current));
        }

        [Fact]
        public void GapsMismatchesAndBadAttributesAreRefused()
        {
            ItemMigrator migrator = new ItemMigrator();
            // No provider leads from version 3 to 4, so the lookup fails with
            // KeyNotFoundException, as it does for an id no provider declares.
            Assert.Throws<KeyNotFoundException>(() => migrator.MigrateItem(4, new Item { Id = "Part026Item", Version = 1 }));
            Assert.Throws<KeyNotFoundException>(() => migrator.MigrateItem(2, new Item { Id = "Unknown", Version = 1 }));
            // Stuck returns the item still at version 1, and the migrator rejects that with this
            // message.
            Exception mismatch = Assert.Throws<Exception>(() => migrator.MigrateItem(2, new Item { Id = "Part026Stuck", Version = 1 }));
            Assert.Equal("Migration version mismatch.", mismatch.Message);
            // An attribute whose from and to versions are equal throws as it is constructed.
            Assert.Throws<Exception>(() => new MigrationProviderAttribute("x", 2, 2));
        }
    }
}

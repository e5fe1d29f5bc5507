/*
 * Checks how module-position comparers are chosen and how they place positions in a tree topped by
 * a System position. ModulePositionCompareFactory picks a comparer from a device name and a view
 * name. The default comparer finds direct children and parents within a list of positions. Where
 * the list lacks an ancestor, it makes up a dummy position whose id ends in its kind.
 */
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.HWSystem.Frame;
using torneTec.HostCoreServer.HWSystem.PSSC;
using Xunit;
using ModulePosition = torneTec.HostCoreServer.HWSystem.Frame.ModulePosition;

namespace Security.Tests
{
    public class Part034Tests
    {
        [Fact]
        public void FactoryPicksTheComparerByItsAttribute()
        {
            Assert.IsType<HilComparer>(ModulePositionCompareFactory.GetComparer("RTI", "BDH"));
            Assert.IsType<HilComparer>(ModulePositionCompareFactory.GetComparer("SmartHil", "HardwareFlat"));
            // Without a view name, SmartHil gets HilPfmComparer instead of the HilComparer used
            // for HardwareFlat.
            Assert.IsType<HilPfmComparer>(ModulePositionCompareFactory.GetComparer("SmartHil", null));
            Assert.IsType<PsscComparer>(ModulePositionCompareFactory.GetComparer("RapidPro", "PSSC"));
            Assert.IsType<ModulePositionCompare>(ModulePositionCompareFactory.GetComparer("RapidPro", "Flat"));
        }

        [Fact]
        public void DirectSubelementsAreTheParentsChildrenSortedByKindThenPosition()
        {
            var carrier = new ModulePosition(1, 1, 2, 0, 0, 0, "MC");
            var con5 = new ModulePosition(1, 1, 2, 0, 5, 0, "CON");
            var com = new ModulePosition(1, 1, 2, 0, 3, 0, "COM");
            var ps = new ModulePosition(1, 1, 2, 0, 4, 1635, "PS");
            var con2 = new ModulePosition(1, 1, 2, 0, 2, 0, "CON");
            var otherUnit = new ModulePosition(1, 1, 3, 0, 1, 0, "CON");
            var modules = new[] { con5, com, ps, otherUnit, carrier, con2 };

            // The call without arguments gives the default comparer.
            IModulePositionCompare comparer = ModulePositionCompareFactory.GetComparer();

            // The carrier's children are the positions of its unit below it. They come ordered PS,
            // then COM, then CON by position, so con2 precedes con5; otherUnit and the carrier
            // itself are left out.
            Assert.Equal(new[] { ps, com, con2, con5 }, comparer.GetDirectSubelements(modules, carrier));
            Assert.Same(carrier, comparer.GetParent(modules, con5));
            // Nothing in the list stands above otherUnit, so it gets no parent.
            Assert.Null(comparer.GetParent(modules, otherUnit));
        }

        [Fact]
        public void TreePartRunsUpToTheRootWithRealModulesWhereThereAreAny()
        {
            var carrier = new ModulePosition(1, 1, 2, 0, 0, 0, "MC");
            var rack = new ModulePosition(1, 1, 0, 0, 0, 0, "Rack");
            var connector = new ModulePosition(1, 1, 2, 0, 5, 0, "CON");

            var parents = new System.Collections.Generic.List<ModulePosition>(
                ModulePositionCompareFactory.GetComparer().GetCompleteTreePart(new[] { rack, carrier }, connector));

            // The chain runs up from the connector: carrier, rack, then a dummy System position,
            // since the list has none.
            Assert.Equal(3, parents.Count);
            Assert.Same(carrier, parents[0]);
            Assert.Same(rack, parents[1]);
            // The dummy keeps the connector's first number, zeros the rest and ends in its kind.
            Assert.Equal("1;0;0;0;0;0;System", parents[2].GetId());
            // With an empty list, the carrier's parent is a dummy rack that keeps the carrier's
            // first two numbers.
            Assert.Equal("1;1;0;0;0;0;Rack", ModulePositionCompareFactory.GetComparer().GetParentOrDummy(new ModulePosition[0], carrier).GetId());
        }

        [Fact]
        public void TheTopOfTheTreeHasNoParentAlsoAmongRealModules()
        {
            var rack = new ModulePosition(1, 1, 0, 0, 0, 0, "Rack");
            var system = new ModulePosition(1, 0, 0, 0, 0, 0, "System");

            // A System position has no parent, even with its rack in the list.
            Assert.Null(ModulePositionCompareFactory.GetComparer().GetParentOrDummy(new[] { rack }, system));
        }
    }
}

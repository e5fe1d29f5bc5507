/*
 * Tests ResourceManager, which maps requirement ids to resource ids. Covered are assignment and
 * release with their MappingChanged events, refusal of double use, first-free matching of channels
 * against property demands, group constraints, mapping states, a proxy that batches changes, and
 * saving and loading. CreateManager supplies a board whose channels get ids of the form
 * provider/channel, and AddDemand adds requirements that match those channels through Type and
 * Voltage. Further tests cover the RequiredProperty operators, NumericRange steps and the choice
 * of board types by channel capacity.
 */
using System.Collections.Generic;
using System.Linq;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.HwResourceManagement;
using Xunit;

namespace Security.Tests
{
    public class Part020Tests
    {
        // A board "DS2211" with two analog input channels of 0..10 V.
        private static ResourceManager CreateManager()
        {
            var board = new ResourceProvider("DS2211");
            foreach (var name in new[] { "ch1", "ch2" })
            {
                var channel = new AtomicResource(name);
                channel.AddProperty("Type", "AnalogIn");
                channel.AddProperty("Voltage", new NumericRange(0, 10));
                board.AddAtomicResource(channel);
            }
            // Channel ids come from the provider path, so the channels here are DS2211/ch1 and
            // DS2211/ch2.
            return new ResourceManager { Provider = board };
        }

        /// <summary>
        /// Adds a requirement named under its group, giving ids such as Model/in1, that asks for an
        /// AnalogIn channel. Its Voltage is a single value, which a channel's NumericRange must
        /// contain.
        /// </summary>
        private static AtomicResourceRequirement AddDemand(ResourceRequirement group, string name, double voltage)
        {
            var demand = new AtomicResourceRequirement(name);
            demand.AddProperty("Type", "AnalogIn");
            demand.AddProperty("Voltage", voltage);
            group.AddAtomicResourceRequirement(demand);
            return demand;
        }

        [Fact]
        public void AssignAndReleaseRaiseOneEventEach()
        {
            // Without a Provider the manager still accepts arbitrary resource and requirement ids.
            var manager = new ResourceManager();
            var events = new List<MappingEventArgs>();
            manager.MappingChanged += (s, e) => events.Add(e);

            manager.AssignResource("r1", "q1");
            Assert.Single(events);
            // AddedAssignments is keyed by resource id and holds the requirement id;
            // GetMappedResourceId looks the other way, from requirement to resource.
            Assert.Equal("q1", events[0].AddedAssignments["r1"]);
            Assert.Equal("r1", manager.GetMappedResourceId("q1"));

            // Release goes by requirement id and reports the removed pair in a second event.
            manager.ReleaseById("q1");
            Assert.Equal(2, events.Count);
            Assert.Equal("q1", events[1].RemovedAssignments["r1"]);
            Assert.Null(manager.GetMappedResourceId("q1"));
        }

        [Fact]
        public void OccupiedResourceAndBusyRequirementAreRefused()
        {
            var manager = new ResourceManager();
            manager.AssignResource("r1", "q1");
            // Each resource holds one requirement and each requirement one resource; both refusals
            // name the current holder.
            var occupied = Assert.Throws<ResourceManagementException>(() => manager.AssignResource("r1", "q2"));
            Assert.Equal("Resource is already occupied by q1", occupied.Message);
            var busy = Assert.Throws<ResourceManagementException>(() => manager.AssignResource("r2", "q1"));
            Assert.Equal("Requirement already uses resource r1", busy.Message);
            // An empty resource id is refused too, and none of the refused calls changes the
            // single existing mapping.
            Assert.Throws<ResourceManagementException>(() => manager.AssignResource("", "q3"));
            Assert.Single(manager.GetMappedResourceIds());
        }

        [Fact]
        public void FirstAvailableTakesMatchingFreeChannelsUntilNoneIsLeft()
        {
            var manager = CreateManager();
            var group = new ResourceRequirement("Model");
            var first = AddDemand(group, "in1", 5);
            var second = AddDemand(group, "in2", 7.5);
            var third = AddDemand(group, "in3", 1);
            var tooHigh = AddDemand(group, "in4", 12);

            // 5 V lies inside the channel's 0..10 range; 12 V does not.
            Assert.True(ResourceManager.IsMatching(manager.Provider.AtomicResources[0], first));
            Assert.False(ResourceManager.IsMatching(manager.Provider.AtomicResources[0], tooHigh));

            // Channels are taken in board order: in1 gets ch1, in2 gets ch2, and in3 finds none
            // left.
            Assert.True(manager.AssignToFirstAvailable(first));
            Assert.Equal("DS2211/ch1", manager.GetMappedResourceId(first));
            Assert.True(manager.AssignToFirstAvailable(second));
            Assert.Equal("DS2211/ch2", manager.GetMappedResourceId(second));
            Assert.False(manager.AssignToFirstAvailable(third));
            Assert.Equal(0, manager.NumberOfFreeAtoms);
            Assert.Equal(MappingState.Ok, manager.GetMappingState(first));
            // A requirement that found no channel stays NotAssigned.
            Assert.Equal(MappingState.NotAssigned, manager.GetMappingState(third));
        }

        [Fact]
        public void GroupConstraintKeepsChannelsOnOneBoard()
        {
            var manager = CreateManager();
            var second = new ResourceProvider("DS2212");
            var channel = new AtomicResource("ch1");
            channel.AddProperty("Type", "AnalogIn");
            channel.AddProperty("Voltage", new NumericRange(0, 10));
            second.AddAtomicResource(channel);
            // Placing both boards under Rack changes every channel id to the form
            // Rack/board/channel.
            var rack = new ResourceProvider("Rack");
            rack.AddSubunit(manager.Provider);
            rack.AddSubunit(second);
            manager.Provider = rack;

            var group = new ResourceRequirement("Model");
            // SameParent keeps all requirements of the group on one board: after in1 takes
            // Rack/DS2211/ch1, in2 may only use channels under Rack/DS2211.
            group.AddConstraint(MappingConstraints.SameParent);
            var first = AddDemand(group, "in1", 5);
            var other = AddDemand(group, "in2", 5);
            manager.AssignResource("Rack/DS2211/ch1", first.Id);

            // The second argument limits the search to channels under that provider path.
            var free = manager.GetAvailableResources(other, "Rack/DS2211").Select(r => r.Id);
            Assert.Equal(new[] { "Rack/DS2211/ch2" }, free);
            Assert.Empty(manager.GetAvailableResources(other, "Rack/DS2212"));
            // The DS2212 channel also fails the constraint check when asked directly, not only in
            // the search.
            Assert.False(manager.CheckMappingConstraints(channel, other));
        }

        [Fact]
        public void UnknownResourceIsReportedMissing()
        {
            var manager = CreateManager();
            var group = new ResourceRequirement("Model");
            var demand = AddDemand(group, "in1", 5);
            // AssignResource does not require the resource to exist. The mapping is kept and
            // reported as MissingResource, and resolving it yields null.
            manager.AssignResource("DS2211/ch9", demand.Id);
            Assert.Equal(MappingState.MissingResource, manager.GetMappingState(demand));
            Assert.Null(manager.GetMappedResource(demand));
        }

        [Fact]
        public void RequiredPropertyOperatorsCompareSupplyWithDemand()
        {
            // Each operator takes the supplied value first and the demanded value second: 5 >= 3
            // holds, 2 >= 3 does not.
            Assert.True(RequiredProperty.GreaterOrEqual(5, 3));
            Assert.False(RequiredProperty.GreaterOrEqual(2, 3));
            Assert.True(RequiredProperty.LessOrEqual(2, 3));
            Assert.True(RequiredProperty.EqualsOrContains(new Multivalue("A", "B"), "B"));
            // A range over 0..1 with step 0.5 holds only 0, 0.5 and 1, so 0.7 is not contained.
            Assert.False(RequiredProperty.EqualsOrContains(new NumericRange(0, 1, 0.5), 0.7));
        }

        [Fact]
        public void BoardTypesAreChosenByChannelCapacity()
        {
            var manager = new ResourceManager();
            var analog = new ChannelType();
            analog.AddProperty("Type", "AnalogIn");
            var board = new BoardType("DS2211", "2211");
            // Together with the line above, the board offers 8 plus 4 analog channels, 12 in all.
            board.AddChannelGroup(analog, 8);
            board.AddChannelGroup(analog, 4);
            manager.ResourceTypes = new[] { board };

            // With the flag true, a request for 12 fits the board's summed groups. With the flag
            // false, 9 finds no board even though 12 channels exist. A channel type without the
            // AnalogIn property matches no group at all.
            Assert.Single(manager.GetSuitableBoardTypes(analog, 12, true));
            Assert.Empty(manager.GetSuitableBoardTypes(analog, 9, false));
            Assert.Empty(manager.GetSuitableBoardTypes(new ChannelType(), 1, true));
        }

        [Fact]
        public void CapacityCountsOnlyTheGroupsOfTheRequestedType()
        {
            var manager = new ResourceManager();
            var analog = new ChannelType();
            // Both channel types are created without properties, yet the test expects the
            // 8-channel group and the 4-channel group to stay apart, so a request for 12 analog
            // channels finds nothing.
            var digital = new ChannelType();
            var board = new BoardType("DS2211", "2211");
            board.AddChannelGroup(analog, 8);
            board.AddChannelGroup(digital, 4);
            manager.ResourceTypes = new[] { board };

            Assert.Single(manager.GetSuitableBoardTypes(analog, 8, true));
            Assert.Empty(manager.GetSuitableBoardTypes(analog, 12, true));
            Assert.Empty(manager.GetSuitableBoardTypes(digital, 8, false));
        }

        [Fact]
        public void RangeAcceptsEachStepOfItsResolutionOnly()
        {
            // 0.3 counts as a step of 0.1 even though 0.3 / 0.1 is not exactly 3 in double
            // arithmetic, so the check must tolerate rounding. 1.3 and 1.2 fall between the 0.5
            // steps 1.0 and 1.5.
            Assert.True(new NumericRange(0, 1, 0.1).Check(0.3));
            Assert.False(new NumericRange(0, 2, 0.5).Check(1.3));
            Assert.False(new NumericRange(0, 2, 0.5).Check(1.2));
        }

        [Fact]
        public void ConsecutiveSequenceRefusesAGapAfterTheFirstAssignedChannel()
        {
            var manager = CreateManager();
            // ch3 gives the board three channels. in1 stays unassigned while in2 and in3 take ch1
            // and ch3, which leaves ch2 out of the sequence.
            var channel = new AtomicResource("ch3");
            channel.AddProperty("Type", "AnalogIn");
            channel.AddProperty("Voltage", new NumericRange(0, 10));
            manager.Provider.AddAtomicResource(channel);
            var group = new ResourceRequirement("Model");
            AddDemand(group, "in1", 5);
            manager.AssignResource("DS2211/ch1", AddDemand(group, "in2", 5).Id);
            manager.AssignResource("DS2211/ch3", AddDemand(group, "in3", 5).Id);
            Assert.False(MappingConstraints.ConsecutiveSequence(group, manager));
        }

        [Fact]
        public void FirstAvailableAssignsARequirementThatAlreadyHasAChannel()
        {
            var manager = CreateManager();
            var demand = AddDemand(new ResourceRequirement("Model"), "in1", 5);
            manager.AssignResource("DS2211/ch2", demand.Id);
            // The requirement already holds ch2 but is moved to the first free matching channel,
            // ch1. The old channel is freed, so one of the two channels remains free.
            Assert.True(manager.AssignToFirstAvailable(demand));
            Assert.Equal("DS2211/ch1", manager.GetMappedResourceId(demand));
            Assert.Equal(1, manager.NumberOfFreeAtoms);
        }

        [Fact]
        public void ProxyChangesReachTheManagerOnlyOnApply()
        {
            var manager = new ResourceManager();
            manager.AssignResource("r1", "q1");
            var events = new List<MappingEventArgs>();
            // Subscribing after the setup assignment keeps that assignment's event out of the
            // list.
            manager.MappingChanged += (s, e) => events.Add(e);

            var proxy = manager.CreateProxy();
            // Changes made on the proxy reach neither the manager's mapping nor its events until
            // they are applied.
            proxy.ReleaseById("q1");
            proxy.AssignResource("r1", "q2");
            proxy.AssignResource("r2", "q3");
            Assert.Equal("r1", manager.GetMappedResourceId("q1"));
            Assert.Empty(events);

            // Applying raises a single event with all changes: r1 released from q1 and reassigned
            // to q2, plus r2 assigned to q3.
            manager.ApplyProxyChanges(proxy);
            Assert.Single(events);
            Assert.Equal("q1", events[0].RemovedAssignments["r1"]);
            Assert.Equal("q2", events[0].AddedAssignments["r1"]);
            Assert.Equal("q3", events[0].AddedAssignments["r2"]);
            Assert.Null(manager.GetMappedResourceId("q1"));
        }

        [Fact]
        public void MappingAndRequirementsSurviveSaveAndLoad()
        {
            var manager = CreateManager();
            // Mappings are plain id pairs, so the loading manager needs no Provider.
            manager.AssignResource("DS2211/ch1", "Model/in1");
            manager.AssignResource("DS2211/ch2", "Model/in2");
            var node = new CoreSerializeNodeClass("Mapping");
            manager.SaveMapping(node);

            var loaded = new ResourceManager();
            loaded.LoadMapping(node);
            // The ids are sorted because the test does not rely on the order of
            // GetMappedResourceIds.
            Assert.Equal(manager.GetMappedResourceIds().OrderBy(i => i), loaded.GetMappedResourceIds().OrderBy(i => i));
            Assert.Equal("DS2211/ch2", loaded.GetMappedResourceId("Model/in2"));

            var group = new ResourceRequirement("Model");
            // The Mode property is added after the requirement joined the group and carries the
            // GreaterOrEqual operator, which must survive Write and Read.
            AddDemand(group, "in1", 5).AddProperty("Mode", 3, RequiredProperty.GreaterOrEqual);
            var groupNode = new CoreSerializeNodeClass("Requirement");
            group.Write(groupNode);
            // Read replaces the placeholder name x with the stored name Model.
            var read = new ResourceRequirement("x");
            read.Read(groupNode);
            var atom = read.FindAtomic("Model/in1", false);
            Assert.Equal("Model", read.Name);
            Assert.True(atom.GetProperty("Mode").AcceptValue(4));
            Assert.False(atom.GetProperty("Mode").AcceptValue(2));
        }
    }
}

/*
 * Checks translation of data-model values and the rules of read-only and ranged values. A topology
 * value is wrapped in a WorkingNode so that translating it for SmartHilTopology rescales only the
 * working copy. The underlying value keeps its raw number. Other tests cover default texts for an
 * enum value without resources, refused writes to read-only values, and refused values outside an
 * item or min-max range.
 */
using System;
using System.Collections.Generic;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.Translation;
using Xunit;

namespace Security.Tests
{
    public class Part029Tests
    {
        private readonly ITranslationContext context = TranslatorFactory.CreateTranslationContext("en-US");

        /// <summary>
        /// Builds a module node holding one read-only value and returns the working value a
        /// WorkingNode exposes for it, so translation acts on the working layer.
        /// </summary>
        private IWorkingValue Topology(string unit, object value)
        {
            var node = new ConsistentNode("Module");
            node.Add(new ReadOnlyValue("Setting", unit, value));
            return (IWorkingValue)new WorkingNode(node)["Setting"];
        }

        /// <summary>
        /// Worked rows: 2500000 Hz shows as 2.5 MHz and 0.005 s as 5 ms. 3145728 Byte shows as 3
        /// MiB, since 3 × 1048576 = 3145728. 1500 V keeps its unit.
        /// </summary>
        [Theory]
        [InlineData("Hz", 2500000.0, 2.5, "MHz")]
        [InlineData("s", 0.005, 5.0, "ms")]
        [InlineData("Byte", 3145728.0, 3.0, "MiB")]
        [InlineData("V", 1500.0, 1500.0, "V")]
        public void SmartHilTopologyValuesAreScaledToAReadableUnit(string unit, double value, double shown, string shownUnit)
        {
            IWorkingValue working = Topology(unit, value);

            // Translating the Value changes the working value and its unit in place; the asserts
            // read both back from working.
            context.Translate(working, TranslatableProperty.Value, "SmartHilTopology");

            Assert.Equal(shown, Convert.ToDouble(working.Value));
            Assert.Equal(shownUnit, working.Unit);
            Assert.Equal(shownUnit, context.Translate(working, TranslatableProperty.Unit, "SmartHilTopology"));
            // The consistent value underneath keeps the unscaled number.
            Assert.Equal(value, ((IConsistentValue)working.ConsistentElement).Value);
        }

        [Fact]
        public void ValueWithoutResourcesGetsDefaultTexts()
        {
            var node = new ConsistentNode("Module");
            var mode = new ConsistentValue("Mode", DayOfWeek.Friday);
            node.Add(mode);

            Assert.Equal("Friday", context.Translate(mode, TranslatableProperty.Value));
            Assert.Equal("Mode", context.Translate(mode, TranslatableProperty.Name));
            Assert.Equal("No description", context.Translate(mode, TranslatableProperty.Description));
            var values = (IDictionary<object, object>)context.Translate(mode, TranslatableProperty.Values);
            // The Values dictionary maps each of the seven DayOfWeek members to its default text.
            Assert.Equal(7, values.Count);
            Assert.Equal("Monday", values[DayOfWeek.Monday]);
        }

        [Fact]
        public void ReadOnlyValueRefusesTheUserButNotTheOwner()
        {
            var value = new ReadOnlyValue("Temperature", "C", 20);
            IWorkingValue working = new WorkingReadOnlyValue(value);

            Assert.Throws<InvalidOperationException>(() => value.Value = 30);
            Assert.Throws<InvalidOperationException>(() => working.Value = 30);
            ((IConsistentValueInternal)value).SetValue(25);
            // The internal SetValue bypasses the read-only check, and the working value reads the
            // new value through.
            Assert.Equal(25, working.Value);
        }

        [Fact]
        public void ValueOutsideItsRangeIsRefused()
        {
            var voltage = new ConsistentValue("Input Voltage", null, true, false, "bipolar", new ItemRange<string>(new[] { "bipolar", "unipolar" }));
            // The two flags make the range include 0.0 but exclude 10.0, as the asserts below
            // show.
            var level = new ConsistentValue("Level", "V", true, false, 5.0, new MinMaxRange<double>(0.0, 10.0, true, false));

            voltage.Value = "unipolar";
            // A refused value leaves the previous one in place.
            Assert.Throws<ArgumentOutOfRangeException>(() => voltage.Value = "tripolar");
            Assert.Equal("unipolar", voltage.Value);
            level.Value = 0.0;
            Assert.Throws<ArgumentOutOfRangeException>(() => level.Value = 10.0);
            Assert.Equal(0.0, level.Value);
        }
    }
}

/*
 * Checks a plugin's internal classes through reflection on the plugin assembly.
 * ActionButton.Insert adds a named button value to a node. In one overload, pressing the button
 * raises an enable event that carries the required processor state and then resets the value to
 * false. In the other overload, pressing it calls the given handler. A resource class's static
 * property is read to check the embedded texts.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.DataModelActions;
using torneTec.HostCoreServer.HWSystem;
using Xunit;

namespace Security.Tests
{
    public class Part067Tests
    {
        // loaded by file name as 075's plugin loader does; the plugin's classes are internal
        private static readonly Assembly Plugin = AssemblyLoader.LoadAssembly(HWSystemClassStrings.BuildPluginFileName("1642"));

        [Fact]
        public void ActionButtonFiresTheEnableEventOncePerPressAndResets()
        {
            Type actionButton = Plugin.GetType("torneTec.HostCoreServer.HWSystem.Plugin.ActionButton", true);
            // Insert has several overloads, so the parameter types select the one that takes a
            // required processor state.
            MethodInfo insert = actionButton.GetMethod("Insert", new[] { typeof(IConsistentNode), typeof(string), typeof(string), typeof(ProcessorState) });
            var module = new ConsistentNode("DS1642");
            Assert.Same(module, insert.Invoke(null, new object[] { module, "SelfTest", "SelfTest1", ProcessorState.Initialized }));
            // Inserting the same name a second time still leaves one child, and a null node makes
            // Insert return null instead of throwing.
            insert.Invoke(null, new object[] { module, "SelfTest", "SelfTest1", ProcessorState.Initialized });
            Assert.Equal(1, module.Count);
            Assert.Null(insert.Invoke(null, new object[] { null, "SelfTest", "SelfTest1", ProcessorState.Initialized }));

            var fired = new List<HWSystemEnableDataModelEvents>();
            module.ActionEvent += (sender, e) => { if (e is HWSystemEnableDataModelEvents request) fired.Add(request); };
            // The button is reached through a WorkingNode over the module, and setting it to true
            // counts as a press.
            var button = (IWorkingValue)new WorkingNode(module)["SelfTest"];
            button.Value = true;

            Assert.Single(fired);
            Assert.Equal(ProcessorState.Initialized, fired[0].RequiredProcessorState);
            // The value is back to false after the event, so every press is a new change from
            // false to true.
            Assert.Equal(false, button.Value);
        }

        [Fact]
        public void ActionButtonWithHandlerCallsItOnPress()
        {
            Type actionButton = Plugin.GetType("torneTec.HostCoreServer.HWSystem.Plugin.ActionButton", true);
            MethodInfo insert = actionButton.GetMethod("Insert", new[] { typeof(IConsistentNode), typeof(string), typeof(EventHandler<ActionEventArgs>) });
            var module = new ConsistentNode("DS1642");
            var pressed = new List<object>();
            // The sender is the button value itself, so the handler records the value it holds at
            // the time of the call.
            EventHandler<ActionEventArgs> onButton = (sender, e) => pressed.Add(((IWorkingValue)sender).Value);
            insert.Invoke(null, new object[] { module, "Reset", onButton });

            ((IWorkingValue)new WorkingNode(module)["Reset"]).Value = true;

            Assert.Equal(new object[] { true }, pressed);
        }

        [Fact]
        public void ResourceClassReadsTheEmbeddedTexts()
        {
            Type resX = Plugin.GetType("torneTec.HostCoreServer.DS1642ResX", true);
            // The property is both non-public and static, so both binding flags are needed. Its
            // value equals its own key.
            object text = resX.GetProperty("SigRear_Name_1_DigIn", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Assert.Equal("SigRear_Name_1_DigIn", text);
        }
    }
}

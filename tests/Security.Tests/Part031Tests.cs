/*
 * Drives the ConfigurationDesk data model and its custom-forest dialog through WinForms on an X11
 * display. One test clicks through the dialog from a timer, checks the forest saved in
 * HardwareViews.xml under a temporary application path, and reloads it through the layout
 * interpreter. Another checks the status texts of blocks and links and the line wrapping of
 * Beautify. The last checks how a switch property falls back to its default.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Property;
using torneTec.ConfigurationDesk.HCSAccess.DataModelAccess;
using torneTec.ConfigurationDesk.HCSAccess.XMLInterpreter;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.SystemConfiguration;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one at a time, so these tests never touch DataModel
    /// and SerializeHelper together.
    /// </summary>
    [Collection("CfgDeskSolution")]
    public class Part031Tests : IClassFixture<X11Display>
    {
        // Runs one step per timer tick on the open dialogs: add a custom forest named name, confirm.
        private static void AddCustomForest(string name)
        {
            // A WinForms timer ticks on the UI thread's message loop, so its ticks keep running
            // while a modal dialog is open.
            Timer timer = new Timer { Interval = 100 };
            // The step only moves forward when the dialog it waits for is in the expected state,
            // so ticks before that do nothing.
            int step = 0;
            timer.Tick += delegate
            {
                Form dialog = Application.OpenForms.OfType<ConfigureCustomForestsDialog>().FirstOrDefault();
                Form nameDialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Set Name for Custom forest");
                if (step == 0 && dialog != null)
                {
                    step++;
                    // The click is posted with BeginInvoke so this tick returns first; a later
                    // tick then handles the name dialog the click leads to.
                    dialog.Controls.Find("dsAddForest", true)[0].BeginInvoke((Action)(() => ((Button)dialog.Controls.Find("dsAddForest", true)[0]).PerformClick()));
                }
                else if (step == 1 && nameDialog != null)
                {
                    step++;
                    nameDialog.Controls.OfType<TextBox>().Single().Text = name;
                    nameDialog.Controls.OfType<Button>().Single(b => b.Text == "Ok").PerformClick();
                }
                else if (step == 2 && nameDialog == null)
                {
                    // Step 2 waits for the name dialog to close, then stops the timer before
                    // confirming the main dialog so no later tick touches a closed form.
                    timer.Stop();
                    ((Button)dialog.Controls.Find("dsOk", true)[0]).PerformClick();
                }
            };
            timer.Start();
        }

        [Fact]
        public void CustomForestSavedFromTheDialogIsReadBackWithTheLayout()
        {
            string dir = Path.Combine(Path.GetTempPath(), "Part031Tests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // Points serialization at the temporary directory so the saved HardwareViews.xml can
            // be read back and deleted.
            SerializeHelper.ApplicationPath = dir;
            SerializeHelper.SetFileName("HardwareBlocks", "HardwareViews.xml");
            try
            {
                ISystemConfiguration sc = Part048Tests.Create();
                DataModel model = DataModel.GetDataModel("HardwareBlocks");

                // The timer is armed first, because the call below does not return until the
                // dialog is confirmed.
                AddCustomForest("ByType");
                // Asking for this forest name opens the dialog that the timer clicks through.
                model.GetForest("Manage custom levelled Forests ...");

                System.Xml.XmlDocument saved = new System.Xml.XmlDocument();
                saved.Load(Path.Combine(dir, "HardwareViews.xml"));
                System.Xml.XmlNode forest = saved.SelectSingleNode("/CustomConfiguration/CustomForests/HardwareBlocks[@Name='ByType']");
                Assert.Equal(new[] { "Name", "HCS Type" }, forest.SelectNodes("Property").Cast<System.Xml.XmlNode>().Select(n => n.InnerText));
                // Clearing the forest makes the assert below depend on the interpreter reading it
                // back.
                model.SetForest("ByType", (ILevelledForest<object>)null);
                new Interpreter(sc).Interpret("Layout/ConfigurationDeskViews.xml");
                Assert.NotNull(model.GetForest("ByType"));
            }
            finally
            {
                // Undoes the file-name registration so later tests do not write into the deleted
                // directory.
                SerializeHelper.RemoveFileName("HardwareBlocks");
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void StatusTextsOfConfigurationElements()
        {
            ISystemConfiguration sc = Part048Tests.Create();
            List<IBlock> blocks = ((HWSysSpec)sc.GetComponent(ComponentType.HardwareTopology)).Blocks;
            // the stand-in component reports no messages: a configuration's block has an empty status text
            IBlock connector = blocks.Single(b => b.Name == "Connector1");
            Assert.Equal("", DataModel.GetObjectStateInfo(sc, connector));
            Assert.Null(DataModel.GetObjectStateInfo(sc, "not an element"));
            // a link's status text: no texts file holds its state's message, which shows with its name and parameters
            ILink link = sc.GetLinksFromBlock(connector).Single();
            Assert.StartsWith("Error 211/39/15 MappingPortCombinationErrorMsg: ", DataModel.GetObjectStateInfo(sc, link));
            // a BDH link's status text names its ports
            ISystemConfiguration rig = Part053Tests.Create("BDH");
            IBlock[] blocks2 = Part053Tests.DeviceAndFunction(rig, SignalDirection.Outport);
            ILink warned = rig.CreateLink(Part053Tests.PortOf(blocks2[1], "Inverted"), Part053Tests.PortOf(blocks2[0], "Level"));
            Assert.Equal("Warning 211/39/12 DevMappingPortDirectionWarningMsg: Level, Inverted", DataModel.GetObjectStateInfo(rig, warned));

            // 36 six-letter words joined by single spaces make 251 characters. The first wrapped
            // line holds 15 words and 14 spaces, which is 104 characters, and continuation lines
            // start with four spaces.
            string line = string.Join(" ", Enumerable.Repeat("status", 36));
            string[] wrapped = DataModel.Beautify(line).Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            Assert.Equal(104, wrapped[0].Length);
            Assert.StartsWith("    status", wrapped[1]);
        }

        [Fact]
        public void ASwitchPropertyAddedAfterTheDefaultLeavesTheDefaultToTheOtherSwitches()
        {
            IProperty<object, object> byDefault = new SimpleProperty<object, object>();
            IProperty<object, object> analog = new SimpleProperty<object, object>();
            DataModel.SetSwitchPropertyDefault("Part031Switch", "Default", byDefault);
            DataModel.AddSwitchProperty("Part031Switch", "Analog", analog);

            Assert.Same(analog, DataModel.GetSwitchProperty("Part031Switch", "Analog"));
            // Digital has no switch property of its own, so the default registered first answers
            // for it.
            Assert.Same(byDefault, DataModel.GetSwitchProperty("Part031Switch", "Digital"));
        }
    }
}

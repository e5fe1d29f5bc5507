using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using torneTec.ConfigurationDesk.HCSAccess.ChangeData;
using torneTec.HostCoreServer.TopologyEditing;
using Xunit;

namespace Security.Tests
{
    [Collection("CfgDeskSolution")]
    public class Part054Tests : IClassFixture<X11Display>
    {
        // The topology builder a configuration component hands out (053 gives its working-view
        // builder only to implementation applications, whose components no part holds): it keeps
        // the elements it creates.
        internal class Builder : ITopologyBuilder
        {
            private class Element : ITopologyElement
            {
                public ITopologyClass GetTopologyClass() { return Class; }
            }
            private class TopologyClass : ITopologyClass
            {
                public string Name { get { return "Signal"; } }
                public override string ToString() { return Name; }
            }
            public static readonly ITopologyClass Class = new TopologyClass();
            public readonly List<ITopologyElement> Elements = new List<ITopologyElement>();
            public ICollection<ITopologyClass> GetCreatableElementClasses(ITopologyElement parent, ITopologyElement follower) { return new[] { Class }; }
            public ITopologyElement CreateElement(ITopologyClass topologyClass, ITopologyElement parent, ITopologyElement follower)
            {
                Element e = new Element();
                Elements.Add(e);
                return e;
            }
            public bool IsDeletable(ITopologyElement element) { return Elements.Contains(element); }
            public void DeleteElement(ITopologyElement element) { Elements.Remove(element); }
            public bool IsInsertable(ITopologyElement element, ITopologyElement parent, ITopologyElement follower) { return false; }
            public void MoveElement(ITopologyElement element, ITopologyElement parent, ITopologyElement follower) { }
            public ITopologyElement CopyElement(ITopologyElement element, ITopologyElement parent, ITopologyElement follower, bool deepCopy) { return null; }
            public bool IsMovable(ITopologyElement element, ITopologyElement parent, ITopologyElement follower) { return false; }
            public bool IsPasteable(ITopologyElement element, ITopologyElement parent, ITopologyElement follower) { return false; }
        }

        // Types each text into the open number dialog and presses OK.
        internal static void Answer(params string[] inputs)
        {
            Queue<string> queue = new Queue<string>(inputs);
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                NewElementsDialog dialog = Application.OpenForms.OfType<NewElementsDialog>().FirstOrDefault();
                if (dialog == null || queue.Count == 0)
                    return;
                Control[] all = Flatten(dialog).ToArray();
                all.OfType<NumericUpDown>().First().Text = queue.Dequeue();
                all.OfType<Button>().First(b => b.DialogResult == DialogResult.OK).PerformClick();
                if (queue.Count == 0)
                    timer.Stop();
            };
            timer.Start();
        }

        private static IEnumerable<Control> Flatten(Control c)
        {
            foreach (Control child in c.Controls)
            {
                yield return child;
                foreach (Control grandChild in Flatten(child))
                    yield return grandChild;
            }
        }

        // Behind the licence gate of the "Multiple..." items (refused without licence): the number dialog they show.
        [Fact]
        public void TheNumberDialogRefusesNumbersOutsideItsRangeAndGivesAValidOne()
        {
            List<NewElementsDialog.ValueCheck> refused = new List<NewElementsDialog.ValueCheck>();
            using (NewElementsDialog dialog = new NewElementsDialog { DisplayErrorMessageBox = false })
            {
                dialog.SetCurrentNumericUpDownMinimumFromInt32(1);
                dialog.SetCurrentNumericUpDownMaximumFromInt32(500);
                dialog.ValueValidationFailed += (s, e) => refused.Add(e.ValueCheck);
                Answer("501", "0", "abc", "3");
                Assert.Equal(DialogResult.OK, dialog.ShowDialog());
                Assert.Equal(3, dialog.GetCurrentNumericUpDownValueAsNullableInt32());
            }

            Assert.Equal(new[] { NewElementsDialog.ValueCheck.ValueExceedsMax, NewElementsDialog.ValueCheck.ValueExceedsMin, NewElementsDialog.ValueCheck.ValueIsNaN }, refused.ToArray());
        }
    }
}

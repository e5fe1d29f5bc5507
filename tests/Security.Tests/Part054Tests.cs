using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using torneTec.Common.Foundation.BasicDataStructures.Containers;
using torneTec.Common.Foundation.GUIDataStructures.Menus;
using torneTec.Common.MessageHandler;
using torneTec.Common.MessageHandler.MessageWrapper;
using torneTec.Common.MessageHandlerInterfaces;
using torneTec.ConfigurationDesk.HCSAccess.ChangeData;
using torneTec.ConfigurationDesk.HCSAccess.Messages;
using torneTec.HostCoreServer.TopologyEditing;
using Xunit;

namespace Security.Tests
{
    // Clicks menu items, whose process-wide licence gate Part013 (Init.Apply) and Part025 set too.
    [Collection("CfgDeskSolution")]
    public class Part054Tests : IClassFixture<X11Display>
    {
        // Collects the submitted messages and answers questions with a fixed button.
        private class Display : IShowMessage, IAnswerMessage
        {
            public readonly List<IMessage> Messages = new List<IMessage>();
            public DialogResultCode Reply = DialogResultCode.YES;
            public void Show(IMessage msg) { Messages.Add(msg); }
            public void Show(object obj) { }
            public DialogResultCode Answer(IMessage msg) { return Reply; }
        }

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

        [Fact]
        public void MultipleNewElementsAreCreatedAfterTheNumberIsChecked()
        {
            Builder builder = new Builder();
            Display display = new Display();
            MessageWrapper.InstallDisplay(display);
            try
            {
                SystemConfigurationChangerMenuItems.ConfigurationExistFunctor = () => true;
                List<object> menu = new List<object>();
                SystemConfigurationChangerMenuItems.AddCreateChildTopologyElementSubMenu(menu, "test", builder, new Set<object>(), true);
                GeneralMenuItem createChild = (GeneralMenuItem)menu.Single();
                createChild.FillDropDownItems();
                GeneralMenuItem multiple = createChild.DropDownItems.OfType<GeneralMenuItem>().First(i => i.OriginalText.StartsWith("Multiple"));
                
                Answer("501", "0", "abc", "3");
                multiple.PerformClick();

                Assert.Equal(new[] { typeof(ErrorNewElementsNumberExceedsMaximum), typeof(ErrorNewElementsNumberExceedsMinimum), typeof(ErrorNewElementsNumberNotValid) },
                    display.Messages.Select(m => m.GetType()).ToArray());
                Assert.Equal(3, builder.Elements.Count);
            }
            finally
            {
                MessageWrapper.RemoveDisplay(display);
            }
        }

        [Fact]
        public void DeleteFromTopologyRemovesTheElementOnlyWhenConfirmed()
        {
            Builder builder = new Builder();
            Display display = new Display { Reply = DialogResultCode.NO };
            MessageWrapper.InstallDisplay(display);
            try
            {
                ITopologyElement element = builder.CreateElement(Builder.Class, null, null);
                Set<object> items = new Set<object>();
                items.Add(element);
                List<object> menu = new List<object>();
                SystemConfigurationChangerMenuItems.AddDeleteFromTopologyMenuItem(menu, "test", builder, items, true);
                GeneralMenuItem delete = (GeneralMenuItem)menu.Single();

                delete.PerformClick();
                Assert.Contains(element, builder.Elements);
                Assert.IsType<QuestionDeleteFromTopology>(display.Messages.Last());

                display.Reply = DialogResultCode.YES;
                delete.PerformClick();
                Assert.DoesNotContain(element, builder.Elements);
            }
            finally
            {
                MessageWrapper.RemoveDisplay(display);
            }
        }

        [Fact]
        public void MenuItemWithoutLicenceIsRefused()
        {
            Builder builder = new Builder();
            ITopologyElement element = builder.CreateElement(Builder.Class, null, null);
            Set<object> items = new Set<object>();
            items.Add(element);
            List<object> menu = new List<object>();
            SystemConfigurationChangerMenuItems.AddDeleteFromTopologyMenuItem(menu, "test", builder, items, false);
            List<string> asked = new List<string>();
            GeneralMenuItem.LicenseAvailableFunctor = item => { asked.Add(item.OriginalText + "/" + item.StaticEnv); return false; };
            try
            {
                ((GeneralMenuItem)menu.Single()).PerformClick();
            }
            finally
            {
                GeneralMenuItem.LicenseAvailableFunctor = null;
            }

            Assert.Equal(new[] { "DeleteFromTopology/AddDeleteFromTopologyMenuItem" }, asked);
            Assert.Contains(element, builder.Elements);
        }
    }
}

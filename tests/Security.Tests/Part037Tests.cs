/*
 * Tests for `CoreMessageContainer`: how message severity maps to status, how sub-containers form a
 * tree that refuses cycles, what one-time submission to the log does, how the wrapper creates
 * contexts, and how message text is looked up from an XML file next to the test binaries.
 * `LinkMessage` provides a message with fixed module numbers and one parameter; the text test
 * writes a resource file keyed on those numbers.
 */
using System;
using System.IO;
using torneTec.Common.MessageHandler;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.SystemConfiguration;
using Xunit;

namespace Security.Tests
{
    public class Part037Tests
    {
        /// <summary>
        /// Each instance carries module numbers 213/1, the code given to the constructor, and the
        /// parameter "L1" that fills `{0}` in a message text.
        /// </summary>
        private sealed class LinkMessage : BaseMessage
        {
            public LinkMessage(Severity severity, int messageCode) : base(severity)
            {
                ModuleName = "Part037Tests";
                // These numbers must match the `MainModuleNumber` and `SubModuleNumber` attributes
                // of the XML written in the text test, or no text is found.
                MainModuleNumber = 213;
                SubModuleNumber = 1;
                MessageCode = messageCode;
                AddParameter("L1");
            }
        }

        [Fact]
        public void WarningMessageGivesWarningStatus()
        {
            Assert.Equal(CoreMessageStatus.Warning, new CoreMessageContainer(new LinkMessage(Severity.Warning, 2)).Status);
            Assert.Equal(CoreMessageStatus.Error, new CoreMessageContainer(new LinkMessage(Severity.Error, 2)).Status);
            // An Info message leaves the container at Ok; only Warning and Error change the
            // status.
            Assert.Equal(CoreMessageStatus.Ok, new CoreMessageContainer(new LinkMessage(Severity.Info, 2)).Status);
        }

        [Fact]
        public void CyclicSubContainerIsRefused()
        {
            CoreMessageContainer a = new CoreMessageContainer(new LinkMessage(Severity.Warning, 2));
            CoreMessageContainer b = new CoreMessageContainer(new LinkMessage(Severity.Warning, 3));
            a.AddSubContainer(b);
            // `b` is already a child of `a`, so adding `a` under `b` would close a loop, and a
            // container cannot hold itself.
            Assert.Throws<ArgumentException>(() => b.AddSubContainer(a));
            Assert.Throws<ArgumentException>(() => a.AddSubContainer(a));
        }

        [Fact]
        public void SubmittedContainerTakesNoSubContainerAndSubmitsOnce()
        {
            CoreMessageContainer a = new CoreMessageContainer(new LinkMessage(Severity.Error, 2));
            CoreMessageContainer b = new CoreMessageContainer(new LinkMessage(Severity.Warning, 3));
            a.AddSubContainer(b);
            IMessage first = a.SubmitToLog();
            Assert.NotNull(first);
            // Submitting the parent also marks its sub-container as submitted.
            Assert.True(a.IsSubmitted);
            Assert.True(b.IsSubmitted);
            // A submitted container accepts no more children. A second `SubmitToLog` returns the
            // same message object, not a new one.
            Assert.Throws<InvalidOperationException>(() => a.AddSubContainer(new CoreMessageContainer(new LinkMessage(Severity.Info, 4))));
            Assert.Same(first, a.SubmitToLog());
        }

        [Fact]
        public void WrapperCreatesOwnContextForEachMessage()
        {
            CoreMessageWrapper wrapper = new CoreMessageWrapper();
            ICoreMessageContext first = wrapper.CreateContext(new LinkMessage(Severity.Warning, 2));
            ICoreMessageContext second = new CoreMessageWrapper().CreateContext(new LinkMessage(Severity.Error, 3));
            Assert.NotSame(first, second);
            // A context created without a message is still a different object from one created
            // with a message.
            Assert.NotSame(wrapper.CreateContext(), first);
        }

        [Fact]
        public void MessageTextIsTheResourceTextWithItsParameters()
        {
            // The file is written into the application base directory, where the lookup is
            // expected to find it, and deleted in `finally`.
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Part037Tests.MessageTexts.xml");
            File.WriteAllText(file, "<MessageTexts MainModuleNumber=\"213\" SubModuleNumber=\"1\"><Message Code=\"1\">Link {0} is open.</Message></MessageTexts>");
            try
            {
                // Message code 1 selects "Link {0} is open." and the parameter "L1" replaces
                // `{0}`.
                Assert.Equal("Link L1 is open.", new CoreMessageContainer(new LinkMessage(Severity.Warning, 1)).MessageText);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}

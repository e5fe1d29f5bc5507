using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using torneTec.Common.Automation.Logging;
using torneTec.Common.Configuration;
using torneTec.Common.MessageHandler;
using torneTec.Common.MessageHandler.MessageWrapper;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// 008 is WPF (its component holds the WPF tool window), so it does not load under Mono: these
    /// tests run what its jobs compute outside WPF types.
    /// </summary>
    public class Part008Tests
    {
        private sealed class CoreMessage : BaseMessage
        {
            public CoreMessage(DialogFormat format, string text) : base(Severity.Info)
            {
                DialogFormat = format;
                AddParameter(text);
            }
        }

        [Fact]
        public void CoreMessagesReachTheLogViewersHandlerAndBrowserWithoutPropertyGridOnes()
        {
            // the log viewer's handler (scope AnyAssembly) sees what a core module submits; without a
            // synchronization context it reports at once
            SynchronizationContext.SetSynchronizationContext(null);
            IMessageHandler handler = MessageHandlerFactory.CreateMessageHandler(MessageHandlerScope.AnyAssembly, 0, "LogViewer");
            var seen = new List<IMessage>();
            handler.MessagesSubmitted += messages => seen.AddRange(messages);
            var core = new MessageWrapper(2, 1, "Core");
            core.Submit(new CoreMessage(DialogFormat.OnlyEvents, "p008 started"));
            core.Submit(new CoreMessage(DialogFormat.PropertyGrid, "p008 grid"));
            var mine = seen.Where(m => m.GetMessageText().Contains("p008")).ToList();
            Assert.Equal(2, mine.Count);
            Assert.Equal("Core", mine[0].ModuleName);

            // the browser with the log viewer's filter shows all but the property-grid message
            var browser = new MessageList();
            browser.SetMessageFilter(m => m.DialogInfo != DialogFormat.PropertyGrid);
            browser.AddMessages(mine);
            Assert.Equal(new[] { mine[0] }, browser.VisibleMessages);
            browser.ClearMessageFilter();
            Assert.Equal(2, browser.VisibleMessages.Count);
            browser.FilterText = "GRID";
            Assert.Equal(new[] { mine[1] }, browser.VisibleMessages);
            browser.ClearMessages();
            Assert.Empty(browser.VisibleMessages);
        }

        [Fact]
        public void BrowserSettingsAreKeptByTheEnvironmentAccessor()
        {
            var browser = new MessageList { ShowFilterPanel = true, FilterText = "x" };
            browser.WriteSettings(new EnvironmentAccessor().WriteSettings, "LogViewer\\Test008");
            var read = new MessageList();
            read.ReadSettings(new EnvironmentAccessor().ReadSettings, "LogViewer\\Test008");
            Assert.True(read.ShowFilterPanel);
            Assert.Equal("x", read.FilterText);
        }

        [Fact]
        public void ScriptSeveritiesMapOntoMessageSeverities()
        {
            // Log.WriteMessage casts LogMessageSeverity to Severity and refuses undefined values
            Assert.Equal(Severity.Information, (Severity)LogMessageSeverity.Information);
            Assert.Equal(Severity.Warning, (Severity)LogMessageSeverity.Warning);
            Assert.Equal(Severity.Error, (Severity)LogMessageSeverity.Error);
            Assert.False(Enum.IsDefined(typeof(Severity), (Severity)(LogMessageSeverity)99));
        }
    }
}

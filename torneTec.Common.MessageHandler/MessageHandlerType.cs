namespace torneTec.Common.MessageHandler
{
    /// <summary>The kind of message handler a module asks the factory for.</summary>
    public enum MessageHandlerType
    {
        /// <summary>Submits the module's own messages and shows them in the GUI.</summary>
        DirectionalWithGui = MessageHandlerScope.OwnModule,
    }

    /// <summary>The main module numbers of the applications.</summary>
    public enum AppId
    {
        /// <summary>ProjectExperiment (the project navigator).</summary>
        PE = 42,
    }
}

namespace torneTec.HostCoreServer.HWSystem.Frame
{
    /// <summary>
    /// Builds plugin error messages from module positions and submits them to the shared message
    /// manager.
    /// </summary>
    public static class MessageHelper
    {
        static Messages.IMessageManager messageManager;

        /// <summary>
        /// Initializes the <see cref="MessageHelper"/> class.
        /// </summary>
        static MessageHelper()
        {
            // Captured once in the static constructor, so every helper submits to the manager
            // present when the class is first used.
            messageManager = Messages.MessageFactory.MessageManager;
        }

        /// <summary>
        /// Creates and commits a WriteMountingFailed message
        /// </summary>
        /// <param name="hWModule">The h W module.</param>
        public static void CommitWriteMountingMessage(IHardwareObject hWModule)
        {
            // Parameters are passed as strings in the order DS number, layer, slot; the message's
            // parameter order depends on this.
            Messages.WriteMountingFailed WMFmessage = new Messages.WriteMountingFailed(
                hWModule.DSNumber.ToString(),
                hWModule.ModulePosition.Layer.ToString(),
                hWModule.ModulePosition.Slot.ToString());
            messageManager.Submit(WMFmessage);
        }
        
        /// <summary>
        /// Writings the configuration failed.
        /// </summary>
        /// <param name="position">The position.</param>
        public static void WritingConfigurationFailed(ModulePosition position)
        {
            // Unlike the mounting helpers, the DS number here comes from the position itself, not
            // from a hardware object.
            Messages.WriteConfigurationFailed message = new Messages.WriteConfigurationFailed(position.DSNumber.ToString(), position.Layer.ToString(), position.Slot.ToString());
            messageManager.Submit(message);
        }

        /// <summary>
        /// Resets the module any exception failed.
        /// </summary>
        /// <param name="module">The module.</param>
        public static void ResetModuleAnyExceptionFailed(IHWModule module)
        {
            // Takes the module name rather than a DS number as the first parameter.
            messageManager.Submit(new Messages.ResetModule(module.Name, module.ModulePosition.Layer.ToString(), module.ModulePosition.Slot.ToString()));
        }

        /// <summary>
        /// Resets the module failed.
        /// </summary>
        /// <param name="module">The module.</param>
        /// <param name="e">The <see cref="DeviceCommunicationException"/> that occurred.</param>
        public static void ResetModuleFailed(IHWModule module, DeviceCommunicationException e)
        {
            // Adds the exception text as a fourth parameter after name, layer and slot.
            messageManager.Submit(new Messages.ResetModuleIOException(module.Name, module.ModulePosition.Layer.ToString(), module.ModulePosition.Slot.ToString(), e.Message));
        }

        /// <summary>
        /// Creates and commits a ReadMountingFailed message
        /// </summary>
        /// <param name="hWModule">The h W module.</param>
        public static void CommitReadMountingParametersMessage(IHardwareObject hWModule)
        {
            messageManager.Submit(new Messages.ReadMountingFailed(hWModule.DSNumber.ToString(), hWModule.ModulePosition.Layer.ToString(), hWModule.ModulePosition.Slot.ToString()));
        }

        /// <summary>
        /// Reads the configuration failed message.
        /// </summary>
        /// <param name="generalConfigBlock">The general configuration created block.</param>
        public static void ReadConfigurationFailed(IHWObjectConfiguration generalConfigBlock)
        {
            // All three values come from the configuration block's position, so that position must
            // be set before the call.
            messageManager.Submit(new Messages.ReadConfigurationFailed(
                generalConfigBlock.ModulePosition.DSNumber.ToString(), 
                generalConfigBlock.ModulePosition.Layer.ToString(), 
                generalConfigBlock.ModulePosition.Slot.ToString()));
        }

    }
}

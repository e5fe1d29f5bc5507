namespace torneTec.HostCoreServer.HWSystem.RapidProPlugin {
    /// <summary>
    /// Bit flags for processor states; BootState is 0, so it adds nothing to AllStates and cannot
    /// be tested with a mask.
    /// </summary>
    public enum ProcessorState {
        /// <summary>
        /// Combining every flag gives 0xFF.
        /// </summary>
        AllStates = BootState | IdleState | SleepState | FlashRunState | RamRunState |
              StartupState | ErrorState | StateReduced | StateUpdate,
        BootState = 0x0000,
        IdleState = 0x0001,
        SleepState = 0x0002,
        FlashRunState = 0x0004,
        RamRunState = 0x0008,
        StartupState = 0x0010,
        ErrorState = 0x0020,
        StateReduced = 0x0040,
        StateUpdate = 0x0080,
        PS_ALL = AllStates,
        Startup = StartupState,
        /// <summary>
        /// Run, paused (sleep) and init (idle) are the modes the device is set to.
        /// </summary>
        Run = RamRunState,
        Paused = SleepState,
        Init = IdleState,
    }
}

/*
 * Flags of an archive's state; each value is its own bit, so states combine.
 */
using System;

namespace torneTec.SessionManagerInterfaces.Enums
{
    [Flags]
    public enum EncryptedArchiveState
    {
        ProductIsInstalled = 1,
        ProductIsExtracted = 2,
        ProductIsActivated = 4,
        ProductIsRequiredToStart = 8
    }
}

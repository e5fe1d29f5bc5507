// Stand-in for the COM interop assembly Interop.WIBUKeyLib of the WIBU-KEY runtime (WibuKey sticks),
// which no registry here serves: only the members the licensing UI calls. It is a runtime with no
// stick plugged in: every cursor is at its end at once, no serial text, no box entry, and remote
// programming finds no box to attach to.
using System;
using System.Runtime.InteropServices;

namespace Interop.WIBUKeyLib
{
    public enum eMoveType
    {
        mtMovePHY = 0,
    }

    /// <summary>A cursor over the sticks, subsystems or box entries found; nothing is found.</summary>
    public class WibuCursor
    {
        public int MoveType { get; set; }

        public bool EOF => true;

        public void MoveFirst()
        {
        }

        public void MoveNext()
        {
        }
    }

    public class Subsystem : WibuCursor
    {
    }

    public class WibuBox : WibuCursor
    {
        public string SerialText => string.Empty;
    }

    public class BoxEntry : WibuCursor
    {
        public int FirmCode => 0;

        public int UserCode => 0;
    }

    public class RemoteProgramming
    {
        private const int NoBox = unchecked((int)0x80040002);

        public string ModifiedContextData => throw new COMException("No WibuBox is attached.", NoBox);

        public string ModifyUpdateData { get; set; }

        public void AttachToWibuBox(int index)
        {
            throw new COMException("WibuBox " + index + " not found.", NoBox);
        }

        public void Modify()
        {
            throw new COMException("No WibuBox is attached.", NoBox);
        }

        public void Detach()
        {
        }

        public void Destroy()
        {
        }
    }

    public interface Wibukey
    {
        bool WkBoxSimUsed { get; set; }

        int FirmCode { get; set; }

        int LastErrorCode { get; }

        string LastErrorText { get; }

        Subsystem UsedSubsystem { get; }

        WibuBox UsedWibuBox { get; }

        BoxEntry UsedBoxEntry { get; }

        RemoteProgramming UsedRemoteProgramming { get; }
    }

    public class WibukeyClass : Wibukey
    {
        public bool WkBoxSimUsed { get; set; }

        public int FirmCode { get; set; }

        public int LastErrorCode => 0;

        public string LastErrorText => string.Empty;

        public Subsystem UsedSubsystem { get; } = new Subsystem();

        public WibuBox UsedWibuBox { get; } = new WibuBox();

        public BoxEntry UsedBoxEntry { get; } = new BoxEntry();

        public RemoteProgramming UsedRemoteProgramming { get; } = new RemoteProgramming();
    }
}

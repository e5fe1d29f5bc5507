/*
 * Tests for the FlexRay API functions: discovering controllers, their start and stop states,
 * sending frames through message buffers, string getters, and refused configurations. `Session`
 * starts an API session, registers each discovered controller under its array index and configures
 * it with `Config`. Each test closes the session in `finally`. Two controllers, indices 0 and 1,
 * are discovered and can see each other's frames.
 */
using System.Linq;
using torneTec.BusAccess.FlexRay;
using Xunit;

namespace Security.Tests
{
    /// <summary>FlexRay API through its stand-in (two virtual controllers in a loopback).</summary>
    public class Part045Tests
    {
        /// <summary>
        /// Sixty static slots of 24 macroticks on channel A. Under the FlexRay standard the static
        /// payload length counts two-byte words, so 8 allows 16 bytes, which is why a 16-byte frame
        /// is sent and a 17-byte one is refused.
        /// </summary>
        private static readonly ControllerConfiguration Config = new ControllerConfiguration
        {
            GdStaticSlot = 24, GNumberOfStaticSlots = 60, GPayloadLengthStatic = 8, Channel = Channel.ChannelA
        };

        /// <summary>
        /// Returns the application handle needed to close the session. Every controller is
        /// registered with the user string "test" and configured before any test starts it.
        /// </summary>
        private static int Session(out ControllerInformation[] controllers)
        {
            Assert.Equal(ErrorCode.NoError, Functions.InitFlexRayApi(out int application));
            Assert.Equal(ErrorCode.NoError, Functions.GetAvailableControllers(application, out controllers));
            for (int i = 0; i < controllers.Length; i++)
            {
                var c = controllers[i];
                Assert.Equal(ErrorCode.NoError, Functions.RegisterController(i, c.VendorName, c.InterfaceType, "test", c.ControllerIndex, c.HwSerialNumber));
                Assert.Equal(ErrorCode.NoError, Functions.ConfigureController(i, Config));
            }
            return application;
        }

        /// <summary>
        /// Only the frame id of the side that matches `type` is set, which binds the buffer to one
        /// slot. The returned id is the handle that `TransmitMessage` needs.
        /// </summary>
        private static int Buffer(int controller, BufferType type, short slot)
        {
            var cfg = new MessageBufferConfiguration { Type = type, channelFilter = Channel.ChannelA };
            if (type == BufferType.MsgBufferTx) cfg.Tx.FrameId = slot; else cfg.Rx.FrameId = slot;
            Assert.Equal(ErrorCode.NoError, Functions.ConfigureMessageBuffer(controller, out int id, cfg));
            return id;
        }

        [Fact]
        public void DiscoversControllersAndNamesTheErrorOfAnUnknownController()
        {
            int application = Session(out ControllerInformation[] controllers);
            try
            {
                // Discovery is expected to report exactly the controller indices 0 and 1.
                Assert.Equal(new[] { 0, 1 }, controllers.Select(c => c.ControllerIndex));
                Assert.Equal("torneTec", controllers[0].VendorName);
                Assert.Equal(ErrorCode.NoError, Functions.GetVendorInformation(1, out VendorInformation vendor, out ControllerInformation info));
                Assert.Equal("DSFlexRayApi20", vendor.VendorApiDllName);
                Assert.Equal(1, info.ControllerIndex);

                // No controller was registered under index 7, so it counts as not initialised, and
                // the API gives a readable text for that error code.
                ErrorCode error = Functions.StartController(7);
                Assert.Equal(ErrorCode.IfNotInit, error);
                Assert.Equal(ErrorCode.NoError, Functions.GetAPIErrorText(application, error, out string text));
                Assert.Equal("Interface not initialized", text);
            }
            finally { Functions.CloseFlexRayApi(application); }
        }

        [Fact]
        public void ControllerLifeCycleNeedsAPeerForNormalActive()
        {
            int application = Session(out ControllerInformation[] controllers);
            try
            {
                // Registering index 2 for the hardware already held by index 0 is refused with
                // `RegisteringHw`.
                Assert.Equal(ErrorCode.RegisteringHw, Functions.RegisterController(2, controllers[0].VendorName, controllers[0].InterfaceType, "test", 0, controllers[0].HwSerialNumber));
                int tx = Buffer(0, BufferType.MsgBufferTx, 5);
                Assert.Equal(ErrorCode.NoError, Functions.StartController(0));
                Functions.GetControllerState(0, out ControllerState state);
                // A controller started alone stays in normal startup, and sending fails with
                // `TransmittingMessage`.
                Assert.Equal(ControllerState.StateNormalStartup, state);
                Assert.Equal(ErrorCode.TransmittingMessage, Functions.TransmitMessage(0, tx, new byte[] { 1 }));
                Functions.StartController(1);
                Functions.GetControllerState(0, out state);
                // Once the peer starts, controller 0 reaches normal active. When the peer stops,
                // it falls back to startup.
                Assert.Equal(ControllerState.StateNormalActive, state);
                Functions.StopController(1);
                Functions.GetControllerState(0, out state);
                Assert.Equal(ControllerState.StateNormalStartup, state);
                Assert.Equal(ErrorCode.NoError, Functions.UnRegisterController(1));
                // After unregistering, index 1 is unknown again and answers `IfNotInit`.
                Assert.Equal(ErrorCode.IfNotInit, Functions.GetControllerState(1, out state));
            }
            finally { Functions.CloseFlexRayApi(application); }
        }

        [Fact]
        public void FramesArriveAtTheRxBufferOfTheirSlotWithTheirPayloadAndAnEmptyQueueReadsNone()
        {
            int application = Session(out _);
            try
            {
                int tx5 = Buffer(0, BufferType.MsgBufferTx, 5), tx6 = Buffer(0, BufferType.MsgBufferTx, 6);
                // Controller 1 has a receive buffer only for slot 5, so the slot 6 frame never
                // reaches it and exactly one frame arrives.
                Buffer(1, BufferType.MsgBufferRx, 5);
                Functions.StartController(0);
                Functions.StartController(1);
                // Sixteen bytes fill the 8-word static payload exactly, and the 17-byte send below
                // exceeds it.
                var payload = Enumerable.Range(0, 16).Select(b => (byte)(0xA0 + b)).ToArray();
                Assert.Equal(ErrorCode.NoError, Functions.TransmitMessage(0, tx5, payload));
                Assert.Equal(ErrorCode.NoError, Functions.TransmitMessage(0, tx6, new byte[] { 6 }));
                Assert.Equal(ErrorCode.DataLength, Functions.TransmitMessage(0, tx5, new byte[17]));

                Assert.Equal(ErrorCode.NoError, Functions.ReceiveMessages(1, out Frame[] frames));
                var f = Assert.Single(frames);
                Assert.Equal((short)5, f.SlotId);
                Assert.True(f.IsValidFrame);
                Assert.Equal(payload, f.Data);

                // Once the queue has been read, a second read returns `InfoNoData` with an empty
                // array instead of an error.
                Assert.Equal(ErrorCode.InfoNoData, Functions.ReceiveMessages(1, out frames));
                Assert.Empty(frames);
            }
            finally { Functions.CloseFlexRayApi(application); }
        }

        [Fact]
        public void GettersHandBackTheTextTheDriverWrites()
        {
            int application = Session(out _);
            try
            {
                Assert.Equal(ErrorCode.NoError, Functions.AddInterfaceSearchExtension(application, "torneTec", "plugins/flexray"));
                // The getters write into the string passed by reference, so each string is
                // pre-filled with spaces up to the API's maximum length. The size passed is that
                // length plus one. The results are expected without the padding.
                string extension = new string(' ', Constants.DS_FLX_MAX_STRING_LEN);
                Assert.Equal(ErrorCode.NoError, Functions.GetInterfaceSearchExtension(application, "torneTec", 0, ref extension, extension.Length + 1));
                Assert.Equal("plugins/flexray", extension);

                string userString = new string(' ', Constants.DS_FLX_MAX_STRING_LEN);
                Assert.Equal(ErrorCode.NoError, Functions.GetUserString(1, ref userString));
                // Controller 1 hands back the user string it was registered with in `Session`.
                Assert.Equal("test", userString);

                string serialNumber = new string(' ', Constants.DS_FLX_MAX_HW_STRING);
                Assert.Equal(ErrorCode.NoError, Functions.GetSerialNumber(0, ref serialNumber));
                Assert.Equal("0000001", serialNumber);
            }
            finally { Functions.CloseFlexRayApi(application); }
        }

        [Fact]
        public void ConfigurationOutOfRangeIsRefusedAndLeavesTheControllerUnconfigured()
        {
            int application = Session(out _);
            try
            {
                // Unregistering and registering controller 0 again, without configuring it, leaves
                // it unconfigured.
                Functions.UnRegisterController(0);
                Functions.GetAvailableControllers(application, out ControllerInformation[] controllers);
                Functions.RegisterController(0, controllers[0].VendorName, controllers[0].InterfaceType, "test", 0, controllers[0].HwSerialNumber);
                var bad = Config;
                // A single static slot is out of range. The refused configuration leaves the
                // controller in `StateConfig`, and starting it fails with `InvalidConfiguration`.
                bad.GNumberOfStaticSlots = 1;
                Assert.Equal(ErrorCode.CcParOutOfRange, Functions.ConfigureController(0, bad));
                Assert.Equal(ErrorCode.InvalidConfiguration, Functions.StartController(0));
                Functions.GetControllerState(0, out ControllerState state);
                Assert.Equal(ControllerState.StateConfig, state);
            }
            finally { Functions.CloseFlexRayApi(application); }
        }
    }
}

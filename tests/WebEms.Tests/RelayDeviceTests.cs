using System;
using App;
using Xunit;

namespace WebEms.Tests
{
    /// <summary>
    /// The relay calls on the driver stand-in, with one two-channel board attached.
    /// </summary>
    public class RelayDeviceTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test sets the variable and
        /// initialises the library afresh.
        /// </summary>
        public RelayDeviceTests()
        {
            Environment.SetEnvironmentVariable("USB_RELAY_DEVICES", "QAAMZ:2");
            RelayDeviceApi.InitRelayLibrary();
        }

        [Fact]
        public void DeviceOpensTheBoardAndDisposeClosesIt()
        {
            RelayDevice device = new RelayDevice("QAAMZ");
            int handle = RelayDeviceApi.OpenWithSerialNumber("QAAMZ", 5);

            Assert.Equal("QAAMZ", device.GetSerialNumber());
            device.Dispose();
            Assert.Equal(1, RelayDeviceApi.OpenOneChannel(handle, 1));
        }

        [Fact]
        public void ChannelsSwitchOnlyWithinTheAttachedBoard()
        {
            int handle = RelayDeviceApi.OpenWithSerialNumber("QAAMZ", 5);

            Assert.Equal(0, RelayDeviceApi.OpenOneChannel(handle, 2));
            Assert.Equal(0, RelayDeviceApi.CloseOneChannel(handle, 2));
            Assert.Equal(0, RelayDeviceApi.OpenAllChannels(handle));
            Assert.Equal(0, RelayDeviceApi.CloseAllChannels(handle));
            Assert.Equal(2, RelayDeviceApi.OpenOneChannel(handle, 3));
            Assert.Equal(0, RelayDeviceApi.OpenWithSerialNumber("XXXXX", 5));
            RelayDeviceApi.CloseDevice(handle);
        }
    }
}

/*
 * Takes a serial number and a channel number and prints the serial number read back through a
 * RelayDevice. It then opens the same board by serial through the static driver API, prints what
 * each switching call returns, and closes the handle. The RelayDevice is disposed before the
 * second open, so its own handle is already closed by then.
 */
using System;
using App;

namespace RelayExample
{
    /// <summary>
    /// Switches one channel of a relay board on and off, then all of its channels, and prints what
    /// each driver call answered: RelayExample.exe SERIAL CHANNEL.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: RelayExample.exe SERIAL CHANNEL");
                // Exit code 2 marks a wrong argument count, 1 a board that is not attached, and 0
                // a finished run.
                return 2;
            }
            string serial = args[0];
            int channel = int.Parse(args[1]);

            RelayDeviceApi.InitRelayLibrary();
            using (RelayDevice device = new RelayDevice(serial))
            {
                Console.WriteLine("serial number: " + device.GetSerialNumber());
            }

            int handle = RelayDeviceApi.OpenWithSerialNumber(serial, serial.Length);
            if (handle == 0)
            {
                Console.Error.WriteLine("no relay board with serial number " + serial + " is attached");
                return 1;
            }
            Console.WriteLine("OpenOneChannel: " + RelayDeviceApi.OpenOneChannel(handle, channel));
            Console.WriteLine("CloseOneChannel: " + RelayDeviceApi.CloseOneChannel(handle, channel));
            Console.WriteLine("OpenAllChannels: " + RelayDeviceApi.OpenAllChannels(handle));
            Console.WriteLine("CloseAllChannels: " + RelayDeviceApi.CloseAllChannels(handle));
            RelayDeviceApi.CloseDevice(handle);
            return 0;
        }
    }
}

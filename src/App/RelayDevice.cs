namespace App
{
    public sealed partial class RelayDevice
    {
        /// <summary>
        /// A device that was never disposed still releases the board when it is collected.
        /// </summary>
        ~RelayDevice()
        {
            Dispose(false);
        }

        /// <summary>
        /// The board is released once, however often this is called.
        /// </summary>
        void Dispose(bool disposing)
        {
            if (!disposed)
            {
                RelayDeviceApi.CloseDevice(handle);
                disposed = true;
            }
        }
    }
}

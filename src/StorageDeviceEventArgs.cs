namespace EVRIRA
{
    using System;
    using System.Runtime.CompilerServices;

    public class StorageDeviceEventArgs : EventArgs
    {
        // Properties
        public StorageDeviceSelectorEventResponse EventResponse { get; set; }
    }
}

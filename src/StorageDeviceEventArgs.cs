/*
 * Event arguments that carry a storage device selector response value.
 */
namespace EVRIRA
{
    using System;

    public class StorageDeviceEventArgs : EventArgs
    {
        public StorageDeviceSelectorEventResponse EventResponse { get; set; }
    }
}

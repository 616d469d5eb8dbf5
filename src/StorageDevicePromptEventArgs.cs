/*
 * Event arguments carrying a flag for whether to prompt for a storage device.
 */
namespace EVRIRA
{
    using System;

    public class StorageDevicePromptEventArgs : EventArgs
    {
        public bool PromptForDevice { get; set; }
    }
}

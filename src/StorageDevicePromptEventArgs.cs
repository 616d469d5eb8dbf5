namespace EVRIRA
{
    using System;
    using System.Runtime.CompilerServices;

    public class StorageDevicePromptEventArgs : EventArgs
    {
        // Properties
        public bool PromptForDevice { get; set; }
    }
}

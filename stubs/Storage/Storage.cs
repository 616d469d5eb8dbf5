// Stand-in for Microsoft.Xna.Framework.Storage (the Xbox storage device), which MonoGame lacks:
// the one device is a folder of this machine, by default in the user's local data folder.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        public static string Folder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "EVRIRA");

        public StorageDevice()
        {
            Directory.CreateDirectory(Folder);
        }

        //the device goes away when its folder does
        public bool IsConnected { get { return Directory.Exists(Folder); } }

        public StorageContainer OpenContainer(string titleName)
        {
            return new StorageContainer(System.IO.Path.Combine(Folder, titleName));
        }
    }

    public class StorageContainer : IDisposable
    {
        public string Path { get; private set; }

        public StorageContainer(string path)
        {
            Path = path;
            Directory.CreateDirectory(path);
        }

        public void Dispose()
        {
        }
    }
}

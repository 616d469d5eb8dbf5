/*
 * Picks a storage device through the Guide's selector and reads or writes the SaveData values as
 * five text lines. Update, run each frame as a game component, opens the selector while
 * ShowSelector is set and the Guide is hidden, and SelectorClosed stores the chosen device. A
 * cancelled selector or a disconnected device goes through Respond, whose handlers decide whether
 * the selector opens again. GetSavedData and SaveGameData do nothing without a device.
 */
using System;
using System.Globalization;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;

namespace EVRIRA
{
    public class SaveGameManager : GameComponent
    {
        /// <summary>
        /// Set only by StartStorage; it stays null when no component collection is given.
        /// </summary>
        public static SaveGameManager manager;

        public event EventHandler<StorageDeviceEventArgs> DeviceSelectorCanceled;
        public event EventHandler<StorageDeviceEventArgs> DeviceDisconnected;
        public event EventHandler<StorageDevicePromptEventArgs> DevicePrompt;

        StorageDevice Device;
        bool ShowSelector = true;
        bool Loaded = false;

        public static void StartStorage(Game InputGame, GameComponentCollection Components)
        {
            if (Components == null)
            {
                return;//a build that isn't an Xbox keeps no save
            }
            manager = new SaveGameManager(InputGame);
            Components.Add(manager);
        }

        public SaveGameManager(Game game) : base(game)
        {
            //no device is no save: ask again when the selector is cancelled, and prompt when the device goes away
            DeviceSelectorCanceled += (sender, e) => e.EventResponse = StorageDeviceSelectorEventResponse.Force;
            DeviceDisconnected += (sender, e) => e.EventResponse = StorageDeviceSelectorEventResponse.Prompt;
            DevicePrompt += (sender, e) => e.PromptForDevice = true;
        }

        public override void Update(GameTime gameTime)
        {
            // Checked every update, so a device lost between frames is dropped before a later load
            // or save can use it.
            if (Device != null && !Device.IsConnected)
            {
                Device = null;
                Respond(DeviceDisconnected);
            }
            // ShowSelector is cleared before the asynchronous call, so one request opens the
            // selector once.
            if (ShowSelector && !Guide.IsVisible)
            {
                ShowSelector = false;
                Guide.BeginShowStorageDeviceSelector(GameState.CurrentLocalPlayer, SelectorClosed, null);
            }
        }

        void SelectorClosed(IAsyncResult result)
        {
            Device = Guide.EndShowStorageDeviceSelector(result);
            if (Device == null)
            {
                Respond(DeviceSelectorCanceled);
            }
        }

        void Respond(EventHandler<StorageDeviceEventArgs> handler)
        {
            StorageDeviceEventArgs args = new StorageDeviceEventArgs();
            handler?.Invoke(this, args);
            StorageDevicePromptEventArgs prompt = new StorageDevicePromptEventArgs();
            if (args.EventResponse == StorageDeviceSelectorEventResponse.Prompt)
            {
                DevicePrompt?.Invoke(this, prompt);
            }
            // With the constructor's handlers, a cancel answers Force, and a disconnect answers
            // Prompt and then sets PromptForDevice, so both reopen the selector; any other answer
            // leaves it closed.
            ShowSelector = args.EventResponse == StorageDeviceSelectorEventResponse.Force || prompt.PromptForDevice;
        }

        string SaveFile(StorageContainer container)
        {
            return Path.Combine(container.Path, "SaveData.txt");
        }

        public bool GetSavedData()
        {
            if (Device == null)
            {
                return false;
            }
            using StorageContainer container = Device.OpenContainer("EVRIRA");
            string file = SaveFile(container);
            // The file is read only on the first call that has a device; after that, even when no
            // file existed, calls return true without touching SaveData.
            if (!Loaded && File.Exists(file))
            {
                string[] lines = File.ReadAllLines(file);
                SaveData.PlaySounds = bool.Parse(lines[0]);
                SaveData.LevelCleared = int.Parse(lines[1]);
                SaveData.Finished = bool.Parse(lines[2]);
                // Scale goes through the invariant culture both ways, so the decimal mark matches
                // on any locale; the fifth line holds the catch counts SaveGameData joins with
                // spaces.
                SaveData.Scale = double.Parse(lines[3], CultureInfo.InvariantCulture);
                SaveData.ObjectCatches = Array.ConvertAll(lines[4].Split(' '), int.Parse);
            }
            Loaded = true;
            return true;
        }

        public void SaveGameData()
        {
            if (Device == null)
            {
                return;
            }
            using StorageContainer container = Device.OpenContainer("EVRIRA");
            File.WriteAllLines(SaveFile(container), new string[] {
                SaveData.PlaySounds.ToString(),
                SaveData.LevelCleared.ToString(),
                SaveData.Finished.ToString(),
                SaveData.Scale.ToString(CultureInfo.InvariantCulture),
                string.Join(" ", SaveData.ObjectCatches) });
        }
    }
}

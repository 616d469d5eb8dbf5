// Stand-in for Microsoft.Xna.Framework.GamerServices (Xbox LIVE and the marketplace), which MonoGame lacks.
// Not Xbox LIVE: pressing sign-in signs a local profile in on each connected pad; nobody is ever on LIVE.
// The marketplace answers unpaid: the game stays in trial and nothing can be bought.
using System;
using System.Threading;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game)
        {
        }
    }

    public static class Guide
    {
        //the stand-in shows no guide: each of its screens answers at once
        public static bool IsVisible { get { return false; } }

        //unpaid: only a test may set it off
        public static bool IsTrialMode { get; internal set; } = true;

        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            for (PlayerIndex player = PlayerIndex.One; player <= PlayerIndex.Four; player++)
            {
                if (GamePad.GetCapabilities(player).IsConnected && Gamer.SignedInGamers[player] == null)
                {
                    Gamer.SignedInGamers.Add(player, new SignedInGamer());
                }
            }
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
        }

        public static IAsyncResult BeginShowStorageDeviceSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            IAsyncResult result = new DeviceSelected(state);
            callback?.Invoke(result);
            return result;
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return new StorageDevice();
        }

        class DeviceSelected : IAsyncResult
        {
            public DeviceSelected(object state) { AsyncState = state; }
            public object AsyncState { get; }
            public WaitHandle AsyncWaitHandle { get; } = new ManualResetEvent(true);
            public bool CompletedSynchronously { get { return true; } }
            public bool IsCompleted { get { return true; } }
        }
    }

    public static class Gamer
    {
        public static SignedInGamerCollection SignedInGamers = new SignedInGamerCollection();
    }

    public class SignedInGamerCollection
    {
        SignedInGamer[] Gamers = new SignedInGamer[4];

        public int Count { get; private set; }

        public SignedInGamer this[PlayerIndex player] { get { return Gamers[(int)player]; } }

        internal void Add(PlayerIndex player, SignedInGamer gamer)
        {
            Gamers[(int)player] = gamer;
            Count++;
        }
    }

    public class SignedInGamer
    {
        public bool IsSignedInToLive { get { return false; } }
        public GamerPrivileges Privileges { get; } = new GamerPrivileges();
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent { get { return false; } }
    }
}

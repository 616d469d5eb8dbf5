/*
 * Drives the front-end menus as a small state machine. Update switches on CurrentGameState and
 * calls one handler, which both draws its screen and reads the gamepad of
 * GameState.CurrentLocalPlayer. Control moves from Splash to PlayerSelection to Main, and from
 * Main to Level, Gallery or Options, where B returns to Main. The input screens share
 * ControlCooldown, a per-call counter that blocks further input after a press. SetupSave has to
 * run before any player presses A, because CheckPlayer passes the stored game and component
 * collection to SaveGameManager.StartStorage.
 */
namespace EVRIRA
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.GamerServices;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Storage;

    public static class MenuState
    {
        /// <summary>
        /// Set once on Xbox in HandleMain, after SaveGameManager.manager.GetSavedData() first
        /// returns true; after that HandleMain stops calling it.
        /// </summary>
        public static bool HaveDevice = false;
        /// <summary>
        /// Chooses which handler Update runs. It starts at Splash, so the splash screen is shown
        /// first.
        /// </summary>
        public static MState CurrentGameState = MState.Splash;
        /// <summary>
        /// Guards HandlePlayerSelection so that "Music" is played only once, although that handler
        /// runs on every call while its screen is up.
        /// </summary>
        public static bool MusicPlaying = false;
        /// <summary>
        /// Main menu row, kept in 0..3 by wrap-around in HandleMain: 0 Level, 1 Gallery, 2 Options,
        /// 3 Quit.
        /// </summary>
        public static int MenuChoice = 0;
        /// <summary>
        /// Number of handler calls left before input is read again. Most presses set it to 15, and
        /// player selection holds it at 20.
        /// </summary>
        public static int ControlCooldown = 0;
        /// <summary>
        /// One-based tile number in the 30-level grid, kept in 1..30 by HandleLevel.
        /// </summary>
        public static int CurrentLevelSelection = 1;
        /// <summary>
        /// Index into SaveData.ObjectCatches, kept in 0..30. The matching sprite and sound number
        /// is GalleryPosition + 5.
        /// </summary>
        public static int GalleryPosition = 0;
        /// <summary>
        /// Stored by SetupSave and handed to SaveGameManager.StartStorage once a player is chosen.
        /// </summary>
        public static Game MainGameStore;
        public static GameComponentCollection MainComponents;

        /// <summary>
        /// Polls pads One to Four in order and accepts the pad that presses A, provided it has a
        /// signed-in gamer or the build is not Xbox. Accepting a pad sets CurrentLocalPlayer, moves
        /// to Main and starts storage. If several pads hold A in the same call, each accepted pad
        /// runs its block in turn, so the highest-numbered one ends as CurrentLocalPlayer.
        /// </summary>
        public static void CheckPlayer()
        {
            GamePadState state = GamePad.GetState(PlayerIndex.One);
            if (state.IsButtonDown(Buttons.A))
            {
                // Off Xbox the sign-in test is skipped, so a pad pressing A is accepted whether or
                // not a profile is signed in.
                if ((Gamer.SignedInGamers[PlayerIndex.One] != null) || !GameState.ISXBOX)
                {
                    GameState.CurrentLocalPlayer = PlayerIndex.One;
                    CurrentGameState = MState.Main;
                    // Storage starts only here, after the player is known, using the game and
                    // components saved earlier by SetupSave.
                    SaveGameManager.StartStorage(MainGameStore, MainComponents);
                }
                else if (GameState.ISXBOX && !Guide.IsVisible)
                {
                    // Opens a one-pane sign-in prompt. The Guide.IsVisible test keeps the prompt
                    // from being reopened on every call while A stays held.
                    Guide.ShowSignIn(1, true);
                }
            }
            GamePadState state2 = GamePad.GetState(PlayerIndex.Two);
            if (state2.IsButtonDown(Buttons.A))
            {
                if ((Gamer.SignedInGamers[PlayerIndex.Two] != null) || !GameState.ISXBOX)
                {
                    GameState.CurrentLocalPlayer = PlayerIndex.Two;
                    CurrentGameState = MState.Main;
                    SaveGameManager.StartStorage(MainGameStore, MainComponents);
                }
                else if (!Guide.IsVisible)
                {
                    Guide.ShowSignIn(1, true);
                }
            }
            GamePadState state3 = GamePad.GetState(PlayerIndex.Three);
            if (state3.IsButtonDown(Buttons.A))
            {
                if ((Gamer.SignedInGamers[PlayerIndex.Three] != null) || !GameState.ISXBOX)
                {
                    GameState.CurrentLocalPlayer = PlayerIndex.Three;
                    CurrentGameState = MState.Main;
                    SaveGameManager.StartStorage(MainGameStore, MainComponents);
                }
                else if (!Guide.IsVisible)
                {
                    Guide.ShowSignIn(1, true);
                }
            }
            GamePadState state4 = GamePad.GetState(PlayerIndex.Four);
            if (state4.IsButtonDown(Buttons.A))
            {
                if ((Gamer.SignedInGamers[PlayerIndex.Four] != null) || !GameState.ISXBOX)
                {
                    GameState.CurrentLocalPlayer = PlayerIndex.Four;
                    CurrentGameState = MState.Main;
                    SaveGameManager.StartStorage(MainGameStore, MainComponents);
                }
                else if (!Guide.IsVisible)
                {
                    Guide.ShowSignIn(1, true);
                }
            }
        }

        /// <summary>
        /// Draws the gallery for the current position: the catch-count text, a strip of three mini
        /// sprites (previous, current, next) and the large sprite. Entries not yet caught are drawn
        /// as sprite 57 instead. Sprite number is position + 5. For example, at position 3 the
        /// strip uses sprites 7, 8 and 9, each only if ObjectCatches at 2, 3 or 4 is above zero.
        /// </summary>
        public static void HandleGallery(GameTime Time)
        {
            SpriteManager.RenderSprite(56, new Vector2(640f, 360f));
            GamePadState state = GamePad.GetState(GameState.CurrentLocalPlayer);
            // B is read regardless of the cooldown. Setting the cooldown to 15 keeps Main from
            // acting on input immediately after the switch.
            if (state.Buttons.B == ButtonState.Pressed)
            {
                CurrentGameState = MState.Main;
                ControlCooldown = 15;
            }
            if (SaveData.ObjectCatches[GalleryPosition] > 0)
            {
                ScreenTextManager.RenderText("You've caught " + SaveData.ObjectCatches[GalleryPosition].ToString() + " of these!", new Vector2(500f, 540f), Color.CornflowerBlue);
            }
            else
            {
                ScreenTextManager.RenderText("You haven't got any of these yet, keep playing!", new Vector2(400f, 540f), Color.CornflowerBlue);
            }
            // The left neighbour exists only above position 0, and the right one only below 30.
            // ObjectCatches is therefore read only at indices 0 to 30.
            if (GalleryPosition > 0)
            {
                if (SaveData.ObjectCatches[GalleryPosition - 1] > 0)
                {
                    SpriteManager.RenderMiniSprite(GalleryPosition + 4, new Vector2(440f, 620f));
                }
                else
                {
                    SpriteManager.RenderMiniSprite(57, new Vector2(440f, 620f));
                }
            }
            if (SaveData.ObjectCatches[GalleryPosition] > 0)
            {
                SpriteManager.RenderMiniSprite(GalleryPosition + 5, new Vector2(600f, 600f));
            }
            else
            {
                SpriteManager.RenderMiniSprite(57, new Vector2(600f, 600f));
            }
            if (GalleryPosition < 30)
            {
                if (SaveData.ObjectCatches[GalleryPosition + 1] > 0)
                {
                    SpriteManager.RenderMiniSprite(GalleryPosition + 6, new Vector2(760f, 620f));
                }
                else
                {
                    SpriteManager.RenderMiniSprite(57, new Vector2(760f, 620f));
                }
            }
            if (SaveData.ObjectCatches[GalleryPosition] > 0)
            {
                SpriteManager.RenderSprite(GalleryPosition + 5, new Vector2(640f, 360f));
            }
            else
            {
                SpriteManager.RenderSprite(57, new Vector2(640f, 360f));
            }
            if (ControlCooldown == 0)
            {
                float x = GamePad.GetState(GameState.CurrentLocalPlayer).ThumbSticks.Left.X;
                // 0.2 is the stick dead zone, and the D-pad works as an alternative.
                if ((x < -0.2f) || (GamePad.GetState(GameState.CurrentLocalPlayer).DPad.Left == ButtonState.Pressed))
                {
                    if (GalleryPosition > 0)
                    {
                        GalleryPosition--;
                        // The sound plays only when the newly reached entry has been caught, so
                        // locked entries stay silent.
                        if (SaveData.ObjectCatches[GalleryPosition] > 0)
                        {
                            PlayGallerySound();
                        }
                    }
                    // The cooldown is set even when the position is already at the edge, so a held
                    // stick doesn't retry on every call.
                    ControlCooldown = 15;
                }
                if ((GamePad.GetState(GameState.CurrentLocalPlayer).ThumbSticks.Left.X > 0.2f) || (GamePad.GetState(GameState.CurrentLocalPlayer).DPad.Right == ButtonState.Pressed))
                {
                    if (GalleryPosition < 30)
                    {
                        GalleryPosition++;
                        if (SaveData.ObjectCatches[GalleryPosition] > 0)
                        {
                            PlayGallerySound();
                        }
                    }
                    ControlCooldown = 15;
                }
            }
            // The counter drops in the same call that set it, so 15 becomes 14 at once and input
            // stays blocked for the next 14 calls.
            if (ControlCooldown > 0)
            {
                ControlCooldown--;
            }
        }

        /// <summary>
        /// Draws a 5-column, 6-row grid of tiles numbered 1 to 30 row by row. Tile n sits at column
        /// (n-1)%5 and row (n-1)/5, centred at (325 + 150x, 165 + 90y). For example, level 7 is at
        /// column 1, row 1, giving (475, 255). Unlocked tiles (n &lt;= SaveData.LevelCleared) show
        /// their number and the others show "??". Sprite 44 highlights the selection.
        /// </summary>
        public static void HandleLevel(GameTime Time)
        {
            SpriteManager.RenderSprite(42, new Vector2(640f, 360f));
            int CurrentLevelImage = 0;
            for (int y = 0; y < 6; y++)
            {
                for (int x = 0; x < 5; x++)
                {
                    CurrentLevelImage++;
                    SpriteManager.RenderSprite(43, new Vector2(325 + (x * 150), 165 + (y * 90)), Color.DeepSkyBlue);
                    if (CurrentLevelImage == CurrentLevelSelection)
                    {
                        SpriteManager.RenderSprite(44, new Vector2(325 + (x * 150), 165 + (y * 90)), Color.White);
                    }
                    if (CurrentLevelImage <= SaveData.LevelCleared)
                    {
                        ScreenTextManager.RenderText(CurrentLevelImage.ToString(), new Vector2(310 + (x * 150), 145 + (y * 90)), Color.White);
                    }
                    else
                    {
                        ScreenTextManager.RenderText("??", new Vector2(310 + (x * 150), 145 + (y * 90)), Color.White);
                    }
                }
            }
            if (ControlCooldown == 0)
            {
                float StickPosition = GamePad.GetState(GameState.CurrentLocalPlayer).ThumbSticks.Left.Y;
                if ((StickPosition < -0.2f) || (GamePad.GetState(GameState.CurrentLocalPlayer).DPad.Down == ButtonState.Pressed))
                {
                    // Down adds a row only while the selection is below 26, so 25 can become 30
                    // but 26 to 30 stay put. Up subtracts a row only above 5, so the selection
                    // stays in 1..30.
                    if (CurrentLevelSelection < 26)
                    {
                        CurrentLevelSelection += 5;
                    }
                    ControlCooldown = 15;
                }
                // Each direction re-reads the pad and is tested on its own, so more than one can
                // fire in one call. For example, a down-right diagonal from 1 gives 6 and then 7.
                StickPosition = GamePad.GetState(GameState.CurrentLocalPlayer).ThumbSticks.Left.Y;
                if ((StickPosition > 0.2f) || (GamePad.GetState(GameState.CurrentLocalPlayer).DPad.Up == ButtonState.Pressed))
                {
                    if (CurrentLevelSelection > 5)
                    {
                        CurrentLevelSelection -= 5;
                    }
                    ControlCooldown = 15;
                }
                StickPosition = GamePad.GetState(GameState.CurrentLocalPlayer).ThumbSticks.Left.X;
                if ((StickPosition < -0.2f) || (GamePad.GetState(GameState.CurrentLocalPlayer).DPad.Left == ButtonState.Pressed))
                {
                    // Left and right step through the numbers linearly, so right from 5 goes to 6
                    // at the start of the next row.
                    if (CurrentLevelSelection > 1)
                    {
                        CurrentLevelSelection--;
                    }
                    ControlCooldown = 15;
                }
                StickPosition = GamePad.GetState(GameState.CurrentLocalPlayer).ThumbSticks.Left.X;
                if ((StickPosition > 0.2f) || (GamePad.GetState(GameState.CurrentLocalPlayer).DPad.Right == ButtonState.Pressed))
                {
                    if (CurrentLevelSelection < 30)
                    {
                        CurrentLevelSelection++;
                    }
                    ControlCooldown = 15;
                }
                GamePadState state = GamePad.GetState(GameState.CurrentLocalPlayer);
                if (state.Buttons.A == ButtonState.Pressed)
                {
                    // A starts only unlocked levels. On a locked tile the press just sets the
                    // cooldown and nothing else happens.
                    if (CurrentLevelSelection <= SaveData.LevelCleared)
                    {
                        GameState.WipeLevel();
                        GameState.Init(CurrentLevelSelection);
                        Game1.StartGameState();
                    }
                    ControlCooldown = 15;
                }
                if (GamePad.GetState(GameState.CurrentLocalPlayer).Buttons.B == ButtonState.Pressed)
                {
                    CurrentGameState = MState.Main;
                    // B resets the selection, so the screen reopens on tile 1.
                    CurrentLevelSelection = 1;
                    ControlCooldown = 15;
                }
            }
            else
            {
                // The counter counts down only on calls that skip input, so a press blocks the
                // next 15 calls.
                ControlCooldown--;
            }
        }

        /// <summary>
        /// Draws the menu with two sprite-6 markers at y = 365 + 82 * MenuChoice, so choice 2 puts
        /// them at 529. In trial mode it also shows the sprite-54 banner. On Xbox, input is ignored
        /// while the Guide is visible.
        /// </summary>
        public static void HandleMain(GameTime Time)
        {
            SpriteManager.RenderSprite(40, new Vector2(640f, 360f));
            SpriteManager.RenderSprite(6, new Vector2(450f, 365 + (MenuChoice * 82)));
            SpriteManager.RenderSprite(6, new Vector2(850f, 365 + (MenuChoice * 82)));
            if (GameState.ISXBOX && Guide.IsTrialMode)
            {
                SpriteManager.RenderSprite(54, new Vector2(640f, 250f));
            }
            // HaveDevice is tested first, so GetSavedData is called only until it first succeeds.
            if (!HaveDevice && GameState.ISXBOX && SaveGameManager.manager.GetSavedData())
            {
                HaveDevice = true;
            }
            if (ControlCooldown == 0)
            {
                if (!GameState.ISXBOX || !Guide.IsVisible)
                {
                    if ((GamePad.GetState(GameState.CurrentLocalPlayer).ThumbSticks.Left.Y < -0.2f) || (GamePad.GetState(GameState.CurrentLocalPlayer).DPad.Down == ButtonState.Pressed))
                    {
                        // Moving down past 3 wraps to 0, and moving up past 0 wraps to 3. The
                        // sound and fireworks use the new MenuChoice, so they mark the row just
                        // reached.
                        if (MenuChoice < 3)
                        {
                            MenuChoice++;
                            PlayMenuSound();
                        }
                        else
                        {
                            MenuChoice = 0;
                            PlayMenuSound();
                        }
                        ControlCooldown = 15;
                        ParticleManager.HappyFirework(new Vector2(450f, 365 + (MenuChoice * 82)));
                        ParticleManager.HappyFirework(new Vector2(850f, 365 + (MenuChoice * 82)));
                    }
                    if ((GamePad.GetState(GameState.CurrentLocalPlayer).ThumbSticks.Left.Y > 0.2f) || (GamePad.GetState(GameState.CurrentLocalPlayer).DPad.Up == ButtonState.Pressed))
                    {
                        if (MenuChoice > 0)
                        {
                            MenuChoice--;
                            PlayMenuSound();
                        }
                        else
                        {
                            MenuChoice = 3;
                            PlayMenuSound();
                        }
                        ControlCooldown = 15;
                        ParticleManager.HappyFirework(new Vector2(450f, 365 + (MenuChoice * 82)));
                        ParticleManager.HappyFirework(new Vector2(850f, 365 + (MenuChoice * 82)));
                    }

                    GamePadState state = GamePad.GetState(GameState.CurrentLocalPlayer);
                    if (state.Buttons.A == ButtonState.Pressed)
                    {
                        // The A press acts on the current row. Quit does not set the cooldown,
                        // since the game is told to close.
                        switch (MenuChoice)
                        {
                            case 0:
                                CurrentGameState = MState.Level;
                                ControlCooldown = 15;
                                break;

                            case 1:
                                CurrentGameState = MState.Gallery;
                                ControlCooldown = 15;
                                break;

                            case 2:
                                CurrentGameState = MState.Options;
                                ControlCooldown = 15;
                                break;

                            case 3:
                                Game1.Quit();
                                break;
                        }
                    }
                    // X is honoured only in Xbox trial mode. Its sound goes straight to
                    // SoundManager.Play, outside the SaveData.PlaySounds test that PlayMenuSound
                    // applies.
                    if ((GamePad.GetState(GameState.CurrentLocalPlayer).Buttons.X == ButtonState.Pressed) && (GameState.ISXBOX && Guide.IsTrialMode))
                    {
                        SoundManager.Play("buyme 2");
                        ControlCooldown = 15;
                        // Count is tested before indexing. The marketplace opens only for a player
                        // who is signed in to Live and is allowed to buy content; otherwise only
                        // the sound plays.
                        if (((Gamer.SignedInGamers.Count > 0) && (Gamer.SignedInGamers[GameState.CurrentLocalPlayer] != null)) && (Gamer.SignedInGamers[GameState.CurrentLocalPlayer].IsSignedInToLive && Gamer.SignedInGamers[GameState.CurrentLocalPlayer].Privileges.AllowPurchaseContent))
                        {
                            Guide.ShowMarketplace(GameState.CurrentLocalPlayer);
                        }
                    }
                }
            }
            else
            {
                ControlCooldown--;
            }
        }

        /// <summary>
        /// A toggles SaveData.PlaySounds, shown by sprite 51 or 52. Holding Y or X changes
        /// SaveData.Scale by 0.003 on each call with no cooldown. The limit is checked before each
        /// step, so Scale settles within one step of 0.3 and 1.0.
        /// </summary>
        public static void HandleOptions(GameTime Time)
        {
            SpriteManager.RenderSprite(50, new Vector2(640f, 360f));
            GamePadState state = GamePad.GetState(GameState.CurrentLocalPlayer);
            if ((state.Buttons.A == ButtonState.Pressed) && (ControlCooldown == 0))
            {
                SaveData.PlaySounds = !SaveData.PlaySounds;
                ControlCooldown = 15;
            }
            // The decrement runs on every call, unlike in HandleLevel and HandleMain, and B is
            // read without checking the cooldown.
            if (ControlCooldown > 0)
            {
                ControlCooldown--;
            }
            if (SaveData.PlaySounds)
            {
                SpriteManager.RenderSprite(51, new Vector2(830f, 384f));
            }
            else
            {
                SpriteManager.RenderSprite(52, new Vector2(830f, 380f));
            }
            GamePadState state2 = GamePad.GetState(GameState.CurrentLocalPlayer);
            if (state2.Buttons.B == ButtonState.Pressed)
            {
                CurrentGameState = MState.Main;
                ControlCooldown = 15;
            }
            if (GamePad.GetState(GameState.CurrentLocalPlayer).IsButtonDown(Buttons.Y) && (SaveData.Scale < 1.0))
            {
                SaveData.Scale += 0.003f;
            }
            if (GamePad.GetState(GameState.CurrentLocalPlayer).IsButtonDown(Buttons.X) && (SaveData.Scale > 0.3f))
            {
                SaveData.Scale -= 0.003f;
            }
        }

        /// <summary>
        /// Shows the title prompt and waits for a pad in CheckPlayer.
        /// </summary>
        public static void HandlePlayerSelection(GameTime Time)
        {
            if (!MusicPlaying)
            {
                SoundManager.Play("Music");
                MusicPlaying = true;
            }
            // The cooldown is reset to 20 on every call. When CheckPlayer moves on to Main, the A
            // press that picked the player therefore can't also pick a menu row.
            ControlCooldown = 20;
            SpriteManager.RenderSprite(41, new Vector2(640f, 360f));
            // Overrides the 0.6 that Update sets. Update resets the scale on its next call, so the
            // 1.0 lasts only for this screen's text.
            ScreenTextManager.TextRenderScale = 1f;
            ScreenTextManager.RenderText("Press A to Start", new Vector2(490f, 560f), Color.Blue);
            CheckPlayer();
        }

        public static void HandleSplashState(GameTime Time)
        {
            SpriteManager.RenderSprite(48, new Vector2(640f, 360f));
            // Seconds is the 0–59 seconds part of TotalGameTime, so the splash advances once that
            // part passes 10, 11 seconds after the game starts.
            if (Time.TotalGameTime.Seconds > 10)
            {
                CurrentGameState = MState.PlayerSelection;
            }
        }

        /// <summary>
        /// Plays the sound for the current gallery entry when sounds are enabled. It switches on
        /// GalleryPosition + 5, the same number as the sprite, so cases 5 to 35 cover positions 0
        /// to 30. Cases 7, 12 and 16 share "Dragon".
        /// </summary>
        public static void PlayGallerySound()
        {
            if (SaveData.PlaySounds)
            {
                switch (GalleryPosition + 5)
                {
                    case 5:
                        SoundManager.Play("Bee");
                        break;

                    case 6:
                        SoundManager.Play("Love");
                        break;

                    case 7:
                        SoundManager.Play("Dragon");
                        break;

                    case 8:
                        SoundManager.Play("cat");
                        break;

                    case 9:
                        SoundManager.Play("Unicorn");
                        break;

                    case 10:
                        SoundManager.Play("pony");
                        break;

                    case 11:
                        SoundManager.Play("solder");
                        break;

                    case 12:
                        SoundManager.Play("Dragon");
                        break;

                    case 13:
                        SoundManager.Play("pirateteddy");
                        break;

                    case 14:
                        SoundManager.Play("elephant");
                        break;

                    case 15:
                        SoundManager.Play("dog");
                        break;

                    case 16:
                        SoundManager.Play("Dragon");
                        break;

                    case 17:
                        SoundManager.Play("pengu");
                        break;

                    case 18:
                        SoundManager.Play("cow");
                        break;

                    case 19:
                        SoundManager.Play("rhino");
                        break;

                    case 20:
                        SoundManager.Play("ladybug");
                        break;

                    case 21:
                        SoundManager.Play("rabbit");
                        break;

                    case 22:
                        SoundManager.Play("Griaffe");
                        break;

                    case 23:
                        SoundManager.Play("flamingo");
                        break;

                    case 24:
                        SoundManager.Play("seal");
                        break;

                    case 25:
                        SoundManager.Play("platapus");
                        break;

                    case 26:
                        SoundManager.Play("fox");
                        break;

                    case 27:
                        SoundManager.Play("robot");
                        break;

                    case 28:
                        SoundManager.Play("hippo");
                        break;

                    case 29:
                        SoundManager.Play("pig");
                        break;

                    case 30:
                        SoundManager.Play("sheep");
                        break;

                    case 31:
                        SoundManager.Play("octopus");
                        break;

                    case 32:
                        SoundManager.Play("doll");
                        break;

                    case 33:
                        SoundManager.Play("chicken");
                        break;

                    case 34:
                        SoundManager.Play("lion");
                        break;

                    case 35:
                        SoundManager.Play("snail");
                        break;
                }
            }
        }

        /// <summary>
        /// Announces the row just reached, and is called after MenuChoice has changed. It plays
        /// nothing when SaveData.PlaySounds is off.
        /// </summary>
        public static void PlayMenuSound()
        {
            if (SaveData.PlaySounds)
            {
                switch (MenuChoice)
                {
                    case 0:
                        SoundManager.Play("Play");
                        break;

                    case 1:
                        SoundManager.Play("Gallery");
                        break;

                    case 2:
                        SoundManager.Play("options");
                        break;

                    case 3:
                        SoundManager.Play("quit");
                        break;
                }
            }
        }

        /// <summary>
        /// Has to run before CheckPlayer accepts a player, because that passes these stored values
        /// to SaveGameManager.StartStorage.
        /// </summary>
        public static void SetupSave(Game InputGame, GameComponentCollection Components)
        {
            MainGameStore = InputGame;
            MainComponents = Components;
        }

        /// <summary>
        /// Resets the text scale to 0.6 on every call before dispatching, so a scale set by one
        /// handler doesn't carry into the next call.
        /// </summary>
        public static void Update(GameTime Time)
        {
            ScreenTextManager.TextRenderScale = 0.6f;
            switch (CurrentGameState)
            {
                case MState.Splash:
                    HandleSplashState(Time);
                    break;

                case MState.PlayerSelection:
                    HandlePlayerSelection(Time);
                    break;

                case MState.Main:
                    HandleMain(Time);
                    break;

                case MState.Level:
                    HandleLevel(Time);
                    break;

                case MState.Gallery:
                    HandleGallery(Time);
                    break;

                case MState.Options:
                    HandleOptions(Time);
                    break;
            }
        }

        /// <summary>
        /// Menu screens that Update dispatches on. Only Splash advances to PlayerSelection without
        /// a button press.
        /// </summary>
        public enum MState
        {
            Splash,
            PlayerSelection,
            Main,
            Level,
            Gallery,
            Options
        }
    }
}

/*
 * Runs the game loop and owns the screen. The constructor asks for a 1280x720 back buffer that
 * keeps its contents. LoadContent registers every texture with SpriteManager under a fixed index,
 * sets up the line, sound, particle and text helpers, and creates an off-screen render target.
 * Each Update empties the per-frame sprite, text and line queues, then runs either GameState or
 * MenuState as chosen by the static CurrentGameState, then ParticleManager. Draw renders those
 * queues into the render target, then puts it on the back buffer scaled by SaveData.Scale and
 * centred over the first SpriteList texture. Other classes switch mode or request exit through the
 * static members, without a Game1 reference.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

#endregion

namespace EVRIRA
{

    public enum StorageDeviceSelectorEventResponse
    {
        None,
        Prompt,
        Force,
    }
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Picks which of GameState.Update or MenuState.Update runs in Update; the game starts in
        /// Menu.
        /// </summary>
        public enum State
        {
            Game,
            Menu
        }


        /// <summary>
        /// Read once per Update, so a change made during one frame's state update takes effect in
        /// the next frame's dispatch.
        /// </summary>
        public static State CurrentGameState=State.Menu;

        /// <summary>
        /// Set by Quit and tested at the top of Update; the rest of that Update still runs after
        /// Exit is called, since nothing returns early.
        /// </summary>
        public static bool QuitGame = false;

        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        /// <summary>
        /// Assigned in LoadContent, so it is null until content has loaded.
        /// </summary>
        public static ContentManager ContentMan;

        /// <summary>
        /// Width and Height are the logical screen size used to centre the scaled image in Draw.
        /// </summary>
        public static float Width = 1280;
        public static float Height = 720;
        /// <summary>
        /// Overwritten from SaveData.Scale on every Draw, so 0.8 only applies until the first frame
        /// is drawn.
        /// </summary>
        public static float Scale = 0.8f;

        /// <summary>
        /// Sized to the back buffer in LoadContent; the whole scene is drawn here first and then
        /// composited, scaled, onto the back buffer.
        /// </summary>
        RenderTarget2D renderTarget;
        Texture2D Screen;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            // Matches Width and Height, which Draw uses for centring.
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;

            // The GamerServicesComponent is added to Components before MenuState.SetupSave
            // receives that collection.
            if (GameState.ISXBOX)
            {
                Components.Add(new GamerServicesComponent(this));
                MenuState.SetupSave(this, Components);
            }

            graphics.PreparingDeviceSettings += new EventHandler<PreparingDeviceSettingsEventArgs>(OnPreparingDeviceSettings);

        }

        /// <summary>
        /// Makes the back buffer PreserveContents so the white clear done in Draw survives
        /// switching to the render target and back; with XNA's default discard usage those contents
        /// would be lost on the switch.
        /// </summary>
        private void OnPreparingDeviceSettings(object sender, PreparingDeviceSettingsEventArgs e)
        {
            e.GraphicsDeviceInformation.PresentationParameters.RenderTargetUsage = RenderTargetUsage.PreserveContents;
        }

        /// <summary>
        /// Only raises the flag; the actual Exit happens at the start of the next Update.
        /// </summary>
        public static void Quit()
        {
            QuitGame = true;
        }

        public static void StartGameState()
        {
            CurrentGameState = State.Game;
        }

        public static void StartMenuState()
        {
            CurrentGameState = State.Menu;
        }


        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // In XNA, base.Initialize calls LoadContent, so all content is loaded before the blend
            // state below is set.
            base.Initialize();

            // An additive blend with every factor One. SpriteBatch.Begin with no arguments sets
            // its own blend state, so this affects only drawing done outside a sprite batch.
            graphics.GraphicsDevice.BlendState = new BlendState { ColorSourceBlend = Blend.One, AlphaSourceBlend = Blend.One, ColorDestinationBlend = Blend.One, AlphaDestinationBlend = Blend.One };

        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // The indices passed to LoadSprite are the ids other code uses with SpriteManager, for
            // example ParticleManager draws sprite 0 and Draw reads SpriteList[0]. Renumbering an
            // entry changes which texture every caller of that id gets.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            SpriteManager.LoadSprite(0, Content, "Sprites/particle");
            SpriteManager.LoadSprite(1, Content, "Sprites/floor");
            SpriteManager.LoadSprite(2, Content, "Sprites/Traveller");
            SpriteManager.LoadSprite(3, Content, "Sprites/Arm");
            SpriteManager.LoadSprite(4, Content, "Sprites/BackGround");

            SpriteManager.LoadSprite(5, Content, "Sprites/Bee");
            SpriteManager.LoadSprite(6, Content, "Sprites/Heart");

            SpriteManager.LoadSprite(7, Content, "Sprites/Dragon");
            SpriteManager.LoadSprite(8, Content, "Sprites/cat");
            SpriteManager.LoadSprite(9, Content, "Sprites/unicorn");
            SpriteManager.LoadSprite(10, Content, "Sprites/pony");
            SpriteManager.LoadSprite(11, Content, "Sprites/solder");
            SpriteManager.LoadSprite(12, Content, "Sprites/dinosaur");
            SpriteManager.LoadSprite(13, Content, "Sprites/piratebear");
            SpriteManager.LoadSprite(14, Content, "Sprites/elephant");
            SpriteManager.LoadSprite(15, Content, "Sprites/dog");
            SpriteManager.LoadSprite(16, Content, "Sprites/funkydino");
            SpriteManager.LoadSprite(17, Content, "Sprites/pengu");
            SpriteManager.LoadSprite(18, Content, "Sprites/cow");
            SpriteManager.LoadSprite(19, Content, "Sprites/rhino");
            SpriteManager.LoadSprite(20, Content, "Sprites/ladybug");
            SpriteManager.LoadSprite(21, Content, "Sprites/rabbit");
            SpriteManager.LoadSprite(22, Content, "Sprites/girrafe");
            SpriteManager.LoadSprite(23, Content, "Sprites/falmingoooo");
            SpriteManager.LoadSprite(24, Content, "Sprites/sealseal");
            SpriteManager.LoadSprite(25, Content, "Sprites/platapus");
            SpriteManager.LoadSprite(26, Content, "Sprites/foxy");
            SpriteManager.LoadSprite(27, Content, "Sprites/robot");
            SpriteManager.LoadSprite(28, Content, "Sprites/fumblekins");
            SpriteManager.LoadSprite(29, Content, "Sprites/bluepig");
            SpriteManager.LoadSprite(30, Content, "Sprites/sheep");
            SpriteManager.LoadSprite(31, Content, "Sprites/octopus");
            SpriteManager.LoadSprite(32, Content, "Sprites/dolly");
            SpriteManager.LoadSprite(33, Content, "Sprites/chicken");
            SpriteManager.LoadSprite(34, Content, "Sprites/lion");
            SpriteManager.LoadSprite(35, Content, "Sprites/snail");
            SpriteManager.LoadSprite(36, Content, "Sprites/octopus");
            SpriteManager.LoadSprite(37, Content, "Sprites/octopus");
            SpriteManager.LoadSprite(38, Content, "Sprites/octopus");
            SpriteManager.LoadSprite(39, Content, "Sprites/octopus");

            SpriteManager.LoadSprite(40, Content, "Sprites/menu");
            SpriteManager.LoadSprite(41, Content, "Sprites/title");
            SpriteManager.LoadSprite(42, Content, "Sprites/LevelSelect");
            SpriteManager.LoadSprite(43, Content, "Sprites/button");
            SpriteManager.LoadSprite(44, Content, "Sprites/halo");
            SpriteManager.LoadSprite(45, Content, "Sprites/finishedfail");
            SpriteManager.LoadSprite(46, Content, "Sprites/Victory");
            SpriteManager.LoadSprite(47, Content, "Sprites/paused");
            SpriteManager.LoadSprite(48, Content, "Sprites/Splash");
            SpriteManager.LoadSprite(49, Content, "Sprites/Time");
            SpriteManager.LoadSprite(50, Content, "Sprites/Options");
            SpriteManager.LoadSprite(51, Content, "Sprites/On");
            SpriteManager.LoadSprite(52, Content, "Sprites/off");
            SpriteManager.LoadSprite(53, Content, "Sprites/tut");
            SpriteManager.LoadSprite(54, Content, "Sprites/trial");
            SpriteManager.LoadSprite(55, Content, "Sprites/Ad");
            SpriteManager.LoadSprite(56, Content, "Sprites/Gallery");
            SpriteManager.LoadSprite(57, Content, "Sprites/unknown");
            SpriteManager.LoadSprite(58, Content, "Sprites/overlay");


            SpriteManager.LoadSprite(59, Content, "Sprites/BackGround1");
            SpriteManager.LoadSprite(60, Content, "Sprites/BackGround2");
            SpriteManager.LoadSprite(61, Content, "Sprites/BackGround3");
            SpriteManager.LoadSprite(62, Content, "Sprites/BackGround4");
            SpriteManager.LoadSprite(63, Content, "Sprites/BackGround5");
            SpriteManager.LoadSprite(64, Content, "Sprites/BackGround6");
            SpriteManager.LoadSprite(65, Content, "Sprites/BackGround7");
            SpriteManager.LoadSprite(66, Content, "Sprites/BackGround8");
            SpriteManager.LoadSprite(67, Content, "Sprites/BackGround9");
            SpriteManager.LoadSprite(68, Content, "Sprites/credits");
             




            // Init allocates the line slots and must run before the first Update, because that
            // Update calls LineDrawer.Clear.
            LineDrawer.Init();
            // DrawLine stretches this texture, using its height as the unit length.
            LineDrawer.mSpriteTexture = Content.Load<Texture2D>("Sprites/rope");

            
            SoundManager.Load();

            ContentMan = Content;

            GameState.Init(1);

            // Must run before the first Update, which walks the particle slots.
            ParticleManager.Init();

            ScreenTextManager.LoadFont(Content, "Arial");

            // No mipmaps, no depth buffer and no multisampling. PreserveContents keeps the
            // target's contents across being set and unset.
            PresentationParameters pp = graphics.GraphicsDevice.PresentationParameters;
            renderTarget = new RenderTarget2D(graphics.GraphicsDevice, pp.BackBufferWidth, pp.BackBufferHeight, false,
            graphics.GraphicsDevice.DisplayMode.Format, DepthFormat.None, 0, RenderTargetUsage.PreserveContents);
            

        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>

        protected override void Update(GameTime gameTime)
        {

            // The queues are emptied before game logic refills them, so Draw shows exactly what
            // this frame's Update submitted.
            SpriteManager.ClearRenderSpriteList();
            ScreenTextManager.ClearText();
            LineDrawer.Clear();

            if (QuitGame)
            {
                this.Exit();
            }

            // Exactly one of the two states updates per frame.
            switch (CurrentGameState)
            {
                case State.Game:
                    GameState.Update(gameTime);
                    break;
                case State.Menu:
                    MenuState.Update(gameTime);
                    break;
            }

            // Runs after the state update, so particles spawned during it move and queue their
            // sprite in the same frame.
            ParticleManager.Update();
            
            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // Clears the back buffer to white before rendering switches to the off-screen target.
            GraphicsDevice.Clear(Color.White);

            // Draw the scene to the rendertarget.
            graphics.GraphicsDevice.SetRenderTarget(renderTarget);

            // Transparent, so any area of the target the scene leaves uncovered shows whatever is
            // beneath it when composited.
            GraphicsDevice.Clear(Color.Transparent);
            // Order sets layering: sprites first, then lines, then text on top.
            SpriteManager.Draw(spriteBatch);
            LineDrawer.Draw(spriteBatch);
            ScreenTextManager.Draw(spriteBatch);
            // Reset the render target and resolve it to a texture.
            graphics.GraphicsDevice.SetRenderTarget(null);
            Scale = (float)SaveData.Scale;
            Screen = renderTarget;
            // Centres the scaled image. With Scale 0.8, x = (1280 - 1024) / 2 = 128 and y = (720 -
            // 576) / 2 = 72; with Scale 1 both are 0.
            float x = (Width - Width * Scale) / 2;
            float y = (Height - Height * Scale) / 2;
            spriteBatch.Begin();
            // The first SpriteList texture is drawn unscaled at the origin as a backdrop, filling
            // the border left when Scale is below 1.
            spriteBatch.Draw(SpriteManager.SpriteList[0].mSpriteTexture, new Vector2(0,0), null, Color.White, 0.0f, new Vector2(0, 0), 1.0f, SpriteEffects.None, 0.0f);
            // Origin is zero, so the target's top-left corner lands at (x, y) and it shrinks
            // toward that corner's offset.
            spriteBatch.Draw(Screen, new Vector2(x,y), null, Color.White, 0.0f, new Vector2(0,0), Scale, SpriteEffects.None, 0.0f);
            spriteBatch.End();
            base.Draw(gameTime);
        }
    }
}

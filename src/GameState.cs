/*
 * Runs one level of a claw-catching game on a Farseer physics simulator. Init builds the floor, a
 * drop wall, a grabber moved by the left stick, a hand hanging from it on a pin joint, and two
 * arms whose angle joints follow the right trigger. Each object made by CreateObject carries its
 * sprite index in its mass, and Catch, DrawObject and Save recover the index from that mass.
 * Update runs every frame: it handles pause and the three-minute countdown, steps the simulation,
 * draws the scene and counts objects dropped left of x 230 below y 600 as caught. Once time runs
 * out or the level is won, ShowEndScreen sends later frames to EndScreen, which waits for a button
 * to retry, advance or leave, calling WipeLevel before each exit. With Editor set, the controls
 * instead move a cursor that places objects and writes them out with Save.
 */
#region Using Statements
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using FarseerGames.FarseerPhysics.Dynamics.Joints;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;
#endregion

namespace EVRIRA
{
    public static class GameState
    {
        #region Physics


        /// <summary>
        /// Shared by every level: Init adds to it and WipeLevel clears it. Gravity points along +Y,
        /// which is downward on screen.
        /// </summary>
        static PhysicsSimulator Sim = new PhysicsSimulator(new Vector2(0, .0005f));
        /// <summary>
        /// Holds only the bodies made by CreateObject, the ones drawn by mass, checked for
        /// catching, nudged by Unstucker and saved; the rig bodies such as Floor and Hand are never
        /// put here.
        /// </summary>
        static List<Body> BodyList = new List<Body>();
        /// <summary>
        /// When true, the guide and disconnect pause, the trial limits and the marketplace screen
        /// are active, and UpdateControls refuses the X-button switch into the editor.
        /// </summary>
        public static bool ISXBOX = true;///////////////IS AN XBOX
        public static PlayerIndex CurrentLocalPlayer = PlayerIndex.One;
        #region bodies

        static Body Floor;//allows things to stop
        static Body Grabber;//visuall
        static Body Hand;// physicall
        static PinJoint Joint; //to join grabber and hand

        static Body ULeft;//block left of hand
        static Body URight;//block right of hand
        /// <summary>
        /// The catch area lies left of this wall's x of 230, which Update uses as its catch test.
        /// </summary>
        static Body Wall;// allows only 1 entry 
        static AngleJoint LeftArm;//joins the left arm to th ehand
        static AngleJoint RightArm;//joins the right arm
        /// <summary>
        /// Countdown length for each level; Update adds it to StartTime to get EndTime.
        /// </summary>
        public static TimeSpan TimerLength = new TimeSpan(0, 3, 0);

        static Geom LeftArmCollision;//allows adjustable grip
        static Geom RightArmCollision;
        #endregion


        #endregion

        #region Drawing
        #endregion

        #region Controls

        #endregion
        #region Update and Draw

        /// <summary>
        /// Replaced by a new Level on each Init; its Won flag drives the win branch of Update and
        /// the advance-or-retry choice in EndScreen.
        /// </summary>
        public static Level currentLevel;
        public static int LevelNumber;
        /// <summary>
        /// Set by Init so that the next Update takes StartTime from the game clock and then clears
        /// it, so the countdown starts on the first updated frame rather than at load.
        /// </summary>
        public static bool GetTime = true;
        /// <summary>
        /// Each paused frame adds its elapsed time here, so pausing does not use up the countdown.
        /// </summary>
        public static TimeSpan StartTime = new TimeSpan();
        public static TimeSpan EndTime = new TimeSpan();
        public static bool Paused = false;
        private static int BackgroundSprite = 4;
        /// <summary>
        /// Frames left before Start can toggle pause again; set to 15 on each toggle and counted
        /// down once per Update, so a held Start does not flip pause every frame.
        /// </summary>
        public static int ControllerCooldown =0;
        /// <summary>
        /// While true, Update hands the whole frame to EndScreen and skips simulation, controls and
        /// drawing of the level.
        /// </summary>
        public static bool  ShowEndScreen= false;
        private static Color LevelColor;
        
        /// <summary>
        /// Lets the trial purchase sound play once; EndScreen clears it the first time it plays.
        /// </summary>
        public static bool BuyMeSound = true;
        /// <summary>
        /// Time of the last win firework, used by EndScreen to space them 150 ms apart.
        /// </summary>
        public static TimeSpan LastParticle = new TimeSpan(0, 0, 0);
        public static bool Editor = false;

        /// <summary>
        /// Frames before the editor's shoulder and A actions may repeat; set to 20 after each.
        /// </summary>
        public static int EditorCooldown = 0;
        /// <summary>
        /// Editor object choice from 0 to 30, wrapped by the shoulder buttons; the sprite used is
        /// Placer + 5.
        /// </summary>
        public static int Placer = 0;
        public static Vector2 EditorCursor = new Vector2();
        /// <summary>
        /// Builds a body whose outline is traced from the opaque pixels of sprite Tex (alpha
        /// tolerance 220), keeping only the first polygon found. Its mass, 10 + (Tex - 4) / 10, is
        /// how the sprite index travels with the body: for Tex 9 the mass is 10.5, and DrawObject
        /// and Catch turn it back into 10.5 * 10 - 100 + 4 = 9. Rot is in hundredths of a radian,
        /// the unit Save writes.
        /// </summary>
        public static void CreateObject(int Tex, int i, int j, float Rot)
        {
            // Reads every pixel as a packed 32-bit value so the polygon tracer can test each
            // pixel's alpha.
            uint[] data1 = new uint[SpriteManager.SpriteList[Tex].mSpriteTexture.Width * SpriteManager.SpriteList[Tex].mSpriteTexture.Height];
            SpriteManager.SpriteList[Tex].mSpriteTexture.GetData<uint>(data1);

            PolygonCreationAssistance pca;
            pca = new PolygonCreationAssistance(data1, SpriteManager.SpriteList[Tex].mSpriteTexture.Width, SpriteManager.SpriteList[Tex].mSpriteTexture.Height);
            pca.AlphaTolerance = 220;
            List<Vertices> newVertices = Vertices.CreatePolygon(ref pca);

            float Mass = 10 + ((Tex - 4) / 10f);
            Body body = BodyFactory.Instance.CreatePolygonBody(newVertices[0],
        Mass);
            // CreatePolygonBody is not given the simulator, so the body is added here before its
            // geom is attached.
            Sim.Add(body);
            Geom UShape = GeomFactory.Instance.CreatePolygonGeom(
             Sim, body, newVertices[0], 3);
            body.Position = new Vector2(i, j);
            body.LinearDragCoefficient = 0.025f;
            body.RotationalDragCoefficient = 0.5f;
            body.Rotation = Rot / 100;


            // Only bodies listed here are drawn, can be caught, are pushed by Unstucker and get
            // saved.
            BodyList.Add(body);

        }

        /// <summary>
        /// Picks one of ten background sprite indices with equal chance; a new Random is made on
        /// each call, seeded from the clock.
        /// </summary>
        public static void SetLevelBackground()
        {
            Random r = new Random();
            switch (r.Next(10))
            {
                case 0:
                    BackgroundSprite = 4;
                    break;
                case 1:
                    BackgroundSprite = 59;
                    break;
                case 2:
                    BackgroundSprite = 60;
                    break;
                case 3:
                    BackgroundSprite = 61;
                    break;
                case 4:
                    BackgroundSprite = 62;
                    break;
                case 5:
                    BackgroundSprite = 63;
                    break;
                case 6:
                    BackgroundSprite = 64;
                    break;
                case 7:
                    BackgroundSprite = 65;
                    break;
                case 8:
                    BackgroundSprite = 66;
                    break;
                case 9:
                    BackgroundSprite = 67;
                    break;
            }
        }
        /// <summary>
        /// Sets up a level: loads its data into a new Level, picks colour and background, and
        /// builds the fixed rig. It adds to Sim without clearing it, so WipeLevel must run before
        /// Init is called again, as EndScreen and UpdateControls do.
        /// </summary>
        public static void Init(int Level)
        {
            LevelNumber = Level;
            GetTime = true;
            currentLevel = new Level();
            Paused = false;
            Sim.AllowedPenetration = 2f;
            LevelColor = SpriteManager.GetLightColor(Level);
            currentLevel.LoadLevel(Level);
            SetLevelBackground();
            // At 1580 wide and centred on x 640, the floor runs from x -150 to 1430, past both
            // screen edges, and its top sits at y 679.5.
            Floor = BodyFactory.Instance.CreateRectangleBody(Sim, 1580, 41, 10000);
            Floor.Position = new Vector2(640, 700);
            Floor.IsStatic = true;
            GeomFactory.Instance.CreateRectangleGeom(
              Sim, Floor, 1580, 41);

            Sim.Add(Floor);

            // At 5 by 200 centred on (230, 590), the wall stands from y 490 to 690, reaching into
            // the floor, so objects have to clear its top to fall into the catch area.
            Wall = BodyFactory.Instance.CreateRectangleBody(Sim, 5, 200, 10);
            Wall.Position = new Vector2(230, 590);
            Wall.IsStatic = true;
            GeomFactory.Instance.CreateRectangleGeom(
              Sim, Wall, 5, 200);

            Sim.Add(Floor);


            // Static and ignoring gravity, so the simulator never moves it; UpdateControls sets
            // its position directly.
            Grabber = BodyFactory.Instance.CreateRectangleBody(Sim, 64, 64, 100);
            Grabber.Position = new Vector2(640, 100);
            Grabber.IgnoreGravity = true;
            Grabber.IsStatic = true;
            GeomFactory.Instance.CreateRectangleGeom(
              Sim, Grabber, 64, 64);

            // Free body hanging from the grabber; its high rotational and linear drag damp the
            // swing.
            Hand = BodyFactory.Instance.CreateRectangleBody(Sim, 64, 64, 20);
            Hand.Position = new Vector2(640, 200);
            Hand.RotationalDragCoefficient = 2;
            Hand.LinearDragCoefficient = 0.075f;
            GeomFactory.Instance.CreateRectangleGeom(
              Sim, Hand, 64, 64);
            // Pulls the hand softly toward TargetDistance from the grabber, which the left trigger
            // lengthens. The start value of 50 is below the 100 where retraction stops, so the
            // hand hangs short until it is first lowered.
            Joint = new PinJoint(Grabber, new Vector2(0, 0), Hand, new Vector2(0, 0));
            Joint.Softness = .3f;
            Joint.BiasFactor = .05f;
            Joint.Enabled = true;
            Joint.TargetDistance = 50f;

            Sim.Add(Joint);
            // Keeps the angle between hand and grabber at zero so the hand stays upright; the
            // LeftArm field is then reused for the arm joint below, so after that only Sim refers
            // to this joint.
            LeftArm = new AngleJoint(Hand, Grabber, 0.0f);

            Sim.Add(LeftArm);
            // Left arm, starting 40 left of the hand and ignoring gravity so only its joints and
            // contacts move it.
            ULeft = BodyFactory.Instance.CreateRectangleBody(Sim, 60, 16, 20);
            ULeft.Position = new Vector2(600, 200);



            ULeft.IgnoreGravity = true;
            LeftArmCollision = GeomFactory.Instance.CreateRectangleGeom(
                Sim, ULeft, 60, 16, 1);
            // Pins the arm to the hand at world point (640, 240), just under the hand's bottom
            // edge at y 232, so the arm swings about that point.
            JointFactory.Instance.CreateRevoluteJoint(Sim, ULeft, Hand, new Vector2(640, 240));
            // Drives the arm-to-hand angle toward TargetAngle with no softness and an impulse
            // capped at 200.4; UpdateControls rewrites TargetAngle every frame.
            LeftArm = JointFactory.Instance.CreateAngleJoint(Sim, ULeft, Hand);
            LeftArm.TargetAngle = 1.0f;
            LeftArm.Softness = 0.0f;
            LeftArm.MaxImpulse = 200.4f;



            // Right arm, mirrored 40 to the right with the opposite target angle.
            URight = BodyFactory.Instance.CreateRectangleBody(Sim, 60, 16, 20);
            URight.Position = new Vector2(680, 200);



            URight.IgnoreGravity = true;
            RightArmCollision = GeomFactory.Instance.CreateRectangleGeom(
                Sim, URight, 60, 16, 1);
            JointFactory.Instance.CreateRevoluteJoint(Sim, URight, Hand, new Vector2(640, 240));
            RightArm = JointFactory.Instance.CreateAngleJoint(Sim, URight, Hand);
            RightArm.TargetAngle = -1.0f;
            RightArm.Softness = 0.0f;
            RightArm.MaxImpulse = 200.4f;
        }
        /// <summary>
        /// Turns a caught body's mass back into its sprite index, as DrawObject does, reports it to
        /// the level and plays that object's sound if sounds are on. In the editor nothing is
        /// reported or played, and indices outside 5 to 35 play no sound. Example: a mass of 10.5
        /// gives 105 - 100 + 4 = 9, the Unicorn sound.
        /// </summary>
        public static void Catch(float Mass)
        {
            Mass = Mass*10;
            int i = (int)Mass;
            i = i - 100  +4;
            if (!Editor)
            {
                currentLevel.Caught(i);
                if (SaveData.PlaySounds)
                {
                    switch (i)
                    {
                        case 5: SoundManager.Play("Bee"); break;
                        case 6: SoundManager.Play("Love"); break;
                        case 7: SoundManager.Play("Dragon"); break;
                        case 8: SoundManager.Play("cat"); break;
                        case 9: SoundManager.Play("Unicorn"); break;
                        case 10: SoundManager.Play("pony"); break;
                        case 11: SoundManager.Play("solder"); break;
                        case 12: SoundManager.Play("Dragon"); break;
                        case 13: SoundManager.Play("pirateteddy"); break;
                        case 14: SoundManager.Play("elephant"); break;
                        case 15: SoundManager.Play("dog"); break;
                        case 16: SoundManager.Play("cutedinoroar"); break;
                        case 17: SoundManager.Play("pengu"); break;
                        case 18: SoundManager.Play("cow"); break;
                        case 19: SoundManager.Play("rhino"); break;
                        case 20: SoundManager.Play("ladybug"); break;
                        case 21: SoundManager.Play("rabbit"); break;
                        case 22: SoundManager.Play("Griaffe"); break;
                        case 23: SoundManager.Play("flamingo"); break;
                        case 24: SoundManager.Play("seal"); break;
                        case 25: SoundManager.Play("platapus"); break;
                        case 26: SoundManager.Play("fox"); break;
                        case 27: SoundManager.Play("robot"); break;
                        case 28: SoundManager.Play("hippo"); break;
                        case 29: SoundManager.Play("pig"); break;
                        case 30: SoundManager.Play("sheep"); break;
                        case 31: SoundManager.Play("octopus"); break;
                        case 32: SoundManager.Play("doll"); break;
                        case 33: SoundManager.Play("chicken"); break;
                        case 34: SoundManager.Play("lion"); break;
                        case 35: SoundManager.Play("snail"); break;


                    }
                }
            }
        }
        /// <summary>
        /// Draws a body with the sprite whose index comes from its mass by the same formula as
        /// Catch.
        /// </summary>
        public static void DrawObject(float Mass, Vector2 Position,float Rotation)
        {

            Mass = Mass*10;
            int i = (int)Mass;
            i = i - 100 + 4;

            SpriteManager.RenderSprite(i,Position,Rotation);
        }
        /// <summary>
        /// Empties the simulator, drops every catchable body and clears particles; Init rebuilds
        /// the rig afterwards.
        /// </summary>
        public static void WipeLevel()
        {
            Sim.Clear();
            BodyList.RemoveRange(0, BodyList.Count);
            ParticleManager.Clear();
        }
        /// <summary>
        /// Nudges enabled catchable bodies, other than any of mass exactly 20, out of spots where
        /// they jam. A body within 50 of an arm's centre is pushed away in proportion to its
        /// offset, so one 30 away gets a force of 0.06. A body between 5 left and 50 right of the
        /// wall's x is pushed right with 0.01.
        /// </summary>
        public static void Unstucker()
        {
            foreach (Body b in BodyList)
            {
                if (b.Enabled == true && b.Mass != 20f)
                {
                    if ((b.Position - ULeft.Position).Length() < 50)
                    {
                        b.ApplyForce((b.Position - ULeft.Position) * .002f);
                    }
                    if ((b.Position - URight.Position).Length() < 50)
                    {
                        b.ApplyForce((b.Position - URight.Position) * .002f);
                    }
                    if ((b.Position.X - Wall.Position.X <50)&& (b.Position.X - Wall.Position.X > -5))
                    {
                        b.ApplyForce(new Vector2(.01f,0 ));
                    }
                }

            }
        }
        /// <summary>
        /// Runs one frame and issues its draw calls, so it must be called once per frame with the
        /// game clock. Simulation and controls run before the bodies are drawn, and the catch test
        /// happens during the drawing loop.
        /// </summary>
        public static void Update(GameTime Time)
        {
            #region OutsideShit
            if (ISXBOX == true)
            {
               
                // Opening the guide or losing the controller pauses the game; nothing here
                // unpauses it, so the player resumes with Start.
                if (Guide.IsVisible)
                {
                    Paused = true;
                }
                if (!GamePad.GetCapabilities(CurrentLocalPlayer).IsConnected)
                {
                    Paused = true;
                }
            }
            #endregion

            // While the end screen shows, the countdown and the level are not updated.
            if (ShowEndScreen)
            {
                EndScreen(Time);
                return;
            }
            if (GetTime)
            {
                GetTime = false;
                StartTime = Time.TotalGameTime;
            }
            // Remaining time is EndTime minus now: a start at 10 s gives an EndTime of 190 s, so
            // at 70 s there are 2:00 left.
            EndTime = StartTime + TimerLength;
            TimeSpan CurrentTime = EndTime - Time.TotalGameTime;
            // Under one second left counts as a loss; the rest of this frame still runs, and the
            // next frame goes to EndScreen.
            if (CurrentTime.TotalSeconds < 1)
            {
                if (SaveData.PlaySounds)
                {
                    SoundManager.Play("Lose");
                }
                ShowEndScreen = true;
                ParticleManager.Clear();
            }

            GamePadState state = GamePad.GetState(CurrentLocalPlayer);


            //Pausing Game
            if (state.Buttons.Start == ButtonState.Pressed && ControllerCooldown == 0)
            {
                Paused = !Paused;
                ControllerCooldown = 15;
                
            }
            if (ControllerCooldown > 0)
            {
                ControllerCooldown--;
            }
            if (Paused)
            {
                StartTime += Time.ElapsedGameTime;
                SpriteManager.RenderSprite(47, new Vector2(640, 360));
                GamePadState state2 = GamePad.GetState(CurrentLocalPlayer);
                // Back only counts once ControllerCooldown has reached zero, at least 15 frames
                // after pausing.
                if (state2.Buttons.Back == ButtonState.Pressed && ControllerCooldown == 0)
                {
                    WipeLevel();
                    ShowEndScreen = false;
                    ParticleManager.Clear();
                    Game1.StartMenuState();
                    Paused = false;
                    return;
                }
            }
            else
            {

                ScreenTextManager.TextRenderScale = 1.5f;
                // Seconds under 10 get a leading zero, so 2 minutes 5 seconds shows as "2 : 05";
                // the colour depends on the whole seconds left.
                if (CurrentTime.Seconds > 9)
                {
                    ScreenTextManager.RenderText(CurrentTime.Minutes + " : " + CurrentTime.Seconds,
                    new Vector2(1060, 18), SpriteManager.GetColor((int)CurrentTime.TotalSeconds));
                }
                else
                {
                    ScreenTextManager.RenderText(CurrentTime.Minutes + " : 0" + CurrentTime.Seconds,
                    new Vector2(1060, 18), SpriteManager.GetColor((int)CurrentTime.TotalSeconds));

                }


                if (!Editor)
                {
                    // Steps the simulator by the Milliseconds part of the frame time, about 16 at
                    // 60 frames per second. In the editor it only steps while the left trigger is
                    // held.
                    Sim.Update(Time.ElapsedGameTime.Milliseconds);
                    Sim.FrictionType = FrictionType.Minimum;
                }
                UpdateControls();


                SpriteManager.RenderSprite(BackgroundSprite, new Vector2(640, 360));
                SpriteManager.RenderSprite(58, new Vector2(640, 360));
                if(LevelNumber == 1)
                {
                    SpriteManager.RenderSprite(53, new Vector2(640, 360));
                }
                SpriteManager.RenderSprite(49, new Vector2(900, 50));

                // Line from 20 below the grabber's centre to 25 above the hand's centre.
                LineDrawer.RenderLine(
                    Grabber.Position + new Vector2(-2, 20),
                    Hand.Position + new Vector2(-2, -25), Color.White);

                foreach (Body b in BodyList)
                {
                    if (b.Enabled == true)
                    {
                        DrawObject(b.Mass, b.Position ,b.Rotation);
                        // A body counts as caught once it is left of x 230 and below y 600;
                        // disabling it stops it being drawn, caught again or pushed by Unstucker.
                        if (b.Position.X<230 && b.Position.Y>600)
                        {
                            b.Enabled = false;
                            Catch(b.Mass);
                            ParticleManager.HappySprites(b.Position + new Vector2(0,50));
                        }
                        // Bodies within 20 of the right screen edge at x 1280 get a small push
                        // back left.
                        if (b.Position.X > 1280-20)
                        {
                            b.ApplyForce(new Vector2(-.07f, 0));
                        }
                    }
                }


                // Unstucker runs only while the right trigger is below 0.3.
                if (Microsoft.Xna.Framework.Input.GamePad.GetState(CurrentLocalPlayer).Triggers.Right < .3f)
                {
                    Unstucker();
                }
                SpriteManager.RenderSprite(1, Floor.Position, Floor.Rotation);
                if (!Editor)
                {
                    SpriteManager.RenderSprite(2, Grabber.Position, Grabber.Rotation);
                    SpriteManager.RenderSprite(2, Hand.Position, Hand.Rotation);
                    // Keeps the hand on screen: it is pushed back if it leaves either side or
                    // rises above y 100, the grabber's height.
                    if (Hand.Position.X < 0f)
                    {
                        Hand.ApplyForce(new Vector2(.4f,0f));
                        
                    }
                    if (Hand.Position.X >1280)
                    {
                        Hand.ApplyForce(new Vector2(-.4f, 0f));

                    }
                    if (Hand.Position.Y < 100f)
                    {
                        Hand.ApplyForce(new Vector2(0f, .5f));
                        
                    }
                    SpriteManager.RenderSprite(3, ULeft.Position, ULeft.Rotation);
                    SpriteManager.RenderSprite(3, URight.Position, URight.Rotation);
                }
                else
                {
                    SpriteManager.RenderSprite(2, EditorCursor, 0);
                    // Preview of the object A would place, using the same Placer + 5 index as
                    // CreateObject.
                    SpriteManager.RenderSprite(Placer + 5, new Vector2(1000, 100), 0);
                    if (GamePad.GetState(PlayerIndex.One).Triggers.Left > 0.2f)
                    {
                        Sim.Update(Time.ElapsedGameTime.Milliseconds);
                    }
                }
                currentLevel.RenderGoalList();
                // A win is handled once, because ShowEndScreen keeps Update from reaching this
                // point again until the level restarts.
                if (currentLevel.Won)
                {
                    if (SaveData.PlaySounds)
                    {
                        SoundManager.Play("Win");
                    }
                    // Progress only rises: winning an earlier level again leaves LevelCleared
                    // unchanged.
                    if (LevelNumber + 1 > SaveData.LevelCleared)
                    {
                        SaveData.LevelCleared = LevelNumber + 1;
                        #region OutsideShit
                        if (ISXBOX)
                        {
                           
                            // Progress is saved only outside trial mode, and in trial it is capped
                            // at 5 after being raised.
                            if (!Guide.IsTrialMode)
                            {
                                SaveGameManager.manager.SaveGameData();
                            }
                            if (Guide.IsTrialMode && SaveData.LevelCleared > 5)
                            {
                                SaveData.LevelCleared = 5;
                            }
                            
                        }
                        #endregion
                    }
                    ShowEndScreen = true;
                    ParticleManager.Clear();
                }
            }
        }

        /// <summary>
        /// Draws the screen shown after a level and reacts to buttons held this frame. The first
        /// win of level 30 and a trial win of level 5 have their own screens and return before the
        /// shared buttons. Otherwise it shows the win screen with fireworks or the loss screen,
        /// then A replays or advances and B returns to the menu.
        /// </summary>
        public static void EndScreen(GameTime time)
        {
            // SaveData.Finished makes this final screen appear only on the first win of level 30;
            // Start returns to the menu and sets it.
            if (LevelNumber == 30 && SaveData.Finished == false && currentLevel.Won == true)
            {
                SpriteManager.RenderSprite(68, new Vector2(640, 360));

                GamePadState ButtonState = GamePad.GetState(CurrentLocalPlayer);
            

                if (ButtonState.IsButtonDown(Buttons.Start))
                {

                    WipeLevel();
                    ShowEndScreen = false;
                    ParticleManager.Clear();
                    Game1.StartMenuState();
                    SaveData.Finished = true;
                }
                return;
            }
            else if (ISXBOX && Guide.IsTrialMode && LevelNumber == 5 && currentLevel.Won == true && !Guide.IsVisible)
            {
                SpriteManager.RenderSprite(55, new Vector2(640, 360));
                if (BuyMeSound)
                {
                    BuyMeSound = false;
                    SoundManager.Play("buyme 2");
                }
                GamePadState ButtonState = GamePad.GetState(CurrentLocalPlayer);
                if (ButtonState.IsButtonDown(Buttons.X))
                {
                    // X opens the marketplace only for a profile signed in to Live that is allowed
                    // to buy content.
                    if ((Gamer.SignedInGamers.Count > 0)
                        && (Gamer.SignedInGamers[CurrentLocalPlayer] != null)
                        && Gamer.SignedInGamers[CurrentLocalPlayer].IsSignedInToLive
                        && Gamer.SignedInGamers[CurrentLocalPlayer].Privileges.AllowPurchaseContent)
                    {
                        Guide.ShowMarketplace(CurrentLocalPlayer);
                    }
                }
                GamePadState ButtonState2 = GamePad.GetState(CurrentLocalPlayer);
                if (ButtonState2.IsButtonDown(Buttons.B))
                {

                    WipeLevel();
                    ShowEndScreen = false;
                    ParticleManager.Clear();
                    Game1.StartMenuState();
                }
                return;
            }
            else if (currentLevel.Won)
            {
                SpriteManager.RenderSprite(46, new Vector2(640, 360));
                // At most one firework every 150 ms, placed from x 100 to 1179 and y 50 to 699,
                // with the generator seeded from the total milliseconds.
                if (LastParticle + TimeSpan.FromMilliseconds(150) < time.TotalGameTime)
                {
                    Random r = new Random((int)time.TotalGameTime.TotalMilliseconds);
                    ParticleManager.HappyFirework(new Vector2(100 + r.Next(1280 - 200), 50 + r.Next(720 - 20 - 50)));
                    LastParticle = time.TotalGameTime;
                }
            }
            else
            {
                SpriteManager.RenderSprite(45, new Vector2(640, 360));
            }
            #region OutsideShit
                  
            // While the guide is open, A and B are ignored.
            if (ISXBOX)
            {
                
                if (Guide.IsVisible)
                {
                    return;
                }
            }
            #endregion
            GamePadState ButtonState3 = GamePad.GetState(CurrentLocalPlayer);
            if (ButtonState3.IsButtonDown(Buttons.A))
            {

                WipeLevel();
                // A win loads the next level and a loss reloads the same one; ++LevelNumber
                // advances the field before Init also stores it.
                if (currentLevel.Won)
                {
                    Init(++LevelNumber);
                }
                else
                {
                    Init(LevelNumber);
                }
                ShowEndScreen = false;
                ParticleManager.Clear();
            }
            // B is still checked after A has restarted the level this frame, so holding both ends
            // at the menu.
            GamePadState CurrentState = GamePad.GetState(CurrentLocalPlayer);
            if (CurrentState.IsButtonDown(Buttons.B))
            {

                WipeLevel();
                ShowEndScreen = false;
                ParticleManager.Clear();
                Game1.StartMenuState();
            }

        }
        /// <summary>
        /// Reads the gamepad and either moves the rig in play mode or the cursor in the editor;
        /// Update calls it only while not paused.
        /// </summary>
        public static void UpdateControls()
        {
            if (!Editor)
            {
                GamePadState state = GamePad.GetState(CurrentLocalPlayer);


                // Stick tilt beyond a 0.2 dead zone moves the grabber 3 pixels per unit per frame;
                // the limits are checked before moving, so it can pass 1200 or 80 by up to 3.
                if (GamePad.GetState(CurrentLocalPlayer).ThumbSticks.Left.X > 0.2f && Grabber.Position.X < 1200)
                {
                    Grabber.Position += new Vector2(GamePad.GetState(CurrentLocalPlayer).ThumbSticks.Left.X * 3, 0);
                }
                if (GamePad.GetState(CurrentLocalPlayer).ThumbSticks.Left.X < -0.2f && Grabber.Position.X > 80)
                {
                    Grabber.Position += new Vector2(GamePad.GetState(CurrentLocalPlayer).ThumbSticks.Left.X * 3, 0);
                }
                // The left trigger lowers the hand by 10 times its pull per frame while the
                // distance is under 500. Released, the hand rises 3 per frame until the distance
                // is 100 or less.
                if (GamePad.GetState(CurrentLocalPlayer).Triggers.Left > 0.2f && Joint.TargetDistance < 500)
                {
                    Joint.TargetDistance += 10 * GamePad.GetState(CurrentLocalPlayer).Triggers.Left;
                }
                else if (Joint.TargetDistance > 100)
                {
                    Joint.TargetDistance -= 3;
                }
                // The right trigger sets the arm angles from 0.95 rad when released to 1.9 rad
                // when fully pulled, mirrored for the right arm.
                LeftArm.TargetAngle = 0.95f * (GamePad.GetState(CurrentLocalPlayer).Triggers.Right + 1);
                RightArm.TargetAngle = -0.95f * (GamePad.GetState(CurrentLocalPlayer).Triggers.Right + 1);

                // Outside Xbox builds, X clears the level and opens the editor on level 0.
                if (state.IsButtonDown(Buttons.X) && !ISXBOX)
                {
                    WipeLevel();
                    Init(0);
                    Editor = true;
                    return;
                }
            }
            else
            {
                GamePadState state = GamePad.GetState(CurrentLocalPlayer);
                if (state.IsButtonDown(Buttons.Y))
                {
                    // No cooldown applies to Y, so a held Y saves again on every frame.
                    Save();
                    ParticleManager.HappySprites(EditorCursor);
                }
                if (GamePad.GetState(CurrentLocalPlayer).IsButtonDown(Buttons.RightShoulder) && EditorCooldown == 0)
                {
                    Placer++;
                    if (Placer > 30)
                        Placer = 0;
                    EditorCooldown = 20;
                }
                if (GamePad.GetState(CurrentLocalPlayer).IsButtonDown(Buttons.LeftShoulder) && EditorCooldown == 0)
                {
                    Placer--;
                    if (Placer < 0)
                        Placer = 30;
                    EditorCooldown = 20;
                }

                if (GamePad.GetState(CurrentLocalPlayer).IsButtonDown(Buttons.A) && EditorCooldown == 0)
                {
                    // Places a new object at the cursor with rotation 0.
                    CreateObject(Placer + 5, (int)EditorCursor.X, (int)EditorCursor.Y, 0);
                    EditorCooldown = 20;
                }
               
                if (GamePad.GetState(CurrentLocalPlayer).ThumbSticks.Left.X > 0.2f || GamePad.GetState(CurrentLocalPlayer).ThumbSticks.Left.X < -0.2f)
                {
                    EditorCursor.X += GamePad.GetState(CurrentLocalPlayer).ThumbSticks.Left.X * 5;
                }
                if (GamePad.GetState(CurrentLocalPlayer).ThumbSticks.Left.Y > 0.2f || GamePad.GetState(CurrentLocalPlayer).ThumbSticks.Left.Y < -0.2f)
                {
                    // Stick Y is positive upward while screen Y grows downward, hence the
                    // subtraction.
                    EditorCursor.Y -= GamePad.GetState(CurrentLocalPlayer).ThumbSticks.Left.Y * 5;
                }
                if (EditorCooldown>0)
                {
                    EditorCooldown--;
                }
            }
        }
        #region Saving

        /// <summary>
        /// Writes every body in BodyList, caught or not, to LEVEL.XML in the working folder as an
        /// XNA content asset holding one string, replacing any existing file. Each object becomes
        /// "index x y rotation|", where index is mass * 10 - 101, which equals Placer; a mass of
        /// 10.5 gives 105 - 101 = 4. Positions are cut to whole pixels, and rotation is stored
        /// times 100, the inverse of CreateObject's Rot / 100.
        /// </summary>
        public static void Save()
        {
           

            StreamWriter file = System.IO.File.CreateText("LEVEL.XML");
            file.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
            file.WriteLine("<XnaContent>");

                string a = "<Asset Type=\"System.String\">";
                float Mass;
                int i;
                foreach (Body root in BodyList)
                {
                    Mass = root.Mass;
                    Mass *= 10;
                    i = (int)Mass;
                    i -= 1;
                    i -= 100;
                    a += i + " " + (int)root.Position.X + " " + (int)root.Position.Y + " " + (int)(root.Rotation * 100) + "|";
                }
                a += "</Asset>";
                file.WriteLine(a);
            

            file.WriteLine("</XnaContent>");
            file.Close();
            
        }
        #endregion 
        #endregion
    }
}

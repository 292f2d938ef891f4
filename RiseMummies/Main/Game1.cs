/*
 * Runs the game's screen flow: it sets up the shared 2D game manager, stored settings and audio,
 * then chains a splash screen, three menus, a leaderboard and the level manager through their
 * events. One TypeGame object gathers the player count, the game mode and the players' details as
 * the user moves through the menus, and it is handed to GameLevelManager.StartLevel when the last
 * menu confirms. Events from the level manager lead back to the main menu, the leaderboard or
 * player selection, and each of these resets player selection first. On disposal it waits for
 * loading threads before it releases the graphics device and the components.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using QuareMex.Support;
using Microsoft.Xna.Framework.Net;
using QuareMex.Menu;
using RiseMummies.Star;
using RiseMummies.Map;
using RiseMummies.Stairs;
using RiseMummies.Breaking;
using QuareMex.Config;
using RiseMummies.Particle;
using QuareMex.Debug;
using QuareMex.Controls;
using RiseMummies.Menu;
using RiseMummies.Config;
using RiseMummies.InfoGames;
using RiseMummies.GameLevelManager;
using QuareMex.Sounds;

namespace RiseMummies.Main
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        private GraphicsDeviceManager graphics;
        private SpriteBatch spriteBatch;
        /// <summary>
        /// Shared selection record that the menu handlers fill in step by step: player type from
        /// the main menu, game mode from menu02, and player info from menu03.
        /// </summary>
        private TypeGame TypeGame;

        private SplashScreen start;  // Aggiunto splash screen

        private Menu.Menu menu;          // modificata interfaccia Menu da QuareMex.Menu
        private MenuTipoGioco menu02;       // aggiunta interfaccia menu tipo di gioco
        private MenuSelectPlayers menu03;   // aggiunta interfaccia menu per seleziona numero di players
        private MenuLeaderBoard menuLB;     // aggiunta interfaccia menu per leaderboard in tempo reale


        private GameLevelManager.GameLevelManager GameLevelManager;


        /// <summary>
        /// Only sets up the device manager and back buffer preferences here; the graphics device
        /// and components come later in Initialize.
        /// </summary>
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            graphics.SynchronizeWithVerticalRetrace = true; //Queste due istruzioni forzano in 
            IsFixedTimeStep = true; //sincronia (e con continuità) i cicli updates e draws, cercando di ottenere 60fps.

            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            FarseerPhysics.Settings.EnableDiagnostics = false;


            // The GameManager2D singleton must be set before any use of GameManager2D.Instance
            // further down, so this call has to stay first.
            QuareMex.Support.GameManager2D.SetInstance(new GameManager2D(this, graphics, this.Content, StateGame.Initialize, Vector2.Zero, TypeSprite.orthogonal2D_XY, true));

            Configuration cfg = ConfigManager.Instance.GetConfig<Configuration>();

            // A null result means no configuration was found, so defaults with effects, music and
            // vibration all on are created and saved for later reads.
            if (cfg == null)
            {
                cfg = new Configuration();
                cfg.Effects = true;
                cfg.Musics = true;
                cfg.Vibrations = true;

                ConfigManager.Instance.SetConfig(cfg);
            }

            //Class richiamate dalle altre componenti del gioco
            GameLevelManager = new GameLevelManager.GameLevelManager(this);
           
            // Handlers are attached before the component is added, so no event can be raised
            // before it has a listener.
            GameLevelManager.BackEvent += new EventHandler(GameManager_BackEvent);
            GameLevelManager.BackEventShowScores += new EventHandler(GameLevelManager_BackEventShowScores);
            GameLevelManager.SelectPlayerEvent += new EventHandler(GameLevelManager_SelectPlayerEvent);
            Components.Add(GameLevelManager);
            // Registered as a service too, so other components can get the same instance through
            // Game.Services instead of a field reference.
            this.Services.AddService(typeof(GameLevelManager.GameLevelManager), GameLevelManager);

            // XNA's gamer services APIs need this component in the collection to work.
            Components.Add(new Microsoft.Xna.Framework.GamerServices.GamerServicesComponent(this));

            GameManager2D.Instance.InfoDebugPhysics = false;
            GameManager2D.Instance.InfoDebug = false;
            GameManager2D.Instance.PixelShaderManager = new QuareMex.PixelShader.Base.PixelShaderManagerBase(this, 5);
            GameManager2D.Instance.ParticleManager = new ParticleManager(this);
            GameManager2D.Instance.AudioManager = new AudioManagerBase();


            #region Audio -------------------------------------------------------------

            // Music and sounds are registered by content path under a short key, and the rest of
            // the game plays them by that key.
            GameManager2D.Instance.AudioManager.AddMusic("Audio\\BackgroundSong\\Rise Of The Mummies - Theme", "glory");

            GameManager2D.Instance.AudioManager.AddSound(false,"Audio\\Armi\\explosion_debris12_Cut", "esplosione", 5, behaviorBuffer.looping);
            GameManager2D.Instance.AudioManager.AddSound("Audio\\Armi\\torch_dungeon01_double", "fiamma");
            GameManager2D.Instance.AudioManager.AddSound("Audio\\Armi\\torch_dungeon01_dissolvenza2_double", "fiammaDissolvenza");
            GameManager2D.Instance.AudioManager.AddSound("Audio\\Armi\\gun_22pistol_01", "pistola", 0.4f);
            GameManager2D.Instance.AudioManager.AddSound("Audio\\Armi\\gun_243rifle_05", "fucile", 0.4f);
            GameManager2D.Instance.AudioManager.AddSound("Audio\\Armi\\uzi_loop", "mitra", 0.8f);
            GameManager2D.Instance.AudioManager.AddSound("Audio\\Armi\\58614_Warfare_grenade_launcher", "granata", 0.5f);
            GameManager2D.Instance.AudioManager.AddSound("Audio\\Armi\\rocket_small02", "razzo", 0.5f);
            GameManager2D.Instance.AudioManager.AddSound("Audio\\Player\\Male_Grunt_Human_Ugh_Ouch_10", "dolore01");
            GameManager2D.Instance.AudioManager.AddSound("Audio\\Player\\Male_Grunt_Human_Ugh_Ouch_11", "dolore02");
            #endregion

            // Created once and reused, so values from an earlier run through the menus stay until
            // the handlers overwrite them.
            TypeGame = new TypeGame();


            #region Splash Screen -----------------------------------------------------
            // The splash screen signals through StartHided when it has finished, and
            // start_StartHided then shows the main menu.
            start = new SplashScreen(this);
            start.StartHided += new EventHandler(start_StartHided);
            Components.Add(start);
            #endregion

            #region Menu1 -------------------------------------------------------------
            menu = new Menu.Menu(this);
            menu.StartSinglePlayer += new EventHandler(menu_StartSinglePlayer);
            menu.StartMultiPlayer += new EventHandler(menu_StartMultiPlayer);
            menu.StartLeaderBoard += new EventHandler(menu_StartLeaderBoard);
            Components.Add(menu);
            #endregion

            #region Menu2 SelectArcade, Turn, Survival --------------------------------

            menu02 = new MenuTipoGioco(this);
            menu02.StartArcade += new EventHandler<ButtonEventArgs>(menu02_StartArcade);
            menu02.StartSurvivor += new EventHandler<ButtonEventArgs>(menu02_StartSurvivor);
            menu02.StartDeathMatch += new EventHandler<ButtonEventArgs>(menu02_StartDeathMatch);
            menu02.Back += new EventHandler(menu02_Back);
            Components.Add(menu02);
            #endregion

            #region Menu3 players selected --------------------------------------------
            menu03 = new MenuSelectPlayers(this);
            menu03.BackEvent += new EventHandler(menu03_BackEvent);
            menu03.NextEvent += new EventHandler(menu03_NextEvent);
            Components.Add(menu03);
            #endregion

            #region MenuLB LeaderBoard ------------------------------------------------

            menuLB = new MenuLeaderBoard(this);
            menuLB.BackEvent += new EventHandler(menuLB_BackEvent);
            Components.Add(menuLB);
            #endregion



            #region DEBUG -------------------------------------------------------------
            GameComponentDebug gcDebug = new GameComponentDebug(this);
            // In XNA, components with a higher DrawOrder draw later, so this debug layer draws
            // over those left at the default order.
            gcDebug.DrawOrder = 10;
            Components.Add(gcDebug);
            #endregion


            // Shown before base.Initialize, which then initializes every component added above,
            // the splash screen among them.
            start.Show();//Passiamo da start(game startato) al Method/menu principale


            base.Initialize();
        }


        private void start_StartHided(object sender, EventArgs e)
        {
            menu.Show();
        }

        /// <summary>
        /// The main menu is only disabled, not hidden, while menu02 is up; menu02_Back brings it
        /// back by calling Show.
        /// </summary>
        private void menu_StartSinglePlayer(object sender, EventArgs e)
        {
            TypeGame.TypePlayer = TypePlayer.singlePlayer;

            menu.Disable();
            // menu02 gets its own copy of the player type, and ShowMenu03 later passes the value
            // from TypeGame on to menu03.
            menu02.TypePlayer = TypePlayer.singlePlayer;
            menu02.Show();
        }

        private void menu_StartMultiPlayer(object sender, EventArgs e)
        {
            TypeGame.TypePlayer = TypePlayer.multiPlayer;

            menu.Disable();
            menu02.TypePlayer = TypePlayer.multiPlayer;
            menu02.Show();

        }

        /// <summary>
        /// Same step as the game-type paths: the main menu is disabled, and menuLB_BackEvent shows
        /// it again.
        /// </summary>
        private void menu_StartLeaderBoard(object sender, EventArgs e)
        {
            menu.Disable();
            menuLB.Show();
        }

        private void menuLB_BackEvent(object sender, EventArgs e)
        {
            menu.Show();
            menuLB.Hide();
        }

        private void menu02_Back(object sender, EventArgs e)
        {
            menu.Show();
            menu02.Hide();
        }

        /// <summary>
        /// All three mode handlers follow one pattern: record the mode, hide menu02, then open
        /// player selection for the controller that pressed the button.
        /// </summary>
        private void menu02_StartDeathMatch(object sender, ButtonEventArgs e)
        {
            TypeGame.TypeModeGame = TypeModeGame.DeathMatch;

            menu02.Hide();
            ShowMenu03(e.PlayerIndex);
        }

        private void menu02_StartSurvivor(object sender, ButtonEventArgs e)
        {
            TypeGame.TypeModeGame = TypeModeGame.Survivor;

            menu02.Hide();
            ShowMenu03(e.PlayerIndex);
        }

        private void menu02_StartArcade(object sender, ButtonEventArgs e)
        {
            TypeGame.TypeModeGame = TypeModeGame.Arcade;

            menu02.Hide();
            ShowMenu03(e.PlayerIndex);
        }

        /// <summary>
        /// Takes the PlayerIndex from the pressing button's event args, so menu03 knows which
        /// controller started selection; the player type is copied from TypeGame, which the main
        /// menu handlers set.
        /// </summary>
        private void ShowMenu03(PlayerIndex currentPlayer)
        {
            menu03.TypePlayer = TypeGame.TypePlayer;
            menu03.CurrentPlayer = currentPlayer;
            menu03.Show();
        }

        private void menu03_NextEvent(object sender, EventArgs e)
        {
            // Player info is read before menu03 is hidden and before StartLevel, so the level
            // manager gets a TypeGame with player type, mode and players all filled.
            TypeGame.InfoPlayers = menu03.GetGamers();

            menu03.Hide();
            GameLevelManager.StartLevel(TypeGame);
        }

        /// <summary>
        /// Goes back one step to mode selection; the main menu stays in whatever state it was left
        /// in.
        /// </summary>
        private void menu03_BackEvent(object sender, EventArgs e)
        {
            menu03.Hide();
            menu02.Show();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Game.Initialize calls LoadContent, so the device exists by this point and the
            // SpriteBatch is ready after base.Initialize returns.
            spriteBatch = new SpriteBatch(GraphicsDevice);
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
            // No game logic here: base.Update runs the Update of every enabled component, menus
            // and level manager included.
            base.Update(gameTime);
        }



        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // The clear has to come before base.Draw, because the components draw inside base.Draw
            // and a later clear would wipe what they drew.
            GraphicsDevice.Clear(Color.CornflowerBlue);


            base.Draw(gameTime);
        }

        /// <summary>
        /// Back from a level to the main menu; menu03.Reset clears the last selection so the next
        /// run starts with no players chosen.
        /// </summary>
        void GameManager_BackEvent(object sender, EventArgs e)
        {
            menu03.Reset();
            menu.Show();
        }

        /// <summary>
        /// Same reset as above, but the end of a level leads to the leaderboard instead of the main
        /// menu.
        /// </summary>
        void GameLevelManager_BackEventShowScores(object sender, EventArgs e)
        {
            menu03.Reset();
            menuLB.Show();
        }

        /// <summary>
        /// Goes straight back to player selection after a reset, skipping the main menu and mode
        /// menus; mode and player type stay in TypeGame from the last run.
        /// </summary>
        void GameLevelManager_SelectPlayerEvent(object sender, EventArgs e)
        {
            menu03.Reset();
            menu03.Show();
        }

        protected override void Dispose(bool disposing)
        {
            // Loading threads are joined first, so none of them is still using the device or
            // content when they are disposed just below.
            GameManager2D.Instance.ThreadManagerForLoading.WaitAllThread();  // aggiunto per problemi variabile privata
            GraphicsDevice.Dispose();
            // Each disposable component is released here, and then the collection is cleared
            // before base.Dispose runs.
            foreach (IGameComponent component in Components)
                if (component is IDisposable disposable) disposable.Dispose();
            Components.Clear(); 

            base.Dispose(disposing);
        }

    }
}

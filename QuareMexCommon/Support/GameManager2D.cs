/*
 * Central per-game state. The constructor builds the SpriteBatch, physics manager and camera, can
 * add a loading-thread component and a gamepad component to the game's Components, and resolves
 * the licence state. It does not set the static Instance: SetInstance must be called before any
 * code that reads GameManager2D.Instance, such as Utility, FontInScreen or Texture2dBaseNew. The
 * Request flags are raised by game code, polled through RequestActive and cleared together by
 * ResetRequest. The SpriteBatch Begin and End helpers must be called in matching pairs.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using FarseerPhysics.DebugViews;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using QuareMex.Input.GamePad;
using QuareMex.Particles.Base;
using QuareMex.PixelShader.Base;
using QuareMex.Sounds;
using QuareMex.Threading;

namespace QuareMex.Support
{
    public partial class GameManager2D
    {
        #region Membri
        public Game Game;
        object lockTimer=new object();
        bool _pausa;
        bool _gameOver;
        static GameManager2D _instance;
        DebugViewXNA _debugView;
        readonly System.Collections.Generic.List<string> listInfoDebug = new System.Collections.Generic.List<string>();
        #endregion

        #region Costruttori
        /// <summary>
        /// Shorter constructor: no GamerServices component, a loading-thread component, and no
        /// physics or general debug info.
        /// </summary>
        public GameManager2D(Game game, GraphicsDeviceManager gdm, Microsoft.Xna.Framework.Content.ContentManager cm, StateGame stateGame, Vector2 gravityWorld, TypeSprite typeSprite, bool gamepadComponent, params string[] rootsContents)
            : this(game, gdm, cm, stateGame, gravityWorld, typeSprite, gamepadComponent, false, true, false, false, rootsContents)
        {
        }

        /// <summary>
        /// Il gestore del gioco: SpriteBatch, fisica, camera, caricamento in thread e pad.
        /// </summary>
        /// <param name="gamerServicesComponent">Il GamerServicesComponent di XNA: il sostituto di GamerServices non ne ha bisogno.</param>
        public GameManager2D(Game game, GraphicsDeviceManager gdm, ContentManager cm, StateGame stateGame, Vector2 gravityWorld, TypeSprite typeSprite, bool gamepadComponent, bool gamerServicesComponent, bool threadManagerForLoading, bool infoDebugPhysics, bool infoDebug, params string[] rootsContents)
        {
            Game = game;
            GraphicsDeviceManager = gdm;
            Content = cm;
            TypeSprite = typeSprite;
            InfoDebugPhysics = infoDebugPhysics;
            InfoDebug = infoDebug;
            // The viewport shows 72 world units vertically at zoom 1, and Utility.GetScalaScreen
            // divides by this value.
            BaseScreenHeightInWorldCoordinates = 72f;

            // SpriteBatch needs a device that already exists, so build this manager after the
            // graphics device has been created.
            SpriteBatch = new SpriteBatch(gdm.GraphicsDevice);
            PhysicsManager = new PhysicsManager(gravityWorld);
            Camera = new Camera2D.Camera2D();

            if (threadManagerForLoading)
            {
                ThreadManagerForLoading = new ThreadManagerForLoading(game);
                // Added to the game's Components so the game loop updates it alongside the other
                // components.
                game.Components.Add(ThreadManagerForLoading);
            }
            if (gamepadComponent)
            {
                game.Components.Add(new GamePadComponent(game));
            }

            // Resolves Trial, Paid or Free once here; call RefreshPropertyIsTrial again to pick up
            // a purchase later.
            RefreshPropertyIsTrial(stateGame);
        }
        #endregion

        #region Proprietà
        /// <summary>
        /// Null until SetInstance is called.
        /// </summary>
        public static GameManager2D Instance
        {
            get { return _instance; }
        }
        public GraphicsDeviceManager GraphicsDeviceManager { get; private set; }
        public ContentManager Content { get; private set; }
        public PhysicsManager PhysicsManager { get; private set; }
        public Camera2D.Camera2D Camera { get; private set; }
        public ThreadManagerForLoading ThreadManagerForLoading { get; private set; }
        public PixelShaderManagerBase PixelShaderManager { get; set; }
        public ParticleManager ParticleManager { get; set; }
        public AudioManagerBase AudioManager { get; set; }
        public TypeSprite TypeSprite { get; private set; }
        public bool RequestRestart { get; set; }
        public bool RequestExit { get; set; }
        public bool RequestGameOver { get; set; }
        public bool RequestCustom1 { get; set; }
        public bool RequestPausa { get; set; }
        public bool Pausa
        {
            get { return _pausa; }
            set { _pausa = value; }
        }
        public bool GameOver
        {
            get { return _gameOver; }
            set { _gameOver = value; }
        }
        public string PathDefaultSoundButton
        {
            get;
            set;
        }

        public bool IsTrial
        {
            get 
            {
                if (StateGame == StateGame.Trial)
                    return true;

                return false;
            }           
        }
        #endregion

        #region Variabili
        public readonly float BaseScreenHeightInWorldCoordinates;
        

        #region EventHandler
        EventHandler<StateGameEventArg> v_EventAboutToBePaused;       
        EventHandler<StateGameEventArg> v_EventAboutToBeGameOver;
        #endregion
        #endregion

        #region Metodi
        /// <summary>
        /// Sets the shared instance; a later call replaces it for every reader.
        /// </summary>
        public static void SetInstance(GameManager2D instance)
        {
            _instance = instance;
        }
        public T GetParticleManager<T>() where T : ParticleManager
        {
            // Returns null when no particle manager is set or when it is not of type T.
            return ParticleManager as T;
        }
        /// <summary>
        /// Legge lo stato della licenza: un gioco libero resta libero, gli altri sono in prova finché non sono pagati.
        /// </summary>
        public void RefreshPropertyIsTrial(StateGame stateGame)
        {
            // Free is kept as given. Any other state is replaced by what Guide reports, so passing
            // Paid while Guide is in trial mode still yields Trial.
            if (stateGame == StateGame.Free)
                StateGame = StateGame.Free;
            else
                StateGame = Guide.IsTrialMode ? StateGame.Trial : StateGame.Paid;
        }
        public void AppendInfoDebug(string text)
        {
            // The lock protects the list for text appended from threads other than the main loop.
            lock (_lockListInfoDebug)
            {
                listInfoDebug.Add(text);
            }
        }
        public void BeginSpriteBatchScreen()
        {
            SpriteBatch.Begin();
        }
        public void BeginSpriteBatchWorld()
        {
            // Deferred sorting with alpha blending, the same defaults used by the effect overload
            // below.
            BeginSpriteBatchWorld(SpriteSortMode.Deferred, BlendState.AlphaBlend);
        }
        public void BeginSpriteBatchWorld(SpriteSortMode sortMode, BlendState blendState)
        {
            SpriteBatch.Begin(sortMode, blendState);
        }
        public void BeginSpriteBatchWorld(Effect effect)
        {
            // The nulls keep the default sampler, depth-stencil and rasterizer states while the
            // effect is applied.
            SpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, effect);
        }
        /// <summary>
        /// Torna al back buffer e disegna la texture a tutto schermo con l'effetto, chiudendo lo SpriteBatch.
        /// </summary>
        public void BeginSpriteBatchScreen_AndDraw(Effect effect, Texture2D texture)
        {
            // Draws to the back buffer again, so a texture that was a render target can be
            // sampled. This call opens and closes its own batch, so no other Begin may be open
            // when it runs.
            GraphicsDeviceManager.GraphicsDevice.SetRenderTarget(null);
            SpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, effect);
            SpriteBatch.Draw(texture, GraphicsDeviceManager.GraphicsDevice.Viewport.Bounds, Color.White);
            SpriteBatch.End();
        }
        public bool RequestActive()
        {           
            // RequestGameOver and RequestPausa do not count here, although ResetRequest clears
            // them too.
            if (RequestRestart || RequestExit || RequestCustom1)
            {
                return true;
            }

            return false;
        }
        public void ResetRequest()
        {            
            RequestRestart = false;
            RequestExit = false;
            RequestGameOver = false;
            RequestCustom1 = false;
            RequestPausa = false;
        }
        public void RefreshPropertyIsTrial()
        {
            // Passes the current state back in: Free stays Free, while Trial and Paid are read
            // again from Guide.
            RefreshPropertyIsTrial(this.StateGame);
        }        
        public void EndSpriteBatch()
        {
            SpriteBatch.End();
        }
        public string GetTypeSprite()
        {
            return TypeSprite.ToString();
        }
        #endregion
            
            #region Statistics
                
        private int countInfoDebugRead;

        private StateGame _stateGame;
        public StateGame StateGame
        {
            get { return _stateGame; }
            set { _stateGame = value; }
        }
        public SpriteBatch SpriteBatch { get; private set; }
        public DebugViewXNA DebugView
        {
            get { return _debugView; }
            private set { _debugView = value; }
        }

        public bool InfoDebugPhysics { get; set; }
        public bool InfoDebug { get; set; }
        [Obsolete]
        public bool ShowFPS
        {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// Initialised at declaration, so AppendInfoDebug can lock on it as soon as the object
        /// exists.
        /// </summary>
        private object _lockListInfoDebug=new object();
    }

}

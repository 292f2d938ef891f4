using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input;
using QuareMex.Support;
using QuareMex.Config;
using Atom.Config;
using Atom.Components.ComponentMenu;
using QuareMex.PixelShader.Base;
using Atom.Particle;
using QuareMex.Sounds;
using QuareMex.StateManager;
using Atom.Common;
using QuareMex;
using Atom.Components;

namespace Atom.Main
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Game
    {
        GraphicsDeviceManager graphics;
        
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            // Without vsync or a fixed time step, Update runs as often as possible and gameTime
            // elapsed varies from frame to frame.
            graphics.SynchronizeWithVerticalRetrace = false;
            IsFixedTimeStep = false;
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
        }

        QuareMex.StateManager.StateManager StateManager;

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {

            FarseerPhysics.Settings.EnableDiagnostics = false;
            // MaxTranslation caps how far a body moves in one physics step. The squared value is
            // stored separately, so it must be recomputed whenever the limit changes.
            FarseerPhysics.Settings.MaxTranslation = 4.0f;
            FarseerPhysics.Settings.MaxTranslationSquared = FarseerPhysics.Settings.MaxTranslation * FarseerPhysics.Settings.MaxTranslation; 
            
                        
            // The GameManager2D instance must exist before anything below uses
            // GameManager2D.Instance.
            GameManager2D.SetInstance(new GameManager2D(this,graphics,Content,QuareMex.Support.StateGame.GAME,
                Microsoft.Xna.Framework.Vector2.Zero,
                TypeSprite.FIRST_PARTY,true,true,true,false,true));
            GameManager2D.Instance.InfoDebugPhysics = false;
            GameManager2D.Instance.InfoDebug = false;
            
                Config.Configuration ConfigFile = ConfigManager.Instance.GetConfig<Atom.Config.Configuration>();
                // With no saved configuration, effects, music and vibration all default to on and
                // the defaults are stored.
                if (ConfigFile == null)
                {
                    ConfigFile = new Configuration();
                    ConfigFile.Effects = true;
                    ConfigFile.Musics = true;
                    ConfigFile.Vibrations = true;
                    ConfigManager.Instance.SetConfig<Atom.Config.Configuration>(ConfigFile);
                }

                GameManager2D.Instance.PixelShaderManager = new PixelShaderManagerBase(this, MAX_SHADER_NUM.POST2D);
                GameManager2D.Instance.ParticleManager = new Atom.Particle.ParticleManager(this);
                GameManager2D.Instance.AudioManager = new AudioManagerBase();
                // PhysicsDefinition must be registered before any EnemySingle is built, because
                // its constructor looks it up.
                QuareMex.ServiceManager.Mng.AddService(new PhysicsDefinition());
                QuareMex.ServiceManager.Mng.AddService(new EffectDefinition());
                // This local named Mng hides the static ServiceManager.Mng, which is why the
                // service calls around it are fully qualified. Sounds are added only to this
                // instance, not to the one given to GameManager2D above. Enemies reach this
                // instance through Mng.GetService.
                AudioManagerBase Mng = new AudioManagerBase();
                QuareMex.ServiceManager.Mng.AddService(Mng);
                Mng.AddMusic(@"AUDIO\MUSIC\InMenu", "inMenu");
                Mng.AddMusic(@"AUDIO\MUSIC\InGame", "inGame");

                Mng.AddSound(@"AUDIO\EFFECT\electricity", "electric");
                Mng.AddSound(@"AUDIO\EFFECT\Bullet 2_mod_vol025", "bullet");
                Mng.AddSound(@"AUDIO\EFFECT\esplosione 3", "esplosione");
                Mng.AddSound(@"AUDIO\EFFECT\esplosione 6", "esplosione2");
                Mng.AddSound(@"AUDIO\EFFECT\Morte Giocatore 1", "MorteGiocatore");
                Mng.AddSound(@"AUDIO\EFFECT\Nascita Giocatore", "NascitaGiocatore");
                // The "MorteEnemy" key must match the name EnemyCommon plays when an enemy dies.
                Mng.AddSound(@"AUDIO\EFFECT\Morte Nemico 3_mod_vol025", "MorteEnemy");


                StateManager = new QuareMex.StateManager.StateManager(this);
                // State tree: the splash screen comes first, then the start menu. Player selection
                // leads into the game, and the high score and how-to menus sit beside it.
                StateManager.SetInitialState(new QuareMex.StateManager.StateGame(false, () => { return new MenuSplashScreen(this); }),
                                                        new QuareMex.StateManager.StateGame(true, () => { return new MenuStart(this); },
                                                            new QuareMex.StateManager.StateGame(true, () => { return new MenuSelectPlayer(this); },
                                                                                new QuareMex.StateManager.StateGame(true, () => { return new Atom.Components.ComponentGame.ComponentManager(this); })),
                                                            new QuareMex.StateManager.StateGame(true, () => { return new MenuHighScore(this); }),
                                                            new QuareMex.StateManager.StateGame(true, () => { return new MenuHowTo(this); })));

                // The trial overlay has DrawOrder 20, so it draws after components with a lower
                // order.
                if (QuareMex.Support.GameManager2D.Instance.IsTrial)
                    Components.Add(new Atom.Components.TimeTrial(this) { DrawOrder = 20 });            


                // Called last so the components added above get initialized by the framework.
                base.Initialize();
            
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.  
        /// </summary>
        protected override void LoadContent()
        {
            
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
            
            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.CornflowerBlue);

            base.Draw(gameTime);
        }

        /// <summary>
        /// Pausing only happens when the game component is running. Menus keep going when the
        /// window loses focus.
        /// </summary>
        protected override void OnDeactivated(object sender, EventArgs args)
        {
            for (int i = 0; i < Components.Count; i++)
            {
                if (Components[i] is Atom.Components.ComponentGame.ComponentManager)
                {
                    QuareMex.Support.GameManager2D.Instance.Pausa = true;
                    break;
                }
            }
            base.OnDeactivated(sender, args);
        }

    }
}

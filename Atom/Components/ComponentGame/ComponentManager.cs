/*
 * Runs one play session. On load it fetches the audio service and the first player's info, then
 * builds the level by adding a Grid, a PlayerEnemy and a Hub as game components that share one
 * AreaGame. Each Update reads the shared GameManager2D flags and the first player's pad to toggle
 * pause and to stop audio on game over. On an exit request it tears the level down and raises a
 * return to the first game state. UnloadLevel undoes what StartLevel registers and also resets the
 * shared physics, particle and light state. Physics steps only while the game is not paused.
 */
#region Using Statements
using QuareMex;
using QuareMex.Common;
using QuareMex.Component;
using QuareMex.Controls;
using QuareMex.Input.GamePad;
using QuareMex.PlayerManager;
using Atom.Common;
using Atom.Particle;
using QuareMex.Sounds;
using Microsoft.Xna.Framework;
using QuareMex.StateManager;
using Microsoft.Xna.Framework.Input;
using QuareMex.Support;
using QuareMex.Model;

#endregion

namespace Atom.Components.ComponentGame
{
    public class ComponentManager : GameComponentBaseNew
    {
        #region Fields

        /// <summary>
        /// Also registered as a service in StartLevel, and UnloadLevel uses it being non-null as
        /// the sign that a level is loaded.
        /// </summary>
        private Grid Grid;

        private PlayerEnemy playerEnemy;

        private Hub hub;

        private AudioManagerBase Audio;

        /// <summary>
        /// Cleared by StartLevel and set on the first loaded Update, so the in-game song is started
        /// once per level.
        /// </summary>
        private bool startInGameMusic;

        private InfoPlayer infop;

        #endregion

        #region Constructor And Destructor

        public ComponentManager(Game game)
            : base(game)
        {
        }
        #endregion

        #region Overridable Method And Private Method

        /// <summary>
        /// Update reads Audio and infop on every frame, so both are filled here before the level
        /// components are built.
        /// </summary>
        protected override void LoadContent()
        {
            Audio = ServiceManager.Mng.GetService<AudioManagerBase>();

            infop = PlayerManager.Instance.GetFirstInfoPlayer();

            StartLevel();

            base.LoadContent();
        }

        private void StartLevel()
        {
            GameManager2D.Instance.ResetRequest();

            // Clears any earlier level first; on the first call Grid is null, so only the camera
            // is reset.
            UnloadLevel();
            
            startInGameMusic = false;

            GameManager2D.Instance.GameOver = false;

            GameManager2D.Instance.Pausa = false;

            // The same area instance goes to Grid, PlayerEnemy and Hub, so walls, actors and hub
            // all work on one playfield.
            AreaGame area = new AreaGame(230f, 120f, Vector2.Zero, Utility.GetTitleSafeArea_MarginX_World(), Utility.GetTitleSafeArea_MarginY_World());

            this.Grid = new Grid(Game, area);
            // Draw orders 1, 2 and 4 put the grid background under the actors and the hub above
            // both.
            this.Grid.DrawOrder = 1;

            Game.Components.Add(this.Grid);
            ServiceManager.Mng.AddService(this.Grid);
            
            playerEnemy = new PlayerEnemy(Game, area);
            playerEnemy.DrawOrder = 2;
            Game.Components.Add(playerEnemy);

            GameManager2D.Instance.ParticleManager.ArrangeParticles(new int[] { 3 });


            // Built after playerEnemy because it takes that component's player.
            hub = new Hub(Game, playerEnemy.player, area);
            hub.DrawOrder = 4;
            Game.Components.Add(hub);
        }

        private void UnloadLevel()
        {
            // The camera is reset even when no level is loaded.
            GameManager2D.Instance.Camera.Zoom = 1f;
            GameManager2D.Instance.Camera.position = new Vector2(0, 0);

            if (Grid != null)
            {
                Game.Components.Remove(this.Grid);
                Game.Components.Remove(playerEnemy);
                Game.Components.Remove(hub);

                // Matches the AddService call in StartLevel.
                ServiceManager.Mng.RemoveService<Grid>();

                Grid.Enabled = false;
                Grid.Visible = false;
                Grid.Dispose();
                Grid = null;

                playerEnemy.Dispose();
                playerEnemy = null;

                hub.Dispose();
                hub = null;

                // Particles, physics bodies and lights live in the shared GameManager2D rather
                // than in the removed components, so they are reset here explicitly.
                GameManager2D.Instance.GetParticleManager<ParticleManager>().ResetParticles();
                GameManager2D.Instance.PhysicsManager.World.Clear();
                GameManager2D.Instance.PixelShaderManager.LightsForAtom.Reset();

                System.GC.Collect();
            }
        }
        
        public override void Update(GameTime gameTime)
        {
            // Loaded holds the song back until content has loaded, and the flag keeps it to one
            // PlaySong call.
            if (this.Loaded && !startInGameMusic)
            {
                startInGameMusic = true;
                Audio.PlaySong("inGame", true, 0.4f);
            }

            
            GamePadStateHelper helper = GamePadHelper.GamePadManager.GetPad(infop.PlayerIndex);
            
            // Pause toggles on a RequestPausa set elsewhere or on a Start press edge: pressed now
            // and released in the previous state, so holding Start toggles only once.
            if (GameManager2D.Instance.RequestPausa ||
                (helper.IsConnected &&
                 helper.CurrentState.Buttons.Start == ButtonState.Pressed &&
                 helper.PreviousState.Buttons.Start == ButtonState.Released))
            {
                // The request is consumed before the toggle so it acts a single time.
                GameManager2D.Instance.RequestPausa = false;
                GameManager2D.Instance.Pausa = !GameManager2D.Instance.Pausa;

                if (GameManager2D.Instance.Pausa)
                {
                    Audio.PauseAllSound();
                    Audio.PauseMediaPlayer();
                }
                else
                {
                    Audio.PlayAllSoundPaused();
                    Audio.ResumeMediaPlayer();//Continue the song in the iterruption
                }
            }


            // This block runs on every frame while RequestGameOver is set.
            if (GameManager2D.Instance.RequestGameOver)
            {
                GameManager2D.Instance.GameOver = true;
                Audio.StopAllSound();
                Audio.StopMediaPlayer(); 
            }

            if (GameManager2D.Instance.RequestExit)
            {
                Audio.StopAllSound();
                Audio.StopMediaPlayer(); 

                // The level is removed from Game.Components before the state change is raised.
                UnloadLevel();
                RaiseStateGameAction(StateGameTypeAction.FirstGameState);
            }

            // While paused the world is not stepped, and Grid also skips its own effect updates.
            if (!GameManager2D.Instance.Pausa)
            {
                GameManager2D.Instance.PhysicsManager.UpdateWorld(gameTime);
            }
            
            base.Update(gameTime);
        }

        protected override void Dispose(bool disposing)
        {
            Audio = null;
            
            base.Dispose(disposing);
        }

        #endregion
    }

}

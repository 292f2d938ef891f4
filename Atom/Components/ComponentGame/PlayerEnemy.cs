/*
 * Game component that creates the player, a camera and the enemy manager for one play area, then
 * steps and draws them each frame. LoadContent must run before Update, Draw or Dispose, because it
 * fetches the shared Grid service and creates all three objects those methods use. Update does
 * nothing while the game manager reports pause or game over. Otherwise it moves the player first,
 * passes the player's position and direction to the camera, scrolls the grid panorama by the
 * camera's last move, and then updates the enemies.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Support;
using QuareMex.Component;
using QuareMex.Camera2D;
using Atom.Models;
using Atom.Enemies.Enemy;
using QuareMex.PlayerManager;
using QuareMex.Model;

namespace Atom.Components.ComponentGame
{
    /// <summary>
    /// Load Player, Enemy
    /// </summary>
    public class PlayerEnemy : GameComponentBaseNew
    {
        public AreaGame AreaGame;

        public Player player;
        Grid Grid;

        Camera2DManagerNew camera;
        EnemiesManager enemyMng;

        public PlayerEnemy(Game game, AreaGame area)
            : base(game)
        {
            AreaGame = area;
        }

        protected override void LoadContent()
        {
            Grid = QuareMex.ServiceManager.Mng.GetService<Grid>();

            // The player is built from the first player info the player manager returns and shares
            // this component's area.
            player = new Player(PlayerManager.Instance.GetFirstInfoPlayer(), AreaGame);

            camera = new Camera2DManagerNew(AreaGame, false, new Vector2(30, 20), new Vector2(20, 25));
            // The enemy manager receives a one-element array, so this single player is the only
            // one it knows about.
            enemyMng = new EnemiesManager(AreaGame, new Player[] { player });

            base.LoadContent();
        }

        public override void Update(GameTime gameTime)
        {
            if (GameManager2D.Instance.Pausa)
                return;

            if (GameManager2D.Instance.GameOver)
                return;

            player.Update(gameTime);

            // The camera is fed after the player update so it tracks this frame's position; the
            // panorama then scrolls by the move the camera has just made.
            camera.AppendPositionsForUpdateCamera(player.Body.Position, player.Direction);
            camera.Update(gameTime);
            Grid.panorama.Update(gameTime, camera.LastMove);

            enemyMng.Update(gameTime);

            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            // Everything is drawn inside one world sprite batch, and the call order sets layering:
            // models, grid borders, enemies, then the player on top.
            GameManager2D.Instance.BeginSpriteBatchWorld();

            for (int x = 0; x < ListModels.Count; x++)
                ListModels[x].Draw(gameTime);

            for (int x = 0; x < Grid.Bordi.Length; ++x)
                Grid.Bordi[x].Draw(gameTime);

            enemyMng.Draw(gameTime);

            player.Draw(gameTime);

            GameManager2D.Instance.EndSpriteBatch();
        }

        protected override void Dispose(bool disposing)
        {
            this.Grid = null;
            // Player and enemy manager are only non-null after LoadContent, so Dispose relies on
            // it having run.
            player.Dispose();
            player = null;

            enemyMng.Dispose();
            enemyMng = null;

            base.Dispose(disposing);
        }
    }
}

/*
 * Game component that refreshes the shared GamePadHelper.GamePadManager once per game update, so
 * pad readers see one frame of change.
 */
using Microsoft.Xna.Framework;

namespace QuareMex.Input.GamePad
{
    public class GamePadComponent : GameComponent
    {
        public GamePadComponent(Game game)
            : base(game)
        { }

        public override void Update(GameTime gameTime)
        {            
            GamePadHelper.GamePadManager.Update(gameTime);
            base.Update(gameTime);
        }
    }
}

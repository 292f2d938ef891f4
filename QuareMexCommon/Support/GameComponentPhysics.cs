/*
 * Plain game component: its constructor only hands the game to GameComponent, and it overrides
 * nothing.
 */
using Microsoft.Xna.Framework;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using QuareMex.Common;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Camera2D;

namespace QuareMex.Support
{
    public class GameComponentPhysics : GameComponent
    {
        public GameComponentPhysics(Microsoft.Xna.Framework.Game game)
            : base(game)
        { }                
    }
}

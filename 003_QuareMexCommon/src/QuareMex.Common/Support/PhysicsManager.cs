using FarseerPhysics;
using FarseerPhysics.Collision;
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Common;

namespace QuareMex.Support
{
    #region PhysicsManager
    public class PhysicsManager
    {
        #region Proprietà
        public float StepWorld { get; protected set; }       
        #endregion
    }
    #endregion
}

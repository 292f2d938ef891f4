#region Using directive
using System;
using QuareMex.Common;
using QuareMex.Component;
using QuareMex.Manager;
using QuareMex.Model;
using QuareMex.Support;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace Atom.Models.Atom
{
    /// <summary>
    /// Rappresenta doei tipologie di Atomo
    /// Fix     -> Un atomo fisso
    /// mobile  -> atomo mobile in una certa ditrezione
    /// </summary>
    [Obsolete]
    public enum TypeMoveElectric { fix, Mobile };

    /// <summary>
    /// Rappresenta la direzione dell'elettricità 
    /// puo andare in alto lato o orizzontale
    /// </summary>
    [Obsolete]
    public enum TypeOrientationElectric { Vertical, Horizontal }

    /// <summary>
    /// Obsolete circular atom built with DoRespawn set. Its texture is scaled from the body's
    /// Radius.
    /// </summary>
    [Obsolete]
    public class AtomPoint: ModelBaseCircleNew
    {
        #region Property

        // Utilizzato per non fare muovere idue atomi vicini nello stesso momento
        public bool Active = false;
        
        #endregion

        #region Initialized
        /// <summary>
        /// The two 1 arguments give the size passed to the base. Radius, and so the drawn scale,
        /// comes from the base.
        /// </summary>
        public AtomPoint(Vector2 pos):base(pos, 1, 1, DoRespawn: true)
        {
            this.InfoTex = new InfoTexture(string.Empty, Utility.CreateCircle(32), tPosition: pos,
                                        scale: this.Radius * 2);

            
        }

        #endregion

        #region Draw
        /// <summary>
        /// Draws only the texture and does not call base.Draw.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
 	         this.InfoTex.Draw(gameTime);

        }
        #endregion
    }

    /// <summary>
    /// Obsolete background circle. It has no physics body and a fixed 0.5 scale.
    /// </summary>
    [Obsolete]
    public class AtomPointBackground : InfoTexture
    {
        public AtomPointBackground(Vector2 pos) : base(string.Empty, Utility.CreateCircle(32), tPosition: pos,scale:0.5f)
        {
            
        }
    }
}

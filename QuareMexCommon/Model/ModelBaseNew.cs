using System;
using Microsoft.Xna.Framework;
using FarseerPhysics.Dynamics;
using QuareMex.Component;

namespace QuareMex.Model
{
    /// <summary>
    /// Un modello con il suo body della fisica e una texture facoltativa.
    /// </summary>
    public class ModelBaseNew : ModelBaseCommon, IModelBaseCommon, IDisposable
    {
        public Body Body { get; set; }
        public InfoTexture InfoTex { get; set; }

        public virtual void Update(GameTime gameTime)
        { }

        public virtual void Draw(GameTime gameTime)
        { }

        /// <summary>
        /// The model owns its Body and disposes it. Repeated calls do nothing.
        /// </summary>
        public virtual void Dispose()
        {
            if (base.IsDisposed) { return; }
            if (this.Body != null) { this.Body.Dispose(); }
            base.IsDisposed = true;
        }
    }
}

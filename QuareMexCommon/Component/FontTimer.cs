/*
 * Updatable, drawable wrapper that advances its Timer each frame. Dispose marks it disposed and
 * drops its Font reference; after that, Update returns before touching the Timer or the base
 * update.
 */
using System;
using Microsoft.Xna.Framework;
using QuareMex.Support;

namespace QuareMex.Component
{
    public class FontTimer : BaseUpdateableDrawable, IDisposable
    {        
        FontInScreen Font;        
        public bool IsDisposed { get; private set; }
        public bool NoRefreshText;
        
        public QuareMex.Common.Timer Timer { get; private set; }

        #region Component

        public override void Update(GameTime gameTime)
        {           
            // Once disposed, neither the Timer nor base.Update runs again.
            if (this.IsDisposed) { return; }
            this.Timer.Update(gameTime);
            base.Update(gameTime);
        }

        #endregion

        #region IDisposable Member

        public void Dispose()
        {
            this.IsDisposed = true;
            if (this.Font != null)
            {
                this.Font = null;
            }
        }

        #endregion
    }
}

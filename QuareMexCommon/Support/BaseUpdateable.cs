using System;
using Microsoft.Xna.Framework;

namespace QuareMex.Support
{
    // Summary: Defines the base implementation of an updateable object.
    public class BaseUpdateable : IUpdateable
    {
        // Summary: Gets or sets a value indicating whether the update of a object should be performed.
        // Returns: true if the update should be called; otherwise, false.
        public bool Enabled { get; set; }
        /// <summary>
        /// Enabled starts false, and its setter never raises this event, so subscribers get no
        /// notice.
        /// </summary>
        public event EventHandler<EventArgs> EnabledChanged;

        // Summary: Updates the state of an object.
        // Parameters:
        //   gameTime: Time passed since the last call to Update.
        public virtual void Update(GameTime gameTime)
        {
            
        }

        // Summary: Gets or sets a value indicating the relative update order of this object in relation to other major game objects such as GameComponents and DrawableGameComponents.
        // Returns: The relative update order of the game component.
        public int UpdateOrder { get; set; }
        /// <summary>
        /// Likewise never raised when UpdateOrder is set; UpdateOrder starts at 0.
        /// </summary>
        public event EventHandler<EventArgs> UpdateOrderChanged;
    }
}

/*
 * Event data for a button click, carrying the player whose pad pressed the button; the value is
 * fixed at construction.
 */
using System;
using Microsoft.Xna.Framework;

namespace QuareMex.Controls
{
    public class ButtonEventArgs : EventArgs
    {
        public ButtonEventArgs(PlayerIndex playerIndex)
        {
            PlayerIndex = playerIndex;
        }

        public PlayerIndex PlayerIndex { get; private set; }
    }        
}

/*
 * A menu button drawn from two textures and two texts, where focus decides which ones are shown. A
 * containing Texture2dCompositeNew gives and removes focus through the internal Force methods and
 * fires Click through RaiseClick with the pressing player. The point test raises Click for player
 * one when a point lies inside a rectangle that extends right and down from its top-left corner,
 * in coordinates where Y grows upward. Draw does nothing while the button is invisible.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Component;
using QuareMex.Config;
using QuareMex.Camera2D;
using QuareMex.Model;

namespace QuareMex.Controls
{        
    public partial class ButtonForPad : ModelBase
    {
        #region Fields

        /// <summary>
        /// Subscribers receive the button as sender and the pressing player in the event args.
        /// </summary>
        public event EventHandler<ButtonEventArgs> Click;
        private bool _ispressed;
        private bool _ispressedButton;

        #endregion

        #region Constructor & Init

        /// <summary>
        /// Defaults to a focusable button that shows one layout pair at a time.
        /// </summary>
        public ButtonForPad(Texture2dBaseNew layout1, Texture2dBaseNew layout2, FontInScreen font1, FontInScreen font2)
            : this(layout1, layout2, font1, font2, false, TypeComportamentoTexture.Layout01OrLayout02)
        { }

        public ButtonForPad(Texture2dBaseNew layout1, Texture2dBaseNew layout2, FontInScreen font1, FontInScreen font2, bool noFocusable)
            : this(layout1, layout2, font1, font2, noFocusable, TypeComportamentoTexture.Layout01OrLayout02)
        { }

        public ButtonForPad(Texture2dBaseNew layout1, Texture2dBaseNew layout2, FontInScreen font1, FontInScreen font2,
            bool noFocusable, TypeComportamentoTexture typeComportamentoTexture)
        {
            this.Layout01 = layout1;
            this.Layout02 = layout2;

            this.Font01 = font1;
            this.Font02 = font2;

            // Texture2dCompositeNew refuses focus to a button with this set, so pad navigation
            // skips it.
            this.NoFocusable = noFocusable;

            this.TypeComportamentoTexture = typeComportamentoTexture;
        }

        #endregion

        #region Property Public

        public TypeComportamentoTexture TypeComportamentoTexture { get; private set; }
        public bool NoFocusable { get; set; }
        public String Name { get; set; }        
        public Texture2dBaseNew Layout01 { get; private set; }
        public Texture2dBaseNew Layout02 { get; private set; }
        public FontInScreen Font01 { get; private set; }
        public FontInScreen Font02 { get; private set; }
        /// <summary>
        /// Changed only by ForceFocus and ForceLostFocus, so focus is controlled by the containing
        /// composite.
        /// </summary>
        public bool IsFocused { get; private set; }

        #endregion

        #region Property Internal

        internal void ForceLostFocus()
        {
            this.IsFocused = false;
        }

        internal void ForceFocus()
        {
            this.IsFocused = true;
        }

        internal void RaiseClick(PlayerIndex playerIndex)
        {
            // With no subscribers, nothing happens.
            if (this.Click != null)
                this.Click(this, new ButtonEventArgs(playerIndex));
        }

        #endregion

        #region Support Method

        /// <summary>
        /// The rectangle's X and Y are treated as its top-left corner.
        /// </summary>
        private bool TestPointForRaiseEvent(Vector2 posMouse, Rectangle rect)
        {
            return this.TestPointForRaiseEvent(posMouse, new Vector2(rect.X, rect.Y), rect.Width, rect.Height);
        }

        private bool TestPointForRaiseEvent(Vector2 posMouse, Vector2 pos, float width, float height)
        {
            // For example, pos (10, 50), width 20 and height 30 cover X from 10 to 30 and Y from
            // 20 to 50; a point exactly on an edge counts as inside.
            if (pos.X <= posMouse.X && pos.X + width >= posMouse.X
                && pos.Y >= posMouse.Y && pos.Y - height <= posMouse.Y)
            {
                this.RaiseClick(PlayerIndex.One);
                return true;
            }
            return false;
        }

        #endregion        

        #region Method Public

        public override void Draw(GameTime gameTime)
        {
            // An invisible button draws nothing, and base.Draw is skipped as well.
            if (!base.Visible) { return; }

            // In this mode an unfocused button shows layout 1 and font 1, and a focused one shows
            // layout 2 and font 2. Any part that is null is skipped.
            if (this.TypeComportamentoTexture == TypeComportamentoTexture.Layout01OrLayout02)
            {
                if (!this.IsFocused)
                {
                    if (this.Layout01 != null) { this.Layout01.Draw(gameTime); }
                    if (this.Font01 != null) { this.Font01.Draw(gameTime); }
                }
                else if (this.IsFocused)
                {
                    if (this.Layout02 != null) { this.Layout02.Draw(gameTime); }
                    if (this.Font02 != null) { this.Font02.Draw(gameTime); }
                }

            }
            else if (this.TypeComportamentoTexture == TypeComportamentoTexture.Layout01AndLayout02)
            {
                // In this mode an unfocused button draws font 2 and then layout 2. A focused one
                // draws layout 1 and font 1, then layout 2 last, over the others.
                if (!this.IsFocused)
                {
                    if (this.Font02 != null) { this.Font02.Draw(gameTime); }
                    if (this.Layout02 != null) { this.Layout02.Draw(gameTime); }
                }
                else if (this.IsFocused)
                {
                    if (this.Layout01 != null) { this.Layout01.Draw(gameTime); }
                    if (this.Font01 != null) { this.Font01.Draw(gameTime); }
                    if (this.Layout02 != null) { this.Layout02.Draw(gameTime); }
                }
            }

            base.Draw(gameTime);
        }

        #endregion
    }
}

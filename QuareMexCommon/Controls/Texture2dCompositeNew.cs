/*
 * A menu layout that groups textures, texts, buttons and nested layouts, draws them in that order,
 * and drives its buttons from gamepad input. On each Update it checks all four pads; for each
 * connected pad, a fresh press of the D-pad or left stick moves focus among the buttons, and a
 * fresh press of A raises Click on the focused button. Nested layouts are updated afterwards.
 * Input comes from GamePadHelper.GamePadManager, which GamePadComponent refreshes each frame, so
 * current and previous states are one frame apart. The first visible frame after Visible changes
 * ignores input.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using QuareMex.Input.MultiTouch;
using QuareMex.Config;
using QuareMex.Component;
using QuareMex.Camera2D;
using QuareMex.Input.GamePad;

namespace QuareMex.Controls
{
    public partial class Texture2dCompositeNew : IDisposable
    {
        /// <summary>
        /// Axis used for navigation, Vertical by default; Both accepts either axis.
        /// </summary>
        private TypeNavigazionePad _typeNavigazionePad;
        /// <summary>
        /// Set only when Visible actually changes value, and cleared by the next visible Update.
        /// </summary>
        private bool _visibleIsChanged;        
        private bool _visible;        

        public Texture2dCompositeNew()
            : this(false)
        { }

        /// <summary>
        /// The parameterless constructor passes false, so a new layout starts hidden.
        /// </summary>
        public Texture2dCompositeNew(bool visible)
        {
            _visible = visible;
            _typeNavigazionePad = TypeNavigazionePad.Vertical;
            PadHelper = GamePadHelper.GamePadManager;
            ListFont = new List<FontInScreen>();
            ListButton = new List<ButtonForPad>();
            ListTexture2d = new List<Texture2dBaseNew>();
            ListCompositeComponent = new List<Texture2dCompositeNew>();
        }

        public TypeNavigazionePad TypeNavigazionePad
        {
            get { return _typeNavigazionePad; }
            set { _typeNavigazionePad = value; }
        }

        public object Tag { get; set; }
        public ButtonForPad CurrentButton { get; private set; }
        private GamePadHelper PadHelper { get; set; }
       
        public bool Visible
        {
            get { return _visible; }
            set
            {
                if (_visible != value)
                    _visibleIsChanged = true;
                _visible = value;
            }
        }

        public List<FontInScreen> ListFont { get; private set; }
        public List<ButtonForPad> ListButton { get; private set; }
        public List<Texture2dBaseNew> ListTexture2d { get; private set; }
        public List<Texture2dCompositeNew> ListCompositeComponent { get; private set; }

        #region Method Public

        public void PadHelperResetState()
        {
            PadHelper.ResetState();          
        }

        /// <summary>
        /// An index outside the list throws. A non-focusable or invisible button leaves focus where
        /// it was.
        /// </summary>
        public void SetFocusButton(int index)
        {
            SetCurrentButton(ListButton[index]);
        }

        /// <summary>
        /// Il pad sposta il fuoco tra i pulsanti, A li preme; nel frame in cui il layout appare l'input è ignorato.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            if (!Visible) { return; }
            // A change to hidden leaves the flag set until the layout is shown again, so the first
            // visible frame always returns here. That way a button still held from the frame the
            // layout appeared is not read as a new press.
            if (_visibleIsChanged)
            {
                _visibleIsChanged = false;
                return;
            }

            for (int i = 0; i < 4; i++)
            {
                GamePadStateHelper pad = PadHelper.GetPad(GetPlayerIndex(i));
                if (!pad.IsConnected) { continue; }

                GamePadState current = pad.CurrentState;
                GamePadState previous = pad.PreviousState;
                // Vertical is true for Vertical and Both; horizontal is true for Horizontal and
                // Both.
                bool vertical = _typeNavigazionePad != TypeNavigazionePad.Horizontal;
                bool horizontal = _typeNavigazionePad == TypeNavigazionePad.Horizontal || _typeNavigazionePad == TypeNavigazionePad.Both;

                // Down or right moves focus forward, and up or left moves it back. The else-if
                // allows at most one move per pad per frame.
                if ((vertical && IsNewPress(current, previous, Buttons.DPadDown, Buttons.LeftThumbstickDown)) ||
                    (horizontal && IsNewPress(current, previous, Buttons.DPadRight, Buttons.LeftThumbstickRight)))
                    MoveFocus(1);
                else if ((vertical && IsNewPress(current, previous, Buttons.DPadUp, Buttons.LeftThumbstickUp)) ||
                    (horizontal && IsNewPress(current, previous, Buttons.DPadLeft, Buttons.LeftThumbstickLeft)))
                    MoveFocus(-1);

                // The break stops later pads from clicking in the same frame. Nested layouts are
                // still updated because it only exits the pad loop.
                if (CurrentButton != null && current.IsButtonDown(Buttons.A) && previous.IsButtonUp(Buttons.A))
                {
                    CurrentButton.RaiseClick(GetPlayerIndex(i));
                    break;
                }
            }

            for (int i = 0; i < ListCompositeComponent.Count; i++)
                ListCompositeComponent[i].Update(gameTime);
        }

        /// <summary>
        /// Later lists draw over earlier ones, so buttons appear above textures and texts, and
        /// nested layouts above everything.
        /// </summary>
        public void Draw(GameTime gameTime)
        {
            if (!Visible) { return; }
            for (int i = 0; i < ListTexture2d.Count; i++)
                ListTexture2d[i].Draw(gameTime);
            for (int i = 0; i < ListFont.Count; i++)
                ListFont[i].Draw(gameTime);
            for (int i = 0; i < ListButton.Count; i++)
                ListButton[i].Draw(gameTime);
            for (int i = 0; i < ListCompositeComponent.Count; i++)
                ListCompositeComponent[i].Draw(gameTime);
        }

        /// <summary>
        /// The lists are only emptied; their items are not disposed here.
        /// </summary>
        public void Dispose()
        {
            ListFont.Clear();
            ListButton.Clear();
            ListTexture2d.Clear();
            ListCompositeComponent.Clear();
        }

        /// <summary>
        /// True when either button is down now but was up in the previous frame, so holding a
        /// button does not repeat.
        /// </summary>
        private static bool IsNewPress(GamePadState current, GamePadState previous, Buttons dpad, Buttons stick)
        {
            return (current.IsButtonDown(dpad) && previous.IsButtonUp(dpad)) || (current.IsButtonDown(stick) && previous.IsButtonUp(stick));
        }

        /// <summary>
        /// Passa al pulsante successivo (o precedente) che può prendere il fuoco, ricominciando dall'altro capo.
        /// </summary>
        private void MoveFocus(int direction)
        {
            // IndexOf gives -1 when there is no current button. With three buttons, moving forward
            // then lands on index 0 and moving back on index 1. From index 0, moving back wraps to
            // 2. The loop tries each position once, ending on the current button itself, and an
            // empty list skips it.
            int start = ListButton.IndexOf(CurrentButton);
            for (int step = 1; step <= ListButton.Count; step++)
            {
                // Adding Count before the second modulo turns a negative remainder into a valid
                // index; for example, -1 % 3 = -1 becomes 2.
                int index = ((start + direction * step) % ListButton.Count + ListButton.Count) % ListButton.Count;
                if (SetCurrentButton(ListButton[index])) { return; }
            }
        }

        /// <summary>
        /// Returns false without changing focus for a null, non-focusable or invisible button,
        /// which lets MoveFocus try the next one.
        /// </summary>
        private bool SetCurrentButton(ButtonForPad button)
        {
            if (button == null) { return false; }
            if (button.NoFocusable) { return false; }
            if (!button.Visible) { return false; }
            if (CurrentButton != null)
            {
                CurrentButton.ForceLostFocus();
            }

            CurrentButton = button;
            if (CurrentButton != null)
            {
                CurrentButton.ForceFocus();
            }

            return true;
        }

        /// <summary>
        /// Any index other than 0 to 3 falls back to player one.
        /// </summary>
        private PlayerIndex GetPlayerIndex(int index)
        {
            if (index == 0) { return PlayerIndex.One; }
            if (index == 1) { return PlayerIndex.Two; }
            if (index == 2) { return PlayerIndex.Three; }
            if (index == 3) { return PlayerIndex.Four; }
            return PlayerIndex.One;
        }
        
        #endregion

    }
}

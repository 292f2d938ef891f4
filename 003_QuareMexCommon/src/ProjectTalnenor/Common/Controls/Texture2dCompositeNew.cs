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
        private TypeNavigazionePad _typeNavigazionePad;
        private bool _visibleIsChanged;        
        private bool _visible;        

        public Texture2dCompositeNew()
            : this(false)
        { }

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

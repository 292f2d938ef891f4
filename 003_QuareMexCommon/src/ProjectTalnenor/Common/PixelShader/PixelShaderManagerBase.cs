using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Common;
using QuareMex.PixelShader.Effects;
using System.Xml.Serialization;
using QuareMex.PixelShader.SoftwareEffects;
using QuareMex.PixelShader.Base;

namespace QuareMex.PixelShader.Base
{
    public partial class PixelShaderManagerBase
    {
        protected Game Game;   
        
        protected PresentationParameters pp;    
        
        int currentIndex = 0;        
        public bool SetedRenderTarget { get; private set; }
        public BorderCircle BorderCircle { get; private set; }
        public ColorMultiple ColorMultiple { get; private set; }        
        public SoftwareEffects.Blur BlurSoft { get; private set; }
        public Effects.Blur Blur { get; private set; } 
        public Lights Lights { get; private set; }
        public LightManagerAtom LightsForAtom { get; private set; }
        public ColorKeyAlphaEffect ColorKeyAlpha { get; private set; }
        public RippleManager Ripples { get; private set; }
        public SmoothMagnifyManager SmoothMagnify { get; private set; }
        public ElectricManager Electric { get; private set; }

        #region Methods Public

        public void SetRenderNext()
        { this.SetRender(this.currentIndex + 1); }

        public RenderTarget2D GetRenderCurrent()
        {
            return this.GetRender(currentIndex);
        }

        public Texture2D GetRenderTex(int index)
        {
            return this.GetRender(index);
        }

        public Texture2D GetRenderTexCurrent()
        {
            return this.GetRenderTex(currentIndex);
        }

        #endregion
    }
}

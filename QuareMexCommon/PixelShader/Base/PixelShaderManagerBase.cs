/*
 * Owns a fixed array of full-screen render targets and one instance of each shader effect manager.
 * SetRender switches the graphics device to the target at an index, clears it (to transparent by
 * default) and remembers the index. SetRenderNext, GetRenderCurrent and GetRenderTexCurrent then
 * work relative to that index. The targets take the back buffer's size and formats at
 * construction.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Common;
using QuareMex.PixelShader.Effects;
using System.Xml.Serialization;
using QuareMex.PixelShader.SoftwareEffects;
using QuareMex.PixelShader.Base;

namespace QuareMex.PixelShader.Base
{
    /// <summary>
    /// Quanti render target servono al PixelShaderManagerBase.
    /// </summary>
    public static class MAX_SHADER_NUM
    {
        /// <summary>
        /// With this value there is a single render target, at index 0.
        /// </summary>
        public const int POST2D = 1;
    }

    public partial class PixelShaderManagerBase
    {
        protected Game Game;   
        
        /// <summary>
        /// Read in the constructor for the size and formats of the render targets.
        /// </summary>
        protected PresentationParameters pp;    
        
        /// <summary>
        /// Index of the last target set; it is 0 before any SetRender call.
        /// </summary>
        int currentIndex = 0;        
        /// <summary>
        /// Becomes true on the first SetRender call.
        /// </summary>
        public bool IsRenderTargetSet { get; private set; }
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

        RenderTarget2D[] renders;

        /// <summary>
        /// Crea gli effetti e maxShaderNum render target della misura del back buffer.
        /// </summary>
        public PixelShaderManagerBase(Game game, int maxShaderNum)
        {
            this.Game = game;
            this.pp = game.GraphicsDevice.PresentationParameters;
            this.renders = new RenderTarget2D[maxShaderNum];
            // A maxShaderNum of 0 gives an empty array, so any later index throws.
            for (int i = 0; i < renders.Length; i++)
                renders[i] = new RenderTarget2D(game.GraphicsDevice, pp.BackBufferWidth, pp.BackBufferHeight, false, pp.BackBufferFormat, pp.DepthStencilFormat);

            BorderCircle = new BorderCircle();
            ColorMultiple = new ColorMultiple();
            BlurSoft = new SoftwareEffects.Blur();
            Blur = new Effects.Blur();
            Lights = new Lights();
            LightsForAtom = new LightManagerAtom();
            ColorKeyAlpha = new ColorKeyAlphaEffect();
            Ripples = new RippleManager();
            SmoothMagnify = new SmoothMagnifyManager();
            Electric = new ElectricManager();
        }

        public void SetRender(int index)
        {
            SetRender(index, Color.Transparent);
        }

        public void SetRender(int index, Color clearColor)
        {
            // The device switches targets before clearing, so only the newly selected target is
            // cleared.
            Game.GraphicsDevice.SetRenderTarget(renders[index]);
            Game.GraphicsDevice.Clear(clearColor);
            currentIndex = index;
            IsRenderTargetSet = true;
        }

        public RenderTarget2D GetRender(int index)
        {
            return renders[index];
        }

        #region Methods Public

        /// <summary>
        /// Moves from the current index to the next one; for example, from 0 to 1. With POST2D's
        /// single target, index 1 does not exist, so this throws.
        /// </summary>
        public void SetRenderNext()
        { this.SetRender(this.currentIndex + 1); }

        public RenderTarget2D GetRenderCurrent()
        {
            return this.GetRender(currentIndex);
        }

        /// <summary>
        /// A RenderTarget2D is a Texture2D, so the target itself is returned and can be sampled as
        /// a texture.
        /// </summary>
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

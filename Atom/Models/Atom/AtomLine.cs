/*
 * Thin rectangular line with two looks: a plain tinted rectangle, and an electric look drawn as
 * four segments under an electric effect. StartElectric attaches an Electric and arms two one-shot
 * fades. Update starts the fade to transparent once the electric becomes active, and the fade to
 * white once its second part completes its reverse step. It then advances whichever fades are
 * running. DrawLineNormal copies the running fade's colour onto the rectangle before drawing, and
 * DrawLineElectric draws the segments with the electric's effect.
 */
using System;
using FarseerPhysics.Dynamics;
using Atom.Common;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Common;
using QuareMex.Component;
using QuareMex.Model;
using QuareMex.PixelShader.Effects;
using QuareMex.Support;

namespace Atom.Models.Atom
{
    [Obsolete]
    public class AtomLine : ModelBaseNoPhysics
    {
        /// <summary>
        /// One-shot triggers armed by StartElectric and cleared when their fade starts, so each
        /// fade runs once per StartElectric call.
        /// </summary>
        private bool canBeActiveColorToWhite;
        private bool canBeActiveColorToTransparent;
        private CustomCycleNew colorToWhite;
        private CustomCycleNew colorToTransparent;
        public bool Bordo;

        /// <summary>
        /// Shared 16x16 grey texture, created by the first instance and reused by all later ones.
        /// </summary>
        public static Texture2D texDynamic;

        public Electric Electric {
            get;
            private set;
        }

        public InfoTexture[] InfoTexE;

        public AtomLine(Vector2 pos, float w, float h) : base(pos, w, h)
        {
            if (texDynamic == null)
            {
                texDynamic = Utility.CreateRectangle(new Color(200, 200, 200, 255), 16, 16);
            }
            this.InfoTex = new InfoTexture(null, texDynamic, null, w, h, pos);
            Vector4 finalColor = new Vector4(255f, 255f, 255f, 255f);
            this.colorToWhite = new CustomCycleNew(false, new Vector4(0f, 0f, 0f, 0f), finalColor, null, 1000, 0, 0);
            this.colorToTransparent = new CustomCycleNew(false, finalColor, new Vector4(0f, 0f, 0f, 0f), null, 1000, 0, 0);
            this.InfoTexE = new InfoTexture[4];
            int l = 4;
            // Splits the line into four equal segments along its longer side; a square line, with
            // w equal to h, takes the vertical branch. For w 220 the segments are 55 long, centred
            // at -82.5, -27.5, 27.5 and 82.5 from pos.X. For h 110 they are 27.5 long, centred at
            // ±13.75 and ±41.25 from pos.Y, and rotated 90 degrees.
            for (int num = 0; num < l; num++)
            {
                if (w > h)
                {
                    Vector2 pos2 = default(Vector2);
                    pos2.X = pos.X - w / 2f + (w / l * (num + 1) - w / l / 2f);
                    pos2.Y = pos.Y;
                    this.InfoTexE[num] = new InfoTexture(null, texDynamic, null, w / l, 20f, pos2);
                }
                else
                {
                    Vector2 pos3 = default(Vector2);
                    pos3.X = pos.X;
                    pos3.Y = pos.Y - h / 2f + (h / l * (num + 1) - h / l / 2f);
                    this.InfoTexE[num] = new InfoTexture(null, texDynamic, null, h / l, 20f, pos3);
                    this.InfoTexE[num].InitializeGradoRealeDiRotazione(90f);
                }
            }
        }
        public void StartElectric(Electric electric)
        {
            this.Electric = electric;
            this.canBeActiveColorToTransparent = true;
            this.canBeActiveColorToWhite = true;
        }
        /// <summary>
        /// Counts as started only while an Electric is set and reports IsActive; the running and
        /// ending checks below build on this.
        /// </summary>
        public bool IsStartingElectric()
        {
            if (this.Electric != null && this.Electric.IsActive())
            {
                return true;
            }
            return false;
        }
        public bool IsRunningElectric()
        {
            if (this.IsStartingElectric() && this.Electric.GetFirst().IsStepCompleted())
            {
                return true;
            }
            return false;
        }
        public bool IsEndingElectric()
        {
            if (this.IsStartingElectric() && this.Electric.GetSecond().IsStepReverseCompleted())
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns true only once after StartElectric, the first time the electric is active, and
        /// clears the flag as it does so.
        /// </summary>
        private bool IsStartColorToTransparent()
        {
            if (this.IsStartingElectric() && this.canBeActiveColorToTransparent)
            {
                this.canBeActiveColorToTransparent = false;
                return true;
            }
            return false;
        }
        private bool IsStartColorToWhite()
        {
            if (this.IsEndingElectric() && this.canBeActiveColorToWhite)
            {
                this.canBeActiveColorToWhite = false;
                return true;
            }
            return false;
        }

        public override void Update(GameTime gameTime)
        {
            // Each trigger is checked before its fade is advanced, so a fade started in this frame
            // already advances in the same frame.
            if (this.IsStartColorToTransparent())
            {
                this.colorToTransparent.ReActive();
            }
            if (this.colorToTransparent.IsActive.Value)
            {
                this.colorToTransparent.Update(gameTime);
            }
            if (this.IsStartColorToWhite())
            {
                this.colorToWhite.ReActive();
            }
            if (this.colorToWhite.IsActive.Value)
            {
                this.colorToWhite.Update(gameTime);
            }
            base.Update(gameTime);
        }

        public void DrawLineNormal(GameTime gameTime)
        {
            // The transparent fade takes precedence when both are running. With neither running,
            // the colour keeps its last value.
            if (this.colorToTransparent.IsActive.Value)
            {
                this.InfoTex.Color.R = (byte)this.colorToTransparent.CurrentFinalValue.X;
                this.InfoTex.Color.G = (byte)this.colorToTransparent.CurrentFinalValue.Y;
                this.InfoTex.Color.B = (byte)this.colorToTransparent.CurrentFinalValue.Z;
                this.InfoTex.Color.A = (byte)this.colorToTransparent.CurrentFinalValue.W;
            }
            else if (this.colorToWhite.IsActive.Value)
            {
                this.InfoTex.Color.R = (byte)this.colorToWhite.CurrentFinalValue.X;
                this.InfoTex.Color.G = (byte)this.colorToWhite.CurrentFinalValue.Y;
                this.InfoTex.Color.B = (byte)this.colorToWhite.CurrentFinalValue.Z;
                this.InfoTex.Color.A = (byte)this.colorToWhite.CurrentFinalValue.W;
            }
            this.InfoTex.Draw(gameTime);
        }

        public void DrawLineElectric(GameTime gameTime)
        {
            // StartElectric must have set Electric before this runs. Each segment gets its own
            // begin and end pair with the electric's effect.
            for (int num = 0; num < this.InfoTexE.Length; num++)
            {
                GameManager2D.Instance.BeginSpriteBatchWorld(this.Electric.GetEffect());
                this.InfoTexE[num].Draw(gameTime);
                GameManager2D.Instance.EndSpriteBatch();
            }
        }
    }
}

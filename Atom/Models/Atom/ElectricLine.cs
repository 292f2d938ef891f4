/*
 * Builds an electric barrier as a row of textured segments along the longer side of a physics
 * rectangle, drawn with the effect of an Electric instance taken from the pixel shader manager.
 * Update ties the physics body to the effect's phase: enabled once its first step completes,
 * disabled when it ends or is inactive. Draw renders every segment inside one world sprite batch
 * using that effect.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Component;
using QuareMex.Common;
using QuareMex.Model;
using QuareMex.Support;
using QuareMex.PixelShader.Effects;
using QuareMex.Controls;

namespace Atom.Models.Atom
{
    [Obsolete]
    public class ElectricLine: ModelBaseRectangleNew
    {
        private int MoltiplicatoreHeightForEffect;

        private Vector2 startPoint = new Vector2(), endPoint = new Vector2();

        /// <summary>
        /// Shared by all instances and created by the first constructor only: a 16x16 light gray
        /// square that every segment stretches.
        /// </summary>
        private static Texture2D texDynamic;

        public Electric Electric { get; private set; }

        public InfoTexture[] InfoTexE;

        
        public ElectricLine(TypeMoveElectric typeMove, Vector2 pos, float w, float h, 
                parametersForCustomCycleNew color, parametersForCustomCycleNew height, int moltiplicatoreHeightForEffect)
            : base(pos, w, h)
        {
            if (texDynamic == null)
                texDynamic = Utility.CreateRectangle(new Color(200, 200, 200, 255), 16, 16);

            this.MoltiplicatoreHeightForEffect = moltiplicatoreHeightForEffect;

            Electric = GameManager2D.Instance.PixelShaderManager.Electric.Active(this.Body.Position, color, height);

            // A line wider than tall is split into six segments along X; otherwise into four along
            // Y, each rotated 90 degrees.
            if (w > h)
            {
                #region width : height
                int num = 6;
                InfoTexE = new InfoTexture[num];
                for (int i = 0; i < num; i++)
                {
                    Vector2 posSeg = new Vector2();
                    // Each segment is centred in its slice: for w = 120 the slices are 20 wide, so
                    // i = 0 lands at pos.X - 50 and i = 5 at pos.X + 50.
                    posSeg.X = pos.X - w / 2f + (w / num * (i + 1) - w / num / 2f);
                    posSeg.Y = pos.Y;

                    // Segment length is w/num, and thickness is h scaled by
                    // MoltiplicatoreHeightForEffect.
                    InfoTexE[i] = new InfoTexture(null, texDynamic, null, w / num, h * MoltiplicatoreHeightForEffect, posSeg);
                }
                #endregion
            }
            else
            {
                #region width : height
                int num = 4;
                InfoTexE = new InfoTexture[num];
                for (int i = 0; i < num; i++)
                {
                    Vector2 posSeg = new Vector2();
                    posSeg.X = pos.X;
                    posSeg.Y = pos.Y - h / 2f + (h / num * (i + 1) - h / num / 2f);

                    // Before the 90-degree rotation the segment's length is h/num and its
                    // thickness is w scaled by the multiplier.
                    InfoTexE[i] = new InfoTexture(null, texDynamic, null, h / num, w * MoltiplicatoreHeightForEffect, posSeg);
                    InfoTexE[i].InitializeGradoRealeDiRotazione(90);
                }
                #endregion
            }

            QuareMex.ServiceManager.Mng.GetService<Common.PhysicsDefinition>().SetPhysicsProperty(base.Body, this);
        }

        public bool IsStartingElectric()
        {
            if (Electric != null && Electric.IsActive())
                return true;
            return false;
        }

        public bool IsRunningElectric()
        {
            if (IsStartingElectric() && Electric.GetFirst().IsStepCompleted())
                return true;
            return false;

        }
        public bool IsEndingElectric()
        {
            if (IsStartingElectric() && Electric.GetSecond().IsStepReverseCompleted())
                return true;
            return false;

        }

        public override void Dispose()
        {
            Electric = null;

            base.Dispose();
        }

        public override void Update(GameTime gameTime)
        {
            
            // When the effect is active, its first step is not yet completed and it is not ending,
            // neither branch runs and Enabled keeps its previous value.
            if (IsEndingElectric() || !IsStartingElectric())
                base.Body.Enabled = false;
            else if (IsRunningElectric())
                base.Body.Enabled = true;

            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            GameManager2D.Instance.BeginSpriteBatchWorld(Electric.GetEffect());
            for (int i = 0; i < InfoTexE.Length; i++)
            {
                InfoTexE[i].Draw(gameTime);
            }
            GameManager2D.Instance.EndSpriteBatch();
            
        }

    }
}

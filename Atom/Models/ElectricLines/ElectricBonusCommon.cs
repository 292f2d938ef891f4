/*
 * Abstract base for a bonus pickup: a small 20x1 physics rectangle drawn with an electric shader
 * glow. The constructor registers physics properties, picks the glow colour from the bonus type
 * and requests an electric effect. If an effect is granted, it turns the body to a random angle
 * and pushes it with a random force. Update disposes the bonus once it has no effect, and Dispose
 * stops the effect's cycles before the base disposal. ElectricBonusPowerUp is the concrete PowerUp
 * variant.
 */
using QuareMex.Model;
using Microsoft.Xna.Framework;
using Atom.Common;
using QuareMex.Component;
using QuareMex.Particles;
using QuareMex.Common;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Support;
using QuareMex.PixelShader.Effects;

namespace Atom.Models.ElectricLines
{
    /// <summary>
    /// Base Bonus
    /// </summary>
    public abstract class ElectricBonusCommon : ModelBaseRectangleNew
    {
        TypeBonus TypeBonus;
        /// <summary>
        /// The glow is drawn this many times taller than the body, so the 20x1 body gets a 20x10
        /// glow texture.
        /// </summary>
        int MoltiplicatoreHeightForEffect = 10;

        #region Electric
        static Texture2D texDynamic;
        InfoTexture InfoTexE;
        Electric Electric;
        bool first;
        #endregion

        public ElectricBonusCommon(TypeBonus typeBonus)
            : base(new Vector2(0, 0), 20, 1)
        {
            QuareMex.ServiceManager.Mng.GetService<global::Atom.Common.PhysicsDefinition>().SetPhysicsProperty(Body, this);

            this.TypeBonus = typeBonus;

            #region Electric define
            // Alpha starts at 1 and each type sets its own channels: PowerUp red and green
            // (1,1,0,1), Explosion blue, Bomb green; any other type keeps (0,0,0,1).
            Vector4 colors = new Vector4(0, 0, 0, 1);

            if (this.TypeBonus == TypeBonus.PowerUp)
            {
                colors.X = 1;
                colors.Y = 1;
            }
            else if (this.TypeBonus == TypeBonus.Explosion)
            {
                colors.Z = 1;
            }
            else if (this.TypeBonus == TypeBonus.Bomb)
            {
                colors.Y = 1;
            }

            if (texDynamic == null)
                texDynamic = QuareMex.Common.Utility.CreateRectangle(new Color(200, 200, 200, 255), 16, 16);

            InfoTexE = new InfoTexture(null, texDynamic, null, Width, Height * MoltiplicatoreHeightForEffect, null);

            first = true;
            // The begin cycle goes from a zero vector to the chosen colour, and the end cycle runs
            // from 0 to 0.3.
            parametersForCustomCycleNew BeginCustomCycle = new parametersForCustomCycleNew(true, BehaviorCustomCycle.Nulla, new Vector4(0, 0, 0, 0), colors, 2000, 0, 0);
            parametersForCustomCycleNew EndCustomCycle = new parametersForCustomCycleNew(true, BehaviorCustomCycle.Nulla, 0, 0.3f, 3000, 0, 0);

            Electric = GameManager2D.Instance.PixelShaderManager.Electric.Active(Body.Position, BeginCustomCycle, EndCustomCycle);

            // Active can return null; the bonus then gets no motion, and its first Update disposes
            // it.
            if (Electric != null)
            {
                #region AppliedForce
                Vector2 forceApplied = new Vector2();
                Vector2 forcePosition = new Vector2();
                // Force components are random in [-1,1] and scaled by 20000 when applied, giving a
                // random push direction and strength.
                forceApplied.X = Utility.RandomBetween(-1, 1);
                forceApplied.Y = Utility.RandomBetween(-1, 1);
                forcePosition.X = Utility.RandomBetween(-100, 100);
                forcePosition.Y = Utility.RandomBetween(-100, 100);

                base.Body.Rotation = MathHelper.ToRadians(Utility.RandomBetween(0, 360));
                base.Body.ApplyForce(forceApplied * 20000);
                #endregion
            }
            #endregion
        }

        public override void Update(GameTime gameTime)
        {
            // A bonus without an effect has nothing to show, so it disposes itself; base.Update
            // still runs afterwards.
            if (Electric == null)
            {
                if (!IsDisposed)
                    this.Dispose();
            }

            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            if (IsDisposed)
                return;

            if (Electric == null)
                return;

            // Drawing waits until the effect reports its first update.
            if (!Electric.MakeFirstUpdate)
                return;

            #region draw Electric
            // The glow gets its own world batch using the effect's shader, follows the body's
            // position and rotation, and is drawn before the base model.
            GameManager2D.Instance.BeginSpriteBatchWorld(Electric.GetEffect());

            InfoTexE.Draw(gameTime, Body.Position, Body.Rotation);

            GameManager2D.Instance.EndSpriteBatch();
            #endregion

            base.Draw(gameTime);
        }

        public override void Dispose()
        {
            // Clearing the reference after disabling the cycles makes a repeated Dispose skip this
            // step.
            if (Electric != null)
            {
                Electric.DisableCycles();
                Electric = null;
            }

            base.Dispose();
        }
    }

    public class ElectricBonusPowerUp : ElectricBonusCommon
    {
        public ElectricBonusPowerUp()
            : base(TypeBonus.PowerUp)
        {
        }
    }
}

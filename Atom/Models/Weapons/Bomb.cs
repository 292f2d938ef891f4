/*
 * Expanding circular blast with a fixed lifetime that reports whether a point lies inside it. The
 * bomb type sets the lifetime and maximum radius: Normal 600 ms and 90, Small 500 ms and 60. A
 * timer runs for that lifetime. Each Update advances the timer, disposes the bomb when it reaches
 * zero, and otherwise scales the diameter by the timer's GetUnity value. CheckEnemy tests against
 * that diameter, and Draw dims the colour by GetUnityReverse.
 */
using System;
using QuareMex.Common;
using QuareMex.Component;
using QuareMex.Support;
using Microsoft.Xna.Framework;

namespace Atom.Models.Weapons
{
    public class Bomb : BaseUpdateableDrawable, IDisposable
    {
        Vector2 Position;
        int Millisecond;
        float RadiusBomb;
        InfoTexture itexBomb;

        #region Timer
        QuareMex.Common.Timer Timer;
        #endregion

        /// <summary>
        /// Stays zero until the first Update, so an earlier CheckEnemy only matches a point exactly
        /// at the centre.
        /// </summary>
        float realDiameter;

        public Bomb(TypeBomb typeBomb, Vector2 position)
        {
            this.Position = position;

            this.itexBomb = new InfoTexture("TEX\\player\\bomb");

            #region Timer Define
            if (typeBomb == TypeBomb.Normal)
            {
                Millisecond = 600;
                RadiusBomb = 90;
            }
            else if (typeBomb == TypeBomb.Small)
            {
                Millisecond = 500;
                RadiusBomb = 60;
            }

            Timer = new QuareMex.Common.Timer(0, 0, Millisecond);
            #endregion
        }

        public bool IsDisposed
        {
            get;
            private set;
        }

        public bool CheckEnemy(Vector2 positionEnemy)
        {
            if (this.IsDisposed)
                return false;

            // Compares against half the current diameter, so a point on the edge counts as a hit.
            if (Vector2.Distance(Position, positionEnemy) <= realDiameter / 2)
            {
                return true;
            }

            return false;
        }

        public override void Update(GameTime gameTime)
        {
            if (IsDisposed)
                return;

            Timer.Update(gameTime);
            if (Timer.IsZero())
            {
                this.Dispose();

                return;                
            }

            // Example: a Normal bomb with GetUnity returning 0.5 gets a diameter of 0.5 * 90 * 2 =
            // 90.
            realDiameter = Timer.GetUnity() * RadiusBomb * 2;

            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            if (IsDisposed)
                return;

            Color color = itexBomb.Color;
            color *= Timer.GetUnityReverse();

            itexBomb.Draw(gameTime, Position, color, 0, realDiameter, realDiameter, 0);
            // The texture is drawn a second time, 5 units smaller, with the same colour and
            // centre.
            itexBomb.Draw(gameTime, Position, color, 0, realDiameter - 5, realDiameter - 5, 0);
        }

        public void Dispose()
        {
            // Set first so that later Update, Draw and CheckEnemy calls return at once; a second
            // Dispose is harmless because the timer is null-checked.
            this.IsDisposed = true;

            if (Timer != null)
            {
                Timer.Dispose();
                Timer = null;
            }
        }
    }
}

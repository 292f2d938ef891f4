/*
 * Builds a composite enemy from one core atom and nine ring atoms welded to it; the circle type
 * picks the ring colour, the core speed and a countdown. On each countdown expiry, Mom raises
 * NewEnemy with a fresh AtomLittleSuperSpeed and restarts the timer. After its countdown,
 * Explosive starts hiding, then dies and disposes itself. Mom and Explosive cores are pinned by a
 * joint made on their first Update and pushed by a constant sideways force applied off centre.
 * Hits that leave the enemy dead raise RaiseExplosion.
 */
using System;
using Microsoft.Xna.Framework;
using FarseerPhysics.Dynamics.Joints;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using QuareMex.Support;
using QuareMex.Model;
using QuareMex.Common;

namespace Atom.Enemies.Enemy
{
    public abstract class AtomCircleBase : EnemyComposite
    {
        protected TypeCircle Type;
        protected Timer Timer;

        // evento per aggiungere un nuovo nemico al gioco
        public event EventHandler NewEnemy;
        public event EventHandler RaiseExplosion;

        private Vector2 coreForce;
        private Vector2 pointForce;
        private FixedDistanceJoint joint;

        public AtomCircleBase(TypeCircle type)
            : base(8f, 500, 40f, 6f, 400, 500)
        {
            Type = type;
            Vector2 pos;
            float radiusCore = 2.5f;
            float radiusRing = 2f;
            ColorAtom colorCore = ColorAtom.None;
            ColorAtom colorRing = ColorAtom.Orange;
            float distance = 5;

            switch (Type)
            {
                case TypeCircle.Normal: colorRing = ColorAtom.Orange; break;
                // Mom and Explosive get a Timer and zero speed; Normal keeps Timer null, and
                // Update never reads Timer for it.
                case TypeCircle.Mom: Speed = 0f; colorRing = ColorAtom.DarkBlue; Timer = new Timer(0, 0, 1000); break;
                case TypeCircle.Explosive: Speed = 0f; colorRing = ColorAtom.DarkRed; Timer = new Timer(0, 10, 0); break;
            }

            // Only the Normal core gets the composite's Speed; every other type's core is created
            // with 0.
            if (Type == TypeCircle.Normal)
            {
                pos = new Vector2(0f);
                ListAtom.Add(new EnemySingle(colorCore, 0f, false, pos, radiusCore, Speed, LimitSpeed, MoltiplicatoreForza, MillisecondTransVisible, MillisecondTransHide));
            }   
            else
            {
                pos = new Vector2(0f);
                ListAtom.Add(new EnemySingle(colorCore, 0f, false, pos, radiusCore, 0f, LimitSpeed, MoltiplicatoreForza, MillisecondTransVisible, MillisecondTransHide));
            }


            int numAtomOrange = 9;
            // 360 / 9 is exactly 40 in integer division, so the ring atoms sit at 0, 40, ..., 320
            // degrees, 5 units from the core.
            float rotation = (360 / numAtomOrange);
            float startRotation = 0f;
            for (int i = 0; i < numAtomOrange; i++)
            {
                pos = World2DExtend.AngleDegreesToVector(startRotation) * distance;
                var item = new EnemySingle(colorRing, 0f, false, pos, radiusRing, 0f, LimitSpeed, MoltiplicatoreForza, MillisecondTransVisible, MillisecondTransHide);
                item.EnemyDefault.Body.Mass = .5f;

                // The weld ties each ring atom rigidly to the core body (ListAtom[0]), so the ring
                // moves with any force applied to the core.
                JointFactory.CreateWeldJoint(GameManager2D.Instance.PhysicsManager.World, ListAtom[0].EnemyDefault.Body, item.EnemyDefault.Body, new Vector2(0));
                
                ListAtom.Add(item);
                startRotation += rotation;
            }

            if (Type != TypeCircle.Normal)
            {
                // Whatever Next returns, the sign test maps non-negative values to +25 and
                // negative ones to -25, so the push is always 25 units left or right.
                coreForce.X = Utility.Random.Next(-1, 1);
                if (coreForce.X >= 0)
                    coreForce.X = 1f;
                else if (coreForce.X < 0)
                    coreForce.X = -1f;
                coreForce.X *= 25f;
            }

            // imposto i dati da associare al body
            ArrangeUserDataBody();
        }

        public override void Update(GameTime gameTime, Vector2 followPoint)
        {
            if (IsDisposed)
                return;

            if ((Type == TypeCircle.Mom)|| (Type == TypeCircle.Explosive))
            {
                // Returning here also skips base.Update for this frame.
                if (Timer == null)
                    return;

                Timer.Update(gameTime);

                if (Timer.IsZero())
                {
                    if (Type == TypeCircle.Mom)
                    {
                        if (NewEnemy != null)
                        {
                            // The new enemy is passed as the event sender and starts at the core's
                            // current position; the listener is expected to add it to the game.
                            var e = new AtomLittleSuperSpeed();
                            e.EnemyDefault.Body.Position = ListAtom[0].EnemyDefault.Body.Position;
                            NewEnemy(e, new EventArgs());
                        }

                        // reset del timer
                        Timer.Reset();
                    }
                    else if (Type == TypeCircle.Explosive)
                    {
                        // The Timer is not reset here, so this branch runs on every frame after
                        // expiry. The first such frame starts the hide transition; a later frame,
                        // once the enemy is hidden, kills and disposes it and returns before
                        // base.Update.
                        if (IsHide())
                        {      
                            Life = 0f;
                            IsDead = true;
                            Dispose();
                            return;
                        }
                        else if(!IsHiding())
                        {
                            StartTransactionForHide();                            
                        }               
                    }
                }

                // The joint is built lazily on the first Update, so it anchors the core where it
                // stands at that time, for example after ArrangePosition. pointForce is then fixed
                // 20 units above that spot.
                if (joint == null)
                {
                    joint = JointFactory.CreateFixedDistanceJoint(GameManager2D.Instance.PhysicsManager.World, ListAtom[0].EnemyDefault.Body, new Vector2(0), ListAtom[0].EnemyDefault.Body.Position);
                    pointForce = ListAtom[0].EnemyDefault.Body.Position;   
                    pointForce.Y += 20;
                }
                // A horizontal force applied at a point above the pinned core produces torque on
                // it every frame.
                ListAtom[0].EnemyDefault.Body.ApplyForce(coreForce, pointForce);
            }

            base.Update(gameTime, followPoint);
        }

        /// <summary>
        /// The core goes to position, and each ring atom (index 1 onward) is placed on a circle of
        /// radius 10 around it, one angle step further than the previous atom.
        /// </summary>
        public override void ArrangePosition(Vector2 position)
        {
            float distance = 10;
            float startRotation = 0;
            float rotation = (360 / ListAtom.Count - 1);

            ListAtom[0].EnemyDefault.Body.Position = position;
            for (int i = 1; i < ListAtom.Count; i++)
            {
                ListAtom[i].EnemyDefault.Body.Position = World2DExtend.GetPointFromStartPoint(position, distance, startRotation);
                startRotation += rotation;
            }
        }

        /// <summary>
        /// The core body's position stands for the whole enemy.
        /// </summary>
        public override Vector2 GetPosition()
        {
            return ListAtom[0].EnemyDefault.Body.Position;
        }

        public override void Impatto(float reducePower, Body body)
        {
            // The base handles the hit first, so IsDead already reflects this impact when the
            // event check runs.
            base.Impatto(reducePower, body);

            if (IsDead && (RaiseExplosion != null))
                RaiseExplosion(this, new EventArgs());
        }

        public override void ImpattoBomb()
        {
            base.ImpattoBomb();

            if (IsDead && (RaiseExplosion != null))
                RaiseExplosion(this, new EventArgs());
        }

        /// <summary>
        /// Timer is set to null after disposal, so a later Update on a Mom or Explosive returns at
        /// the null check.
        /// </summary>
        public override void Dispose()
        {
            if (Timer != null)
                Timer.Dispose();
            Timer = null;

            base.Dispose();
        }

    }

    public class AtomCircle : AtomCircleBase
    {
        public AtomCircle() :
            base(TypeCircle.Normal)
        {
        }
    }

    public class AtomCircleMom : AtomCircleBase
    {
        public AtomCircleMom() :
            base(TypeCircle.Mom)
        {
        }
    }

    public class AtomCircleExplosive : AtomCircleBase
    {
        public AtomCircleExplosive() :
            base(TypeCircle.Explosive)
        {
        }
    }
}

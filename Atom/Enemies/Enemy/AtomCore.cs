/*
 * Builds a core enemy: one dark blue core atom ringed by eleven blue contour atoms. Each contour
 * atom is tied to the core by a slider joint that lets their distance range from 4.0 to 4.5.
 * ArrangePosition stacks every atom on one point and the joints spread them out. Damage goes to
 * the atom whose body was hit. A core hit that kills it marks the whole enemy dead and plays a
 * death sound. A contour atom that dies is disposed and dropped from the list. The enemy's
 * position is read from the core.
 */
using System;
using Microsoft.Xna.Framework;

#region Using Statements
using FarseerPhysics.Dynamics;
using QuareMex;
using QuareMex.Support;
using FarseerPhysics.Factories;
using QuareMex.Sounds;
#endregion

namespace Atom.Enemies.Enemy
{
    public class AtomCore : EnemyComposite
    {
        public AtomCore()
            : base(0f, 1000f, 40f, 6f, 400, 500)
        {
            float radiusContour = 1.35f;
            float minLength = 4.0f;
            float maxLength = 4.5f;

            ColorAtom colorCore = ColorAtom.DarkBlue;
            ColorAtom colorContour = ColorAtom.Blue;

            // The core must stay at index 0, because the joint loop, Impatto and GetPosition all
            // treat index 0 as the core.
            ListAtom.Add(new EnemySingle(colorCore, 1f, Vector2.Zero, 2.5f, Speed, LimitSpeed, MoltiplicatoreForza, MillisecondTransVisible, MillisecondTransHide));

            // Contour atoms use a different EnemySingle overload and pass 0 where the core passes
            // Speed.
            ListAtom.Add(new EnemySingle(colorContour, 3, true, Vector2.Zero, radiusContour, 0, LimitSpeed, MoltiplicatoreForza, MillisecondTransVisible, MillisecondTransHide));
            ListAtom.Add(new EnemySingle(colorContour, 3, true, Vector2.Zero, radiusContour, 0, LimitSpeed, MoltiplicatoreForza, MillisecondTransVisible, MillisecondTransHide));
            ListAtom.Add(new EnemySingle(colorContour, 3, true, Vector2.Zero, radiusContour, 0, LimitSpeed, MoltiplicatoreForza, MillisecondTransVisible, MillisecondTransHide));
            ListAtom.Add(new EnemySingle(colorContour, 3, true, Vector2.Zero, radiusContour, 0, LimitSpeed, MoltiplicatoreForza, MillisecondTransVisible, MillisecondTransHide));
            ListAtom.Add(new EnemySingle(colorContour, 3, true, Vector2.Zero, radiusContour, 0, LimitSpeed, MoltiplicatoreForza, MillisecondTransVisible, MillisecondTransHide));
            ListAtom.Add(new EnemySingle(colorContour, 3, true, Vector2.Zero, radiusContour, 0, LimitSpeed, MoltiplicatoreForza, MillisecondTransVisible, MillisecondTransHide));
            ListAtom.Add(new EnemySingle(colorContour, 3, true, Vector2.Zero, radiusContour, 0, LimitSpeed, MoltiplicatoreForza, MillisecondTransVisible, MillisecondTransHide));
            ListAtom.Add(new EnemySingle(colorContour, 3, true, Vector2.Zero, radiusContour, 0, LimitSpeed, MoltiplicatoreForza, MillisecondTransVisible, MillisecondTransHide));
            ListAtom.Add(new EnemySingle(colorContour, 3, true, Vector2.Zero, radiusContour, 0, LimitSpeed, MoltiplicatoreForza, MillisecondTransVisible, MillisecondTransHide));
            ListAtom.Add(new EnemySingle(colorContour, 3, true, Vector2.Zero, radiusContour, 0, LimitSpeed, MoltiplicatoreForza, MillisecondTransVisible, MillisecondTransHide));
            ListAtom.Add(new EnemySingle(colorContour, 3, true, Vector2.Zero, radiusContour, 0, LimitSpeed, MoltiplicatoreForza, MillisecondTransVisible, MillisecondTransHide));

           // The bound of 11 is fixed to match the eleven contour atoms added above. Adding or
           // removing one needs this bound changed, or an atom is left unjointed or the index runs
           // past the list.
           for (int i = 1; i <= 11; i++)
	        {
                FarseerPhysics.Factories.JointFactory.CreateSliderJoint(GameManager2D.Instance.PhysicsManager.World,
                    ListAtom[0].EnemyDefault.Body, ListAtom[i].EnemyDefault.Body,
                    Vector2.Zero, Vector2.Zero, minLength, maxLength);
	        }
            
            //Associazione tra Body e UserData
            ArrangeUserDataBody();
        }

        /// <summary>
        /// Adds nothing to the base update.
        /// </summary>
        public override void Update(GameTime gameTime, Vector2 followPoint)
        {
            base.Update(gameTime, followPoint);
        }

        public override void ArrangePosition(Vector2 position)
        {
            // Every atom starts on the same point, and the joints' 4.0 minimum length pushes the
            // contour atoms out to the ring.
            for (int i = 0; i < ListAtom.Count; i++)
                ListAtom[i].EnemyDefault.Body.Position = position;
        }
        
        public override void Impatto(float reducePower, Body bodyEnemy)
        {
            // A value of -1 means no contour atom is to be removed. The removal happens after the
            // loop, so the list is not changed while it is being indexed.
            int indexEnemy = -1;
            for (int i = 0; i < ListAtom.Count; i++)
            {
                if(ListAtom[i].EnemyDefault.Body.Equals(bodyEnemy))
                {
                    ListAtom[i].Impatto(reducePower, bodyEnemy);

                    // When the core dies, only the IsDead flag is set, and the contour atoms stay
                    // in the list.
                    if (i == 0 && ListAtom[i].IsDead)
                    {
                        IsDead = true;

                        ServiceManager.Mng.GetService<AudioManagerBase>().PlaySound("MorteEnemy");

                        break;
                    }
                    else if (i > 0 && ListAtom[i].IsDead)
                    {
                        // For example, if the atom at index 5 dies, it is removed below and the
                        // later atoms shift down by one. Index 0 stays the core.
                        indexEnemy = i;
                    }
                    break;
                }
            }
            if (indexEnemy >= 0) { ListAtom[indexEnemy].Dispose(); ListAtom.RemoveAt(indexEnemy); }
        }

        public override Vector2 GetPosition()
        {
            // Reads the core's position, which depends on the core never being removed from index
            // 0.
            return ListAtom[0].EnemyDefault.Body.Position;
        }
    }
}

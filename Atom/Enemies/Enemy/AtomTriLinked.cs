/*
 * Builds a triangle enemy of three smaller green atoms whose three pairwise slider joints use
 * joinDistance as both their minimum and maximum length. ArrangePosition uses the same value for
 * spacing, so one number drives both the joint length and the initial layout.
 */
using Microsoft.Xna.Framework;

#region Using Statements
using FarseerPhysics.Dynamics;
using QuareMex.Support;
using FarseerPhysics.Factories;
#endregion

namespace Atom.Enemies.Enemy
{
    public class AtomTriLinked : EnemyComposite
    {
        /// <summary>
        /// Set only in the constructor, to 5. Joints are built from its value at that moment, so it
        /// has to hold that value before they are created.
        /// </summary>
        public float joinDistance
        {
            get;
            private set;
        }

        public AtomTriLinked()
            : base(4.0f, 300f, 40f, 6f, 400, 500)
        {
            // Must be assigned before the joint calls below, which read it.
            joinDistance = 5f;
            ListAtom.Add(new EnemySingle(ColorAtom.Green, 0f, Vector2.Zero, 1.5f, Speed, LimitSpeed, MoltiplicatoreForza, MillisecondTransVisible, MillisecondTransHide));
            ListAtom.Add(new EnemySingle(ColorAtom.Green, 0f, Vector2.Zero, 1.5f, Speed, LimitSpeed, MoltiplicatoreForza, MillisecondTransVisible, MillisecondTransHide));
            ListAtom.Add(new EnemySingle(ColorAtom.Green, 0f, Vector2.Zero, 1.5f, Speed, LimitSpeed, MoltiplicatoreForza, MillisecondTransVisible, MillisecondTransHide));


            FarseerPhysics.Factories.JointFactory.CreateSliderJoint(GameManager2D.Instance.PhysicsManager.World,
                ListAtom[0].EnemyDefault.Body, ListAtom[1].EnemyDefault.Body,
                new Vector2(0, 0), new Vector2(0, 0), joinDistance, joinDistance);

            FarseerPhysics.Factories.JointFactory.CreateSliderJoint(GameManager2D.Instance.PhysicsManager.World,
                ListAtom[0].EnemyDefault.Body, ListAtom[2].EnemyDefault.Body,
                new Vector2(0, 0), new Vector2(0, 0), joinDistance, joinDistance);

            FarseerPhysics.Factories.JointFactory.CreateSliderJoint(GameManager2D.Instance.PhysicsManager.World,
                ListAtom[1].EnemyDefault.Body, ListAtom[2].EnemyDefault.Body,
                new Vector2(0, 0), new Vector2(0, 0), joinDistance, joinDistance);

            //Associazione tra Body e UserData
            ArrangeUserDataBody();
        }

        public override void ArrangePosition(Vector2 position)
        {
            // With joinDistance 5, the offsets are (-5,0), (+5,0) and (0,+5). The base is 10 wide
            // and each base atom is about 7.07 from the third. Both exceed the joint length of 5,
            // so the joints draw the atoms together when the world steps.
            ListAtom[0].EnemyDefault.Body.Position = new Vector2(position.X - joinDistance, position.Y);
            ListAtom[1].EnemyDefault.Body.Position = new Vector2(position.X + joinDistance, position.Y);
            ListAtom[2].EnemyDefault.Body.Position = new Vector2(position.X, position.Y + joinDistance);
        }

        public override Vector2 GetPosition()
        {
            // The enemy's position is the first atom's, not the centroid.
            return ListAtom[0].EnemyDefault.Body.Position;
        }
    }
}

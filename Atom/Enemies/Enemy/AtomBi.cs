/*
 * Builds a two-atom enemy: two green atoms joined by a slider joint whose minimum and maximum
 * length are both 4, placed side by side and tracked through the first atom.
 */
using Microsoft.Xna.Framework;

#region Using Statements
using FarseerPhysics.Dynamics;
using QuareMex.Support;
using FarseerPhysics.Factories;
#endregion

namespace Atom.Enemies.Enemy
{
    public class AtomBi : EnemyComposite
    {
        public AtomBi()
            : base(2.0f, 300f, 40f, 6f, 400, 500)
        {
            ListAtom.Add(new EnemySingle(ColorAtom.Green, 0f, Vector2.Zero, 2.5f, Speed, LimitSpeed, MoltiplicatoreForza, MillisecondTransVisible, MillisecondTransHide));
            ListAtom.Add(new EnemySingle(ColorAtom.Green, 0f, Vector2.Zero, 2.5f, Speed, LimitSpeed, MoltiplicatoreForza, MillisecondTransVisible, MillisecondTransHide));

            JointFactory.CreateSliderJoint(GameManager2D.Instance.PhysicsManager.World, 
                ListAtom[0].EnemyDefault.Body, ListAtom[1].EnemyDefault.Body, 
                new Vector2(0, 0), new Vector2(0, 0), 4f, 4f);

            //Associazione tra Body e UserData
            ArrangeUserDataBody();
        }

        public override void ArrangePosition(Vector2 position)
        {
            // The atoms are set 6 apart, farther than the joint's length of 4, so the joint draws
            // them together once the physics world steps.
            ListAtom[0].EnemyDefault.Body.Position = new Vector2(position.X-3f, position.Y);
            ListAtom[1].EnemyDefault.Body.Position = new Vector2(position.X+3f, position.Y);
        }

        public override Vector2 GetPosition()
        {
            // The enemy's position is the first atom's, not the midpoint of the pair.
            return ListAtom[0].EnemyDefault.Body.Position;
        }
    }
}

/*
 * Enemy built from several EnemySingle atoms that act as one. IsHide, IsVisible, both transitions
 * and Update are forwarded to the atoms in ListAtom. Its own base state stays Hide, and its own
 * timer is never advanced.
 */
using System.Collections.Generic;
using QuareMex.Model;
using Microsoft.Xna.Framework;

namespace Atom.Enemies.Enemy
{
    public class EnemyComposite:EnemyCommon
    {
        public EnemyComposite(float life, float applySpeed, float limitSpeed, float moltiplicatoreForzaCentrifugaAnnullamento, int millisecondTransVisible, int millisecondTransHide)
            : base(ColorAtom.Composite,life, applySpeed, limitSpeed, moltiplicatoreForzaCentrifugaAnnullamento, millisecondTransVisible, millisecondTransHide)
        {
            this.ListAtom = new List<EnemySingle>();
        }

        /// <summary>
        /// Points every atom's body UserData at the composite, replacing the atom that
        /// SetPhysicsProperty stored there. Call it after ListAtom is filled.
        /// </summary>
        protected void ArrangeUserDataBody()
        {
            for (int num = 0; num < this.ListAtom.Count; num++)
            {
                ListAtom[num].EnemyDefault.Body.UserData = this;
            }
        }

        public override bool IsHide()
        {
            // True only when every atom is Hide. An empty list counts as hidden here, and likewise
            // as visible and as hiding in the two checks below.
            for (int num = 0; num < this.ListAtom.Count; num++)
            {
                if (ListAtom[num].GetState() != StateEnemy.Hide)
                    return false;
            }
            return true;
        }

        public override bool IsVisible()
        {
            for (int num = 0; num < this.ListAtom.Count; num++)
            {
                if (ListAtom[num].GetState() != StateEnemy.Visible)
                    return false;
            }
            return true;
        }

        public bool IsHiding()
        {
            for (int num = 0; num < this.ListAtom.Count; num++)
            {
                if (ListAtom[num].GetState() != StateEnemy.TransactionForHide)
                    return false;
            }
            return true;
        }

        public override void StartTransactionForVisible()
        {
            for (int num = 0; num < this.ListAtom.Count; num++)
            {
                ListAtom[num].StartTransactionForVisible();
            }
        }

        public override void StartTransactionForHide()
        {
            for (int num = 0; num < this.ListAtom.Count; num++)
            {
               ListAtom[num].StartTransactionForHide();
            }
        }

        /// <summary>
        /// Only the atoms move and animate. After Dispose the list is empty, so this does nothing.
        /// </summary>
        public override void Update(GameTime gameTime, Microsoft.Xna.Framework.Vector2 followPoint)
        {
            for (int num = 0; num < this.ListAtom.Count; num++)
            {
                ListAtom[num].Update(gameTime,followPoint);
            }
        }
    }
}

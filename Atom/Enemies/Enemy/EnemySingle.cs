/*
 * Enemy made of one physics circle that chases a point. Every constructor ends in the one that
 * creates the circle body and registers it through PhysicsDefinition, which picks the enemy
 * collision category from the contact flag. Each Update first steers the body with ApplyMove and
 * then runs the base visibility transition.
 */
using System;
using Microsoft.Xna.Framework;
using QuareMex.Model;
using Atom.Common;
using static QuareMex.ServiceManager;

namespace Atom.Enemies.Enemy
{
    public class EnemySingle:EnemyCommon
    {
        /// <summary>
        /// Scale factors for drawing layers 1 to 5; GetSizeTexture applies them to the circle's
        /// diameter.
        /// </summary>
        readonly float SizeStep1 = 1.7f;
        readonly float SizeStep2 = 1.2f;
        readonly float SizeStep3 = 1.1f;
        readonly float SizeStep4 = 1.6f;
        readonly float SizeStep5 = 1.6f;

        /// <summary>
        /// Sets contact to false, so the body gets the EnemyCommon category.
        /// </summary>
        public EnemySingle(ColorAtom color, float life, Vector2 position, float radius, float applySpeed, float limitSpeed,float moltiplicatoreForzaCentrifugaAnnullamento,int millisecondTransVisible,int millisecondTransHide)
            : this(color, life, false,position, radius, applySpeed, limitSpeed, moltiplicatoreForzaCentrifugaAnnullamento,millisecondTransVisible,millisecondTransHide)
        {

        }

        public EnemySingle(ColorAtom color,float life, bool contact, Vector2 position, float radius, float applySpeed, float limitSpeed, float moltiplicatoreForzaCentrifugaAnnullamento, int millisecondTransVisible, int millisecondTransHide)
            : base(color, life, applySpeed, limitSpeed, moltiplicatoreForzaCentrifugaAnnullamento,millisecondTransVisible,millisecondTransHide)
        {
            EnemyDefault = new ModelBaseCircleNew(position, radius);
            Mng.GetService<PhysicsDefinition>().SetPhysicsProperty(EnemyDefault.Body, this,contact);
        }

        /// <summary>
        /// Life, speeds and transition times are all 0: the body never moves itself, transitions
        /// are instant, and it is not dead until hit.
        /// </summary>
        public EnemySingle(ColorAtom color, Vector2 position, float radius)
            : this(color, 0, position, radius, 0, 0,0,0,0)
        {

        }

        public override void ArrangePosition(Vector2 position)
        {
            if(EnemyDefault!=null)
                EnemyDefault.Body.Position = position;
        }
        
        public virtual float GetSizeTexture(int layer)
        {
            if (EnemyDefault == null)
                return 0;
           

            float basePoint = 0;
            basePoint = EnemyDefault.Radius * 2;

            // Example: radius 10 gives diameter 20, so layer 1 is 34, layer 3 is 22, and layers 4
            // and 5 are both 32. Any other layer gives 0.
            if (layer == 1)
                return basePoint * SizeStep1;
            else if (layer == 2)
                return basePoint * SizeStep2;
            else if (layer == 3)
                return basePoint * SizeStep3;
            else if (layer == 4)
                return basePoint * SizeStep4;
            else if (layer == 5)
                return basePoint * SizeStep5;
            return 0;
        }

        protected virtual void ApplyMove(Vector2 followPoint)
        {
            if (Speed > 0 && EnemyDefault != null)
            {
                // Unit vector from the body toward followPoint. The force applied at the end is
                // this direction times Speed.
                Vector2 direzione = Vector2.Normalize(followPoint - EnemyDefault.Body.Position);
                float distance = Vector2.Distance(followPoint, EnemyDefault.Body.Position);
                // Within 30 units of the target, or with a multiplier of 0 or less, the direction
                // is used as is. Otherwise each axis whose current velocity points away from the
                // target is multiplied, pushing harder to reverse. For example, direction (0.6,
                // 0.8) with velocity (-3, 2) and multiplier 3 becomes (1.8, 0.8).
                if (MoltiplicatoreForza > 0 && distance > 30)
                {
                    if (direzione.X > 0 && EnemyDefault.Body.LinearVelocity.X < 0)
                    {
                        direzione.X = direzione.X * MoltiplicatoreForza;
                    }
                    else if (direzione.X < 0 && EnemyDefault.Body.LinearVelocity.X > 0)
                    {
                        direzione.X = direzione.X * MoltiplicatoreForza;
                    }
                    if (direzione.Y > 0 && EnemyDefault.Body.LinearVelocity.Y < 0)
                    {
                        direzione.Y = direzione.Y * MoltiplicatoreForza;
                    }
                    else if (direzione.Y < 0 && EnemyDefault.Body.LinearVelocity.Y > 0)
                    {
                        direzione.Y = direzione.Y * MoltiplicatoreForza;
                    }
                }

                bool lx = false;
                bool ly = false;
                // A LimitSpeed of 0 or less turns the cap off. Each axis is capped on its own and
                // keeps its sign: velocity (-7, 2) with limit 5 becomes (-5, 2). A diagonal speed
                // can therefore reach about 1.41 times the limit, since (7, 7) becomes (5, 5).
                if(LimitSpeed>0 && LimitSpeed<Math.Abs(EnemyDefault.Body.LinearVelocity.X))
                {
                    lx = true;
                }
                if (LimitSpeed > 0 && LimitSpeed < Math.Abs(EnemyDefault.Body.LinearVelocity.Y))
                {
                    ly = true;
                }
                if (lx || ly)
                {
                    Vector2 l = new Vector2();
                    if (lx){
                        if (EnemyDefault.Body.LinearVelocity.X < 0){
                            l.X =LimitSpeed * -1;
                        }else{
                            l.X =LimitSpeed;
                        }
                    }else{
                        l.X = EnemyDefault.Body.LinearVelocity.X; ;
                    }
                    if (ly)
                    {
                        if (EnemyDefault.Body.LinearVelocity.Y < 0)
                        {
                            l.Y = LimitSpeed * -1;
                        }
                        else
                        {
                            l.Y = LimitSpeed;
                        }
                    }else{
                        l.Y = EnemyDefault.Body.LinearVelocity.Y; ;
                    }
                    
                    EnemyDefault.Body.LinearVelocity = l;
                }
                // The cap is applied before the force, so this step's force can push past the
                // limit again until the next Update.
                EnemyDefault.Body.ApplyForce(direzione * Speed);
            }
        }

        public override void Update(GameTime gameTime,Vector2 followPoint)
        {
            // Movement runs before the transition step and does not check the state, so the enemy
            // keeps chasing while scaling or hidden.
            ApplyMove(followPoint);
            base.Update(gameTime,followPoint);
        }

        /// <summary>
        /// Every constructor chain sets EnemyDefault before this can be called.
        /// </summary>
        public override Vector2 GetPosition()
        {
            return EnemyDefault.Body.Position;
        }

        
    }
}

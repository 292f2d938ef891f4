/*
 * Shared base for enemies: it holds life and death state, movement tuning read by subclasses, and
 * a visibility state machine that scales the enemy in and out. A new enemy starts in Hide with
 * Scala 0. StartTransactionForVisible and StartTransactionForHide arm a timer, and each call to
 * Update(GameTime, Vector2) advances it and writes its progress into Scala. When the timer reaches
 * zero, the state switches to Visible or Hide. Damage arrives through Impatto or ImpattoBomb, and
 * Dispose releases either the single model or the list of child atoms.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using QuareMex.Support;
using QuareMex.Common;
using QuareMex.Model;
using Microsoft.Xna.Framework.Graphics;
using static QuareMex.ServiceManager;
using Atom.Common;
using FarseerPhysics.Dynamics;
using QuareMex.Sounds;

namespace Atom.Enemies.Enemy
{
    public class EnemyCommon : BaseUpdateable,IDisposable
    {
        /// <summary>
        /// Both transitions share this timer, and each StartTransaction call restarts it, so
        /// starting one transition while another runs replaces the running one.
        /// </summary>
        private Timer TimerForTransaction;
        protected int MillisecondTransVisible;
        protected int MillisecondTransHide;

        /// <summary>
        /// Durations are in milliseconds and 0 makes the matching transition instant. Negative
        /// values throw before the initial state is set.
        /// </summary>
        public EnemyCommon(ColorAtom color, float life ,float applySpeed, float limitSpeed,float moltiplicatoreForzaCentrifugaAnnullamento,int millisecondTransVisible,int millisecondTransHide) {
            Color = color;
            Life = life;

            this.Speed = applySpeed;
            this.LimitSpeed = limitSpeed;
            MoltiplicatoreForza = moltiplicatoreForzaCentrifugaAnnullamento;

            MillisecondTransVisible = millisecondTransVisible;
            MillisecondTransHide = millisecondTransHide;

            if (MillisecondTransVisible < 0)
                throw new Exception("MillisecondTransVisible non può essere minore di zero");
            if (MillisecondTransHide < 0)
                throw new Exception("MillisecondTransHide non può essere minore di zero");

            SetInitialState();
        }

        /// <summary>
        /// Set only by Impatto or ImpattoBomb; nothing in this class resets it.
        /// </summary>
        public bool IsDead {
            get;
            protected set;
        }

        /// <summary>
        /// Keeps Dispose from running twice and stops Update once set.
        /// </summary>
        protected bool IsDisposed;

        public float Life {
            get;
            protected set;
        }

        public ModelBaseCircleNew EnemyDefault {
            get;
            protected set;
        }
        public List<EnemySingle> ListAtom {
            get;
            protected set;
        }

        public ColorAtom Color {
            get;
            set;
        }
        public float MoltiplicatoreForza { get; private set; }
        public float LimitSpeed { get; private set; }
        public float Speed { get; protected set; }
        protected StateEnemy StateEnemy { get; set; }
        public float Scala { get; private set; }
        
        /// <summary>
        /// Subclasses must override this; the base throws.
        /// </summary>
        public virtual Vector2 GetPosition()
        {
            throw new Exception("ridefinire il GetPosition per la classe enemy");
        }
        public virtual void ArrangePosition(Vector2 position)
        {

        }

        private void SetInitialState()
        {
            TimerForTransaction = new Timer();
            StateEnemy = StateEnemy.Hide;
            this.Scala = 0;
        }
        public virtual StateEnemy GetState() {
            return StateEnemy;
        }


        public virtual bool IsHide() {
            if (StateEnemy == StateEnemy.Hide)
                return true;
            return false;
        }

        public virtual bool IsVisible()
        {
            if (StateEnemy == StateEnemy.Visible)
                return true;
            return false;
        }
        public virtual void StartTransactionForVisible()
        {
            // With a zero duration the enemy jumps straight to Visible at full scale without using
            // the timer.
            if (MillisecondTransVisible == 0)
            {
                StateEnemy = Enemy.StateEnemy.Visible;
                Scala = 1;
                return;
            }
            TimerForTransaction.Reset(0, 0, MillisecondTransVisible);
            StateEnemy = Enemy.StateEnemy.TransactionForVisible;
        }
        public virtual void StartTransactionForHide()
        {
            if (MillisecondTransHide == 0)
            {
                StateEnemy = Enemy.StateEnemy.Hide;
                Scala = 0;
                return;
            }

            TimerForTransaction.Reset(0, 0, MillisecondTransHide);
            StateEnemy = Enemy.StateEnemy.TransactionForHide;
        }

        public virtual void Update(GameTime gameTime,Vector2 followPoint)
        {
            if (this.IsDisposed)
                return;
            // Only the two transition states advance the timer; Hide and Visible leave Scala
            // unchanged. When the timer ends, Scala keeps the timer's last value rather than being
            // forced to 0 or 1.
            if ((StateEnemy == StateEnemy.TransactionForHide || StateEnemy==StateEnemy.TransactionForVisible))
            {
                TimerForTransaction.Update(gameTime);
                if (StateEnemy == StateEnemy.TransactionForHide) {
                    Scala = TimerForTransaction.GetUnityReverse();
                    if (TimerForTransaction.IsZero()) {
                        StateEnemy = Enemy.StateEnemy.Hide;
                    }
                } else if(StateEnemy==Enemy.StateEnemy.TransactionForVisible)
                {
                    Scala = TimerForTransaction.GetUnity();
                    if (TimerForTransaction.IsZero())
                    {
                        StateEnemy = Enemy.StateEnemy.Visible;
                    }
                }
            }
        }

        /// <summary>
        /// The plain Update is blocked, so callers have to supply the follow point through the
        /// overload.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            throw new Exception("Cannot call this update");
        }
        public virtual void ImpattoBomb()
        {
            // A bomb hit kills whatever life remains.
            this.Life = 0;
            IsDead = true;
            Mng.GetService<AudioManagerBase>().PlaySound("MorteEnemy");
        }

        public virtual void Impatto(float reducePower,Body body) {
            // Life can go negative, and death happens at 0 or below: Life 100 hit for 100 reaches
            // 0 and dies. The death sound plays on every hit that leaves life at or below zero,
            // which is why callers check IsDead first.
            Life -= reducePower;
            if (Life <= 0) {
                IsDead = true;
                Mng.GetService<AudioManagerBase>().PlaySound("MorteEnemy");
            }
        }

        public virtual void Dispose() {
            if (this.IsDisposed)
                return;
            this.IsDisposed = true;

            // A single-model enemy returns after disposing its model, so ListAtom is disposed only
            // when EnemyDefault is null. The list is then cleared, so later loops over it do
            // nothing.
            if (this.EnemyDefault != null)
            {
                EnemyDefault.Dispose();
                return;
            }
            if (this.ListAtom != null) {
                for (int num = 0; num < ListAtom.Count; num++) {
                    ListAtom[num].Dispose();
                }
                ListAtom.Clear();
            }
        }
    }
}

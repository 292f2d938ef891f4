/*
 * The gamepad-driven player atom, whose state moves from Undefined to Borning to Live to Dead,
 * then back to Borning or to a game-over request. Each Update reads the pad for movement, bombs
 * and shooting, clamps the body inside the play area, emits particles and moves the light. It then
 * advances the state timer. The first Update starts the light and the birth sound. IsDead spends a
 * life, raises PlayerIsDead and fades the light. When the timer runs out, the player is reborn or
 * a game over is requested. Draw layers textures over two sprite batches, the second additive.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Atom.Models.ElectricLines;
using QuareMex;
using QuareMex.Model;
using QuareMex.Support;
using QuareMex.Input.GamePad;
using QuareMex.Component;
using QuareMex.Common;
using QuareMex.PlayerManager;
using QuareMex.PixelShader.Effects;
using FarseerPhysics.Dynamics;
using Atom.Models.Weapons;
using Atom.Common;
using Atom.Particle;
using QuareMex.Sounds;
#endregion
namespace Atom.Models
{
    public class Player : ModelBaseCircleNew
    {
        /// <summary>
        /// Lives left, starting at 4. IsDead lowers it, and the Dead-phase timeout checks it to
        /// choose between rebirth and game over.
        /// </summary>
        public int NumberLife = 4;

        #region Eventi

        /// <summary>
        /// Raised when the Borning timer runs out and the player becomes Live.
        /// </summary>
        public event EventHandler PlayerIsBorn;

        /// <summary>
        /// Raised by IsDead after the life is spent and before the state switches to Dead.
        /// </summary>
        public event EventHandler PlayerIsDead;

		/// <summary>
		/// Raised only on a fresh full pull of the right trigger while bombs remain and a handler
		/// is attached. The bomb is subtracted first.
		/// </summary>
		public event EventHandler<EventArgsBomb> PlayerRaiseBomb;

        #endregion Eventi

        /// <summary>
        /// Times the Borning and Dead phases. Created and reset in IsDead with (0, 0, 2000), and
        /// IsZero marks the end of a phase.
        /// </summary>
        Timer TimerState;
        
        public Player(InfoPlayer infoPlayer, AreaGame area)
            : base(Vector2.Zero, 3f)
        {
            this.Area = area;

            this.InfoPlayer = infoPlayer;
            
            // The PhysicsDefinition service applies physics settings to this body, with the player
            // passed along.
            ServiceManager.Mng.GetService<PhysicsDefinition>().SetPhysicsProperty(this.Body, this);

            itexStep1 = new InfoTexture("TEX\\PLAYER\\atomStep1_gold", 11.0f);
            itexStep2 = new InfoTexture("TEX\\PLAYER\\atomStep2_goldDark", 6f);
            itexStep3 = new InfoTexture("TEX\\PLAYER\\atomStep3", 5.5f);
            itexStep4 = new InfoTexture("TEX\\PLAYER\\atomStep4_gold", 5.6f);
            itexStep4_white = new InfoTexture("TEX\\PLAYER\\atomStep4_white", 5.6f);
            itexStep5 = new InfoTexture("TEX\\PLAYER\\atomStep5_gold", 5.6f);

            // Starting bombs. Only an ElectricBonusBomb raises the count, and only the bomb
            // trigger in Update lowers it.
            Bombs = 4;

            TimerState = new Timer(0, 0, 2000);
            // Undefined makes the first Update start the light and birth sound and switch to
            // Borning.
            StatePlayer = StatePlayer.Undefined;

            weapon = new Weapon(this);
        }

        public StatePlayer StatePlayer
        {
            get;
            private set;
        }

        public int Bombs
        {
            get;
            private set;
        }

        /// <summary>
        /// The backing field is exposed to the class so Update can zero one component, as in
        /// _direction.Y = 0. That cannot be done through a property returning a struct.
        /// </summary>
        Vector2 _direction = Vector2.Zero;

        public Vector2 Direction
        {
            get
            {
                return _direction;
            }
            private set
            {
                _direction = value;
            }
        }

        /// <summary>
        /// Scales movement. Each frame the body moves stick × speed × seconds. A full stick (1,0)
        /// over 1/60 s moves it about 0.67 units.
        /// </summary>
        public float speed = 40f;

        /// <summary>
        /// Bonuses of any other type are ignored.
        /// </summary>
        public void SetBonus(ElectricBonusCommon bonus)
        {
			if (bonus is ElectricBonusPowerUp)
			{
				weapon.NextLevelWeapons();
			}
			else if (bonus is ElectricBonusBomb)
            {
				Bombs++;
            }
        }

        public void IsDead()
        {
            // Hits during rebirth or while already dead cost no life and fire no event, so one
            // death is never counted twice.
            if (StatePlayer == StatePlayer.Borning || StatePlayer == StatePlayer.Dead)
                return;
            
            // The life is spent before the event fires, so handlers see the new count.
            NumberLife--;
            if (PlayerIsDead != null)
                PlayerIsDead(this, new EventArgs());
            
            StatePlayer = StatePlayer.Dead;
            TimerState.Reset(0, 0, 2000);
            // EndLight reads light directly, so this relies on an earlier Update having started
            // the light.
            EndLight();
            
            ServiceManager.Mng.GetService<AudioManagerBase>().PlaySound("MorteGiocatore");
			GameManager2D.Instance.GetParticleManager<ParticleManager>().GoldAtomDead.AddParticles(Body.Position);

        }

        Weapon weapon;

        AreaGame Area;

        public InfoPlayer InfoPlayer;

        public int Punteggio;

        public float Score;

        #region Light

        LightNew light;

        /// <summary>
        /// Any existing light has its cycles disabled before being replaced, so a rebirth does not
        /// leave the previous light running.
        /// </summary>
        public void StartLight()
        {
            //Se esiste è attiva
            if (light != null)
            {
                light.DisableCycles();
                light = null;
            }

            // The four parameter sets become the light's cycles in order: color, two oscillations,
            // then scale. EndLight addresses them as ListCustomCycle[0] to [3] in that order.
            light = GameManager2D.Instance.PixelShaderManager.LightsForAtom.ActiveLightPoint(new parametersForCustomCycleNew(new Vector4(0.2f, 0.2f, 0.0f, 0.0f)),      //Colore
                                                new parametersForCustomCycleNew(true,  
                                                                                BehaviorCustomCycle.OscillationFromParameterStartToEnd, 
                                                                                0.0f,                                                               //ParameterStart  
																				25f,                                                                //ParameterEnd    
                                                                                15f,                                                                //Periodo
                                                                                500,                                                                //RitardoStart    
                                                                                0,                                                                  //RitardoEnd  
                                                                                1000),                                                               //Durata  
                                                new parametersForCustomCycleNew(true,  
                                                                                BehaviorCustomCycle.OscillationFromParameterStartToEnd, 
                                                                                1.0f,                                                               //ParameterStart 
                                                                                6f,                                                                 //ParameterEnd   
                                                                                500,                                                                //Periodo 
                                                                                300,                                                                //RitardoStart   
                                                                                1000),                                                               //RitardoEnd  
                                                new parametersForCustomCycleNew(1.0f));                                                             //Scala
        }

        /// <summary>
        /// Switches all four cycles to Transition behavior. The color cycle is given Vector4.Zero
        /// and the scale cycle 0 as their third values. light is left assigned, and StartLight or
        /// Dispose later clear it.
        /// </summary>
        public void EndLight()
        {

            light.ListCustomCycle[0].Active(new parametersForCustomCycleNew(true,  
                                                                                BehaviorCustomCycle.Transition, 
                                                                                new Vector4(0.2f, 0.2f, 0.0f, 0.0f),
                                                                                new Vector4(0.2f, 0.2f, 0.0f, 0.0f),
                                                                                Vector4.Zero,
                                                                                0,
                                                                                0,
                                                                                1000
                                                                                ));      

            light.ListCustomCycle[1].Active(new parametersForCustomCycleNew(true,  
                                                                                BehaviorCustomCycle.Transition, 
                                                                                15f,
                                                                                15f,
                                                                                30f,
                                                                                0,
                                                                                0,
                                                                                1000
                                                                                ));    

            light.ListCustomCycle[2].Active(new parametersForCustomCycleNew(true,  
                                                                                BehaviorCustomCycle.Transition, 
                                                                                6.0f,
                                                                                6.0f,
                                                                                1f,
                                                                                0,
                                                                                0,
                                                                                1000
                                                                                ));

            light.ListCustomCycle[3].Active(new parametersForCustomCycleNew(true,  
                                                                                BehaviorCustomCycle.Transition, 
                                                                                1.0f,
                                                                                1.0f,
                                                                                0f,
                                                                                0,
                                                                                0,
                                                                                1000
                                                                                ));

        }

        #endregion Light


        public override void Update(GameTime gameTime)
        {
            // The pad is looked up every frame from the player's index.
            GamePadStateHelper GamePad1 = GamePadHelper.GamePadManager.GetPad(this.InfoPlayer.PlayerIndex);

            // A disconnected pad only requests a pause. Input is skipped, but clamping, particles,
            // light and timers below still run.
            if (GamePad1.IsConnected == false)
            {
                GameManager2D.Instance.RequestPausa = true;
            }
            else if (GamePad1.IsConnected)
            {
                // Input is accepted while Borning as well as Live, so the player can move and
                // shoot during rebirth.
                if (StatePlayer == StatePlayer.Borning || StatePlayer == StatePlayer.Live)
                {
                    Direction = GamePad1.CurrentState.ThumbSticks.Left;
                    if (GamePad1.CurrentState.ThumbSticks.Left != Vector2.Zero)
                    {// determines how far the gamepad spaceship stick is pulled to determine speed relative to maximum speed
                        // Movement writes the body position directly rather than applying force,
                        // scaled by how far the stick is deflected.
                        Body.Position += GamePad1.CurrentState.ThumbSticks.Left * speed * (float)gameTime.ElapsedGameTime.TotalSeconds;
                    }

                    //lancio una bombra
					if (GamePad1.CurrentState.Triggers.Right == 1)
					{
						// The trigger is edge-triggered: it fires only on the frame it reaches 1
						// after being below 1, so holding it launches one bomb.
						if (GamePad1.PreviousState.Triggers.Right < 1 && PlayerRaiseBomb != null && Bombs > 0)
						{
							Bombs--;
							PlayerRaiseBomb(this, new EventArgsBomb(TypeBomb.Normal));
						}
					}

                    if(Utility.CanShoot(GamePad1.CurrentState.ThumbSticks.Right))
                        weapon.Shoot(Body.Position, GamePad1.CurrentState.ThumbSticks.Right);
                }
                else if (StatePlayer == StatePlayer.Dead)
                {
                    // While dead, the direction is zeroed and no movement, bombs or shots are
                    // read.
                    Direction = Vector2.Zero;
                }
            }

			// The weapon updates every frame whatever the state, so bullets already fired keep
			// moving after death or while the pad is disconnected.
			weapon.Update(gameTime);

            // A copy of the position is edited per axis and written back only when the body is out
            // of bounds.
            var position = Body.Position;

            //Do we need to fix the position?
            if (!Area.TestPoint(this.Body.Position, this.Radius))
            {
                // Vertical and horizontal edges are tested independently, so a corner breach
                // corrects both axes. For example, a body past the top gets Y = TopPlayable.Y -
                // Radius.
                if (!Area.TestPointTop(this.Body.Position, this.Radius))
                {
                    position.Y = Area.TopPlayable.Y - this.Radius;
                    // The direction component along the blocked axis is cleared, so Direction does
                    // not report movement into the wall.
                    _direction.Y = 0;
                }
                else if (!Area.TestPointBottom(this.Body.Position, this.Radius))
                {
                    position.Y = Area.BottomPlayable.Y + this.Radius;
                    _direction.Y = 0;
                }


                if (!Area.TestPointRight(this.Body.Position, this.Radius))
                {
                    position.X = Area.RightPlayable.X - this.Radius;

                    _direction.X = 0;
                }
                else if (!Area.TestPointLeft(this.Body.Position, this.Radius))
                {
                    position.X = Area.LeftPlayable.X + this.Radius;

                    _direction.X = 0;
                }
                this.Body.Position = position;
            }

            // Trail particles are emitted only while the player is visible and active.
            if (StatePlayer == StatePlayer.Borning || StatePlayer == StatePlayer.Live)
            {
                GameManager2D.Instance.GetParticleManager<ParticleManager>().GoldAtom.AddParticles(Body.Position);
            }

            //gestione della luce
            if (light != null)
            {
                light.SetPosition(this.Body.Position);
            }

            // On the first frame the light and sound start and the state becomes Borning. The
            // timer then runs from the value it was constructed with.
            if (StatePlayer == StatePlayer.Undefined)
            {
                StartLight();

                ServiceManager.Mng.GetService<AudioManagerBase>().PlaySound("NascitaGiocatore");
                this.StatePlayer = StatePlayer.Borning;
            }

            if (StatePlayer == StatePlayer.Borning || StatePlayer == StatePlayer.Dead)
            {
                TimerState.Update(gameTime);
                // At timeout, Borning turns Live and raises PlayerIsBorn. Dead turns back to
                // Borning if lives remain, otherwise it requests a game over.
                if (TimerState.IsZero())
                {
                    if (StatePlayer == StatePlayer.Borning)
                    {
                        StatePlayer = StatePlayer.Live;
                        if (PlayerIsBorn != null)
                            PlayerIsBorn(this, new EventArgs());
                    }
                    else if (StatePlayer == StatePlayer.Dead)
                    {
                        // With the starting 4 lives, the first three deaths lead to rebirth. The
                        // fourth leaves 0 and ends in game over.
                        if (NumberLife > 0)
                        {
                            TimerState.Reset();
                            StartLight();

                            ServiceManager.Mng.GetService<AudioManagerBase>().PlaySound("NascitaGiocatore");
                            this.StatePlayer = StatePlayer.Borning;
                        }
                        else
                        {
                            // The state stays Dead and the timer stays at zero, so this request is
                            // set again on each later Update.
                            GameManager2D.Instance.RequestGameOver = true;
                        }
                    }
                }
            }


            base.Update(gameTime);
        }

        /// <summary>
        /// Weapon bullets are drawn in every state. The atom's layers are drawn only while it is
        /// not dead.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            //Disegno le pallottole
			weapon.Draw(gameTime);

            if(StatePlayer != StatePlayer.Dead)
            {
                itexStep2.Draw(gameTime, Body.Position);
                itexStep3.Draw(gameTime, Body.Position);
                // The current batch is closed and an additive one opened, so the step 4 and step 5
                // layers brighten what lies beneath. The white layer goes first, under its gold
                // counterpart.
                GameManager2D.Instance.EndSpriteBatch();
                GameManager2D.Instance.BeginSpriteBatchWorld(SpriteSortMode.Deferred, BlendState.Additive);
                //disegno la parte bianca sotto i parti diverse del player
                itexStep4_white.Draw(gameTime, Body.Position);
                itexStep4.Draw(gameTime, Body.Position);
                itexStep5.Draw(gameTime, Body.Position);
                GameManager2D.Instance.EndSpriteBatch();
                // A default world batch is reopened so that drawing after this method continues in
                // a normal batch.
                GameManager2D.Instance.BeginSpriteBatchWorld();
            }
        }

        InfoTexture itexStep1;
        InfoTexture itexStep2;
        InfoTexture itexStep3;
        InfoTexture itexStep4;
        InfoTexture itexStep4_white;
        InfoTexture itexStep5;

        SmoothMagnify smoothMagnify;
        Ripple ripple;

        /// <summary>
        /// Disposes the weapon and timer and disables any active light's cycles, as StartLight
        /// does, so a disposed player leaves no light running.
        /// </summary>
        public override void Dispose()
        {
            this.InfoTex = null;

            weapon.Dispose();
            TimerState.Dispose();
            TimerState = null;

            //Dispose della luce
            if (light != null)
            {
                light.DisableCycles();
                light = null;
            }

            base.Dispose();
        }
    }
}

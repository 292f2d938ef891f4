/*
 * Abstract base for an electric barrier line spanning the whole playable width or height of an
 * area, either fixed or sliding back and forth. The constructor picks the orientation and a random
 * start coordinate 20 units inside the playable bounds. For mobile walls it derives an end point
 * and a unit direction. It then builds a 1-unit-thick physics rectangle, splits the line into glow
 * segments and starts an electric shader effect. Update ties collision to the effect's phase and
 * moves mobile walls between start and end. Draw renders every segment with the effect shader,
 * following the body on the moving axis.
 */
using Atom.Common;
using QuareMex.Common;
using QuareMex.Component;
using QuareMex.Model;
using QuareMex.PixelShader.Effects;
using QuareMex.Support;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace Atom.Models.ElectricLines
{
    /// <summary>
    /// Electric Wall Common 
    /// Ad ogni movimento fa al differenza x- u.GameTime.ElapsedGameTime.TotalSeconds
    /// </summary>
    public abstract class ElectricWallCommon : ModelBaseRectangleNew
    {
        TypeDirection TypeDirection;
        public TypeMove TypeMove { get; private set; }
        TypeOrientation TypeOrientation;
        AreaGame AreaGame;

        /// <summary>
        /// The two limits of the back-and-forth motion, swapped at each turn; for a fixed wall
        /// endPoint stays at zero and is never read.
        /// </summary>
        Vector2 startPoint = new Vector2();
        Vector2 endPoint = new Vector2();

        /// <summary>
        /// Unit vector along the moving axis; stays zero for a fixed wall.
        /// </summary>
        Vector2 direction = new Vector2();

        float widthLine;
        float heightLine;
        /// <summary>
        /// Target length of one glow segment: the line is split into length / 40 segments,
        /// truncated.
        /// </summary>
        float defaultLengthEffect = 40;
        /// <summary>
        /// Segments are drawn this many times thicker than the 1-unit line.
        /// </summary>
        int MoltiplicatoreHeightForEffect = 10;

        #region Electric
        public InfoTexture[] InfoTexE;
        Electric Electric;
        static Texture2D texDynamic;
        #endregion

        public ElectricWallCommon(AreaGame areaGame, TypeMove typemove, TypeOrientation typeOrientation)
            : base(new Vector2(0, 0), 0, 0)
        {
            if (texDynamic == null)
                texDynamic = Utility.CreateRectangle(new Color(200, 200, 200, 255), 16, 16);

            this.AreaGame = areaGame;
            this.TypeMove = typemove;
            this.MoltiplicatoreHeightForEffect = 10;

            this.TypeOrientation = typeOrientation;

            int howManyEffect = 0;

            #region Orientation line define
            // Casual resolves to Horizontal when a random value in [0,1] exceeds 0.5, otherwise to
            // Vertical.
            if (this.TypeOrientation == TypeOrientation.Casual)
            {
                this.TypeOrientation = TypeOrientation.Vertical;

                float random = Utility.RandomBetween(0, 1);
                if (random > 0.5f)
                {
                    this.TypeOrientation = TypeOrientation.Horizontal;
                }
            }

            if (this.TypeOrientation == TypeOrientation.Horizontal)
            {
                startPoint.X = 0;
                // Start X is 0, so the full-width line is centred on x = 0, while Y is random
                // between bottom and top with a 20-unit margin.
                startPoint.Y = Utility.RandomBetween(AreaGame.BottomPlayable.Y + 20, AreaGame.TopPlayable.Y - 20);

                if (this.TypeMove == TypeMove.Mobile)
                {
                    // The wall travels a third of the way toward the farther bound. Example: start
                    // (0,20), bottom (0,-100), top (0,100) gives distances 120 and 80, so
                    // endPoint.Y = 20 - 120/3 = -20; endPoint.X stays 0.
                    if (Vector2.Distance(startPoint, AreaGame.BottomPlayable) > Vector2.Distance(startPoint, AreaGame.TopPlayable))
                    {
                        endPoint.Y = startPoint.Y - Vector2.Distance(startPoint, AreaGame.BottomPlayable) / 3;
                    }
                    else
                    {
                        endPoint.Y = startPoint.Y + Vector2.Distance(startPoint, AreaGame.TopPlayable) / 3;
                    }

                    // The sign of end minus start sets the unit direction and the matching
                    // TypeDirection state that Update checks to detect the turn.
                    if (startPoint.Y > endPoint.Y)
                    {
                        direction.Y = -1;

                        this.TypeDirection = TypeDirection.BackY;
                    }
                    else
                    {
                        direction.Y = 1;

                        this.TypeDirection = TypeDirection.FowardY;
                    }
                }

                widthLine = AreaGame.GetPlayableWidth();
                heightLine = 1;

                // Integer division: a 220-wide line gives 220/40 = 5 segments of 44 units, and a
                // line shorter than 40 gives no segments and draws nothing.
                howManyEffect = (int)widthLine / (int)defaultLengthEffect;
            }
            else
            {
                // The vertical case mirrors the horizontal one on the X axis, with the line
                // centred on y = 0.
                startPoint.X = Utility.RandomBetween(AreaGame.LeftPlayable.X + 20, AreaGame.RightPlayable.X - 20);
                startPoint.Y = 0;

                if (this.TypeMove == TypeMove.Mobile)
                {
                    if (Vector2.Distance(startPoint, AreaGame.LeftPlayable) > Vector2.Distance(startPoint, AreaGame.RightPlayable))
                    {
                        endPoint.X = startPoint.X - Vector2.Distance(startPoint, AreaGame.LeftPlayable) / 3;
                    }
                    else
                    {
                        endPoint.X = startPoint.X + Vector2.Distance(startPoint, AreaGame.RightPlayable) / 3;
                    }

                    if (startPoint.X > endPoint.X)
                    {
                        direction.X = -1;

                        this.TypeDirection = TypeDirection.BackX;
                    }
                    else
                    {
                        direction.X = 1;

                        this.TypeDirection = TypeDirection.FowardX;
                    }
                }

                widthLine = 1;
                heightLine = AreaGame.GetPlayableHeight();

                howManyEffect = (int)heightLine / (int)defaultLengthEffect;
            }
            #endregion

            InfoTexE = new InfoTexture[howManyEffect];

            for (int x = 0; x < howManyEffect; x++)
            {
                Vector2 posEffect = new Vector2();
                if (this.TypeOrientation == TypeOrientation.Horizontal)
                {
                    // Segment centres are spaced evenly from the line's left end. Example: width
                    // 220 and 5 segments of 44 put the centres at -110+22 = -88, then -44, 0, 44
                    // and 88.
                    posEffect.X = this.startPoint.X - this.widthLine / 2 + ((this.widthLine / howManyEffect) * (x + 1) - (this.widthLine / howManyEffect) / 2);
                    posEffect.Y = startPoint.Y;

                    InfoTexE[x] = new InfoTexture(null, texDynamic, null, this.widthLine / howManyEffect, this.heightLine * this.MoltiplicatoreHeightForEffect, posEffect);
                }
                else if (this.TypeOrientation == TypeOrientation.Vertical)
                {
                    posEffect.X = startPoint.X;
                    posEffect.Y = this.startPoint.Y - this.heightLine / 2 + ((this.heightLine / howManyEffect) * (x + 1) - (this.heightLine / howManyEffect) / 2);

                    // Vertical segments use the same length-as-width layout and are rotated 90
                    // degrees to lie along the line.
                    InfoTexE[x] = new InfoTexture(null, texDynamic, null, this.heightLine / howManyEffect, this.widthLine * this.MoltiplicatoreHeightForEffect, posEffect);
                    InfoTexE[x].InitializeGradoRealeDiRotazione(90);
                }

            }

            // The body is a rectangle of the full line size centred on startPoint in the shared
            // physics world.
            this.Body = FarseerPhysics.Factories.BodyFactory.CreateRectangle(GameManager2D.Instance.PhysicsManager.World, this.widthLine, this.heightLine, 1, this.startPoint);

            QuareMex.ServiceManager.Mng.GetService<PhysicsDefinition>().SetPhysicsProperty(this.Body, this);

            // Both cycles use the Wait behaviour; the begin cycle goes from a zero vector to
            // (1,0,1,1).
            parametersForCustomCycleNew BeginCustomCycle = new parametersForCustomCycleNew(true, BehaviorCustomCycle.Wait, new Vector4(0, 0, 0, 0), new Vector4(1, 0, 1, 1), 3000, 15000, 4000);
            parametersForCustomCycleNew EndCustomCycle = new parametersForCustomCycleNew(true, BehaviorCustomCycle.Wait, 0, 0.3f, 3000, 15000, 2000);

            // Active can return null; Update and Draw then do nothing for this wall.
            Electric = GameManager2D.Instance.PixelShaderManager.Electric.Active(Body.Position, BeginCustomCycle, EndCustomCycle);
        }

        /// <summary>
        /// controlla se è in fase di accensione
        /// </summary>
        public bool IsStartingElectric()
        {
            // True while the effect exists and reports itself active; the running and ending
            // checks both require this first.
            if (Electric != null && Electric.IsActive())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// controlla se l'accensione è terminata
        /// </summary>
        public bool IsRunningElectric()
        {
            // Running additionally needs the first step of the effect to be complete.
            if (this.IsStartingElectric() &&
                Electric.GetFirst().IsStepCompleted())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// controlla se sta terminando l'effetto
        /// </summary>
        public bool IsEndingElectric()
        {
            // Ending additionally needs the second step to have completed in reverse.
            if (this.IsStartingElectric() &&
                Electric.GetSecond().IsStepReverseCompleted())
            {
                return true;
            }

            return false;
        }

        void InvertDirection()
        {
            // If the effect is gone, a turn disposes the wall instead of swapping its limits.
            if (this.Electric == null && !this.IsDisposed)
            {
                this.Dispose();

                return;
            }

            // Swapping the limits makes the old start the new target, so repeated turns keep the
            // wall oscillating between the two points.
            Vector2 tmp = endPoint;
            endPoint = startPoint;
            startPoint = tmp;

            direction = Vector2.Negate(direction);
        }

        public override void Update(GameTime gameTime)
        {
            if (this.IsDisposed)
                return;

            if (this.Electric == null)
                return;

            // Collision is off while the effect is inactive or ending and on once it is running;
            // between start and running the body keeps its previous state.
            if (this.IsEndingElectric() || !this.IsStartingElectric())
                this.Body.Enabled = false;
            else if (this.IsRunningElectric())
                this.Body.Enabled = true;

            #region Mobilità
            // Each frame either turns, when the body has passed endPoint on its axis, or moves;
            // the turn frame itself adds no movement.
            if (this.TypeMove == TypeMove.Mobile)
            {
                if (this.TypeDirection == TypeDirection.FowardX &&
                    this.Body.Position.X > this.endPoint.X)
                {
                    this.TypeDirection = TypeDirection.BackX;
                    this.InvertDirection();
                }
                else if (this.TypeDirection == TypeDirection.BackX &&
                    this.Body.Position.X < this.endPoint.X)
                {
                    this.TypeDirection = TypeDirection.FowardX;
                    this.InvertDirection();
                }
                else if (this.TypeDirection == TypeDirection.FowardY &&
                    this.Body.Position.Y > this.endPoint.Y)
                {
                    this.TypeDirection = TypeDirection.BackY;
                    this.InvertDirection();
                }
                else if (this.TypeDirection == TypeDirection.BackY &&
                    this.Body.Position.Y < this.endPoint.Y)
                {
                    this.TypeDirection = TypeDirection.FowardY;
                    this.InvertDirection();
                }
                else
                {
                    // The speed is 10 units per second scaled by frame time; at 60 frames per
                    // second a step is about 0.167 units.
                    this.Body.Position += direction * 10 * (float)gameTime.ElapsedGameTime.TotalSeconds;
                }
            }
            #endregion

            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            if (IsDisposed)
                return;

            if (Electric == null)
                return;

            if (!Electric.MakeFirstUpdate)
                return;

            #region draw Electric
            GameManager2D.Instance.BeginSpriteBatchWorld(Electric.GetEffect());

            // Each segment keeps its stored coordinate along the line and takes the body's
            // coordinate on the moving axis, so the glow slides with the body.
            for (int x = 0; x < InfoTexE.Length; x++)
            {
                if (this.TypeOrientation == TypeOrientation.Horizontal)
                {
                    InfoTexE[x].Draw(gameTime, new Vector2(InfoTexE[x].Position.X, this.Body.Position.Y));
                }
                else if (this.TypeOrientation == TypeOrientation.Vertical)
                {
                    InfoTexE[x].Draw(gameTime, new Vector2(this.Body.Position.X, InfoTexE[x].Position.Y));
                }
            }

            GameManager2D.Instance.EndSpriteBatch();
            #endregion
        }

        public override void Dispose()
        {
            // Stopping the cycles and clearing the reference makes the Update, Draw and phase
            // checks treat the wall as effect-less.
            if (Electric != null)
            {
                Electric.DisableCycles();
                Electric = null;
            }

            base.Dispose();
        }
    }
}

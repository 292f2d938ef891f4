/*
 * Turns raw multi-touch input into two virtual analog sticks for the CompleteSticks pad type. Each
 * Update refreshes the TouchHelperBase and clears every stick value. It then assigns up to two
 * touches to the left or right stick by the half of the screen where each touch began. A stick's
 * raw value is the drag from the starting point to the current point, clamped per axis to that
 * stick's screen radius and scaled into -1 to 1. The angle is derived from that value and X is
 * then flipped. Other pad types leave all stick values untouched.
 */
using System;
using QuareMex.Common;
using QuareMex.Input.Sprite;
using QuareMex.Support;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace QuareMex.Input.MultiTouch
{
    public class TouchGamePad : BaseUpdateableDrawable
    {
        /// <summary>
        /// Update handles only TypeTouchPad.CompleteSticks.
        /// </summary>
        private TypeTouchPad Type;
        private Int32 widthScreen;
        /// <summary>
        /// Screen width and its half are measured once, at construction, and decide which stick a
        /// touch belongs to.
        /// </summary>
        private Int32 halfWidthScreen;
        private TouchHelperBase tHelper;

        private Vector2 _stickleft = Vector2.Zero;
        private Vector2 _stickright = Vector2.Zero;

        /// <summary>
        /// Radii are given in world units and converted once to screen pixels, the units that touch
        /// positions use for clamping.
        /// </summary>
        protected Single RadiusWorldStickL;
        protected Single RadiusScreenStickL;
        protected Single RadiusWorldStickR;
        protected Single RadiusScreenStickR;

        public TouchGamePad(TypeTouchPad type, float radiusWorldStickLeft, float radiusWorldStickRight, float radiusWorldButton)
        {
            this.Type = type;
            this.tHelper = new TouchHelperBase(false, true);
            this.RadiusWorldStickL = radiusWorldStickLeft;
            this.RadiusScreenStickL = Utility.ToScreenMeasure(this.RadiusWorldStickL);
            this.RadiusWorldStickR = radiusWorldStickRight;
            this.RadiusScreenStickR = Utility.ToScreenMeasure(this.RadiusWorldStickR);

            this.widthScreen = Utility.GetWidthScreen();
            this.halfWidthScreen = this.widthScreen / 2;
        }

        public Vector2 StickLeft { get { return this._stickleft; } }
        public Vector2 StickRight { get { return this._stickright; } }
        /// <summary>
        /// Origins hold where the driving touch began, in screen and in world coordinates, and are
        /// zero while that stick is idle.
        /// </summary>
        public Vector2 StickLeftOriginScreen { get; private set; }
        public Vector2 StickRightOriginScreen { get; private set; }
        public Vector2 StickLeftOriginWorld { get; private set; }
        public Vector2 StickRightOriginWorld { get; private set; }
        public Single StickLeftDegree { get; private set; }
        public Single StickRightDegree { get; private set; }

        public override void Update(GameTime gameTime)
        {
            this.tHelper.Update();
            if (this.Type == TypeTouchPad.CompleteSticks)
            {
                var touch1First = this.tHelper.Touch1First();
                var touch1 = this.tHelper.Touch1();
                var touch2First = this.tHelper.Touch2First();
                var touch2 = this.tHelper.Touch2();

                // Resetting first makes a stick that is not touched this frame read as zero
                // instead of keeping last frame's value.
                this._stickleft = Vector2.Zero;
                this._stickright = Vector2.Zero;
                this.StickLeftOriginScreen = Vector2.Zero;
                this.StickLeftOriginWorld = Vector2.Zero;
                this.StickRightOriginScreen = Vector2.Zero;
                this.StickRightOriginWorld = Vector2.Zero;

                // A touch counts only if both its first and its current locations are valid. A
                // touch that starts exactly on the screen's midline matches neither half and is
                // ignored.
                if (touch1First.State != TouchLocationState.Invalid && touch1.State != TouchLocationState.Invalid)
                {
                    if (touch1First.Position.X < this.halfWidthScreen)
                    {
                        this.StickLeftOriginScreen = touch1First.Position;
                        this.StickLeftOriginWorld = Utility.ToWorldCoordinates(touch1First.Position);
                        this._stickleft = touch1First.Position - touch1.Position;
                    }
                    else if (touch1First.Position.X > this.halfWidthScreen)
                    {
                        this.StickRightOriginScreen = touch1First.Position;
                        this.StickRightOriginWorld = Utility.ToWorldCoordinates(touch1First.Position);
                        this._stickright = touch1First.Position - touch1.Position;
                    }
                }
                if (touch2First.State != TouchLocationState.Invalid && touch2.State != TouchLocationState.Invalid)
                {
                    // The second touch fills a stick only while that stick is still zero, so the
                    // first touch wins when both start on the same side. A first touch that has
                    // not moved yet also reads as zero, so the second touch can take that stick
                    // over.
                    if (touch2First.Position.X < this.halfWidthScreen && this._stickleft == Vector2.Zero)
                    {
                        this.StickLeftOriginScreen = touch2First.Position;
                        this.StickLeftOriginWorld = Utility.ToWorldCoordinates(touch2First.Position);
                        this._stickleft = touch2First.Position - touch2.Position;
                    }
                    else if (touch2First.Position.X > this.halfWidthScreen && this._stickright == Vector2.Zero)
                    {
                        this.StickRightOriginScreen = touch2First.Position;
                        this.StickRightOriginWorld = Utility.ToWorldCoordinates(touch2First.Position);
                        this._stickright = touch2First.Position - touch2.Position;
                    }
                }

                // Example with a radius of 50 pixels: a touch that started at (100, 300) and is
                // now at (130, 280) gives (-30, 20). This scales to (-0.6, 0.4) and then flips to
                // (0.6, 0.4), so X is positive for a drag to the right and Y is positive for a
                // drag up.
                if (this._stickleft != Vector2.Zero)
                {
                    // Each axis is clamped on its own, so a long diagonal drag gives (1, 1) in
                    // magnitude rather than a unit-length vector.
                    if (this._stickleft.X > this.RadiusScreenStickL)
                    {
                        this._stickleft.X = 1;
                    }
                    else if (this._stickleft.X < -1 * this.RadiusScreenStickL)
                    {
                        this._stickleft.X = -1;
                    }
                    else
                    {
                        this._stickleft.X = this._stickleft.X / this.RadiusScreenStickL;
                    }

                    if (this._stickleft.Y > this.RadiusScreenStickL)
                    {
                        this._stickleft.Y = 1;
                    }
                    else if (this._stickleft.Y < -1 * this.RadiusScreenStickL)
                    {
                        this._stickleft.Y = -1;
                    }
                    else
                    {
                        this._stickleft.Y = this._stickleft.Y / this.RadiusScreenStickL;
                    }

                    // The angle comes from the start-minus-current vector before the X flip, with
                    // 90 degrees added.
                    this.StickLeftDegree = World2DExtend.VectorToAngleDegrees(this._stickleft) + 90;
                    this._stickleft.X = this._stickleft.X * -1;
                }
                // The right stick goes through the same clamping, angle and flip steps using its
                // own radius.
                if (this._stickright != Vector2.Zero)
                {
                    if (this._stickright.X > this.RadiusScreenStickR)
                    {
                        this._stickright.X = 1;
                    }
                    else if (this._stickright.X < -1 * this.RadiusScreenStickR)
                    {
                        this._stickright.X = -1;
                    }
                    else
                    {
                        this._stickright.X = this._stickright.X / this.RadiusScreenStickR;
                    }

                    if (this._stickright.Y > this.RadiusScreenStickR)
                    {
                        this._stickright.Y = 1;
                    }
                    else if (this._stickright.Y < -1 * this.RadiusScreenStickR)
                    {
                        this._stickright.Y = -1;
                    }
                    else
                    {
                        this._stickright.Y = this._stickright.Y / this.RadiusScreenStickR;
                    }
                    this.StickRightDegree = World2DExtend.VectorToAngleDegrees(this._stickright) + 90;
                    this._stickright.X = this._stickright.X * -1;
                }
                
            }

            

            // The base update runs for every pad type after the stick values are set.
            base.Update(gameTime);
        }
    }
}

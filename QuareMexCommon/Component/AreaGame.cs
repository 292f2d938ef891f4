/*
 * Describes a rectangular game area around a center point, with outer edges and inner playable
 * edges pulled in by per-axis margins, and tests whether a point lies inside the playable part.
 * The constructor computes every edge from the size, center and margins. TestPoint checks all four
 * playable edges at once, while the TestPoint* variants check one side each with the same
 * comparison. Y grows upward here: Top lies above the center and Bottom below it.
 */
using System;
using QuareMex.Common;
using Microsoft.Xna.Framework;

namespace QuareMex.Component
{
    public partial struct AreaGame
    {
        private Vector2 _center;
        private Single _marginX;
        private Single _marginY;
        /// <summary>
        /// Each edge vector carries one meaningful coordinate: Top and Bottom hold only Y, Left and
        /// Right hold only X, and the other component is zero.
        /// </summary>
        private Vector2 _top;
        private Vector2 _bottom;
        private Vector2 _right;
        private Vector2 _left;
        /// <summary>
        /// Playable edges are the outer edges moved inward by the margins, marking where players
        /// may go.
        /// </summary>
        private Vector2 _topPlayable;
        private Vector2 _bottomPlayable;
        private Vector2 _leftPlayable;
        private Vector2 _rightPlayable;
        private Single _width;
        private Single _height;

        public AreaGame(Single width, Single height, Vector2 center, float marginXForPlayers, float marginYForPlayers)
        {
            _width = width;
            _height = height;

            _center = center;
            // Example: width 20, height 10, center (0,0) and margins 1 and 2 give Top.Y 5,
            // Bottom.Y -5, Left.X -10 and Right.X 10, then playable edges at Y 3, Y -3, X -9 and X
            // 9.
            _top = new Vector2(0,_center.Y + (_height / 2));
            _bottom = new Vector2(0, _center.Y - (_height / 2));
            _left =   new Vector2(_center.X - (_width / 2), 0);
            _right =  new Vector2(_center.X + (_width / 2), 0);
            _marginX = marginXForPlayers;
            _marginY = marginYForPlayers;
            _topPlayable = new Vector2(_top.X, _top.Y - _marginY);
            _rightPlayable = new Vector2(_right.X - _marginX, _right.Y);
            _bottomPlayable = new Vector2(_bottom.X, _bottom.Y + _marginY);
            _leftPlayable = new Vector2(_left.X + _marginX, _left.Y);
        }

        public Vector2 Center
        {
            get { return _center; }
            private set { _center = value; }
        }

        public float MarginXForPlayers
        {
            get { return _marginX; }
            private set { _marginX = value; }
        }
        public float MarginYForPlayers
        {
            get { return _marginY; }
            private set { _marginY = value; }
        }
        public Vector2 Top
        {
            get { return _top; }
            private set { _top = value; }
        }
        public Vector2 Bottom
        {
            get { return _bottom; }
            private set { _bottom = value; }
        }
        public Vector2 Right
        {
            get { return _right; }
            private set { _right = value; }
        }
        public Vector2 Left
        {
            get { return _left; }
            private set { _left = value; }
        }
        public Vector2 TopPlayable
        {
            get { return _topPlayable; }
            private set { _topPlayable = value; }
        }
        public Vector2 BottomPlayable
        {
            get { return _bottomPlayable; }
            private set { _bottomPlayable = value; }
        }
        public Vector2 LeftPlayable
        {
            get { return _leftPlayable; }
            private set { _leftPlayable = value; }
        }
        public Vector2 RightPlayable
        {
            get { return _rightPlayable; }
            private set { _rightPlayable = value; }
        }
        public float Width
        {
            get { return _width; }
            private set { _width = value; }
        }
        public float Height
        {
            get { return _height; }
            private set { _height = value; }
        }

        /// <summary>
        /// Combines Left.X with Top.Y, so in this Y-up layout the result is the upper-left corner.
        /// </summary>
        public Vector2 GetTopLeft()
        {
            var result = Vector2.Zero;
            result.Y = this.Top.Y;
            result.X = this.Left.X;
            return result;
        }
         public Vector2 GetBottomLeft()
        {
            var result = Vector2.Zero;
            result.Y = this.Bottom.Y;
            result.X = this.Left.X;
            return result;
        }

        /// <summary>
        /// Left and Right both have a Y of zero, so the distance is the absolute difference of
        /// their X values, which equals Width when the width is not negative.
        /// </summary>
        public float GetWidth()
        {
            return Vector2.Distance(Left, Right);
        }
        public float GetHeight()
        {
            return Vector2.Distance(Top, Bottom);
        }

        public Boolean TestPoint(Vector2 point)
        {
            return this.TestPoint(point, 0);
        }
        /// <summary>
        /// The margin shrinks the allowed box on every side, and a negative margin widens it.
        /// Comparisons are strict, so a point exactly on a shrunk edge still counts as inside. With
        /// the example area, (0, 2.5) and margin 1 fails the top test because 3 &lt; 3.5, while (0,
        /// 2) passes because 3 &lt; 3 is false.
        /// </summary>
        public Boolean TestPoint(Vector2 point, Single margin)
        {
            if (_topPlayable.Y < point.Y + margin)
            {
                return false;
            }
            if (_rightPlayable.X < point.X + margin)
            {
                return false;
            }
            if(_bottomPlayable.Y > point.Y - margin)
            {
                return false;
            }
            if (_leftPlayable.X > point.X - margin)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Each single-side check uses the same comparison as the matching branch of TestPoint, so
        /// callers can test one edge and ignore the others.
        /// </summary>
        public Boolean TestPointTop(Vector2 point, Single margin)
        {
            if (_topPlayable.Y < point.Y + margin)
            {
                return false;
            }
            return true;
        }
        public Boolean TestPointBottom(Vector2 point, Single margin)
        {
            if (_bottomPlayable.Y > point.Y - margin)
            {
                return false;
            }
            return true;
        }
        public Boolean TestPointRight(Vector2 point, Single margin)
        {
            if (_rightPlayable.X < point.X + margin)
            {
                return false;
            }
            return true;
        }
        public Boolean TestPointLeft(Vector2 point, Single margin)
        {
            if (_leftPlayable.X > point.X - margin)
            {
                return false;
            }
            return true;
        }
    }
}

using Microsoft.Xna.Framework;

namespace QuareMex.Component
{
    #region AreaGame
    public partial struct AreaGame
    {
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
        public float GetPlayableWidth()
        {            
           return Vector2.Distance(LeftPlayable, RightPlayable);
        }
        public float GetWidth()
        {            
            return Vector2.Distance(Left, Right);
        }
        public float GetHeight()
        {            
              return Vector2.Distance(Top,Bottom);
        }
        public float GetPlayableHeight()
        {            
            return Vector2.Distance(TopPlayable,BottomPlayable);
        }
    }
    #endregion
}

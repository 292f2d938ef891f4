using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Common;
using QuareMex.Support;

namespace QuareMex.Component
{
    public enum TypeAlignmentText
    { 
         left,
         center,
         right
    }
    public enum TypeFontInX { Single,Double}
    #region Font in screen
    public partial class FontInScreen : BaseDrawable
    {
        
        public object Tag;
        public object Tag2;
        public float WidthForRightAlignment;
        public TypeAlignmentText AlignmentText;
        string _text;
        public string Text 
        {
            get { return _text; }  
        }
        public float WidthText { get; private set; }
        public float HeightText { get; private set; }
        public SpriteFont Font { get; private set; }
        public Color Color { get; set; }
        public Color Color2 { get; set; }
        public Vector2 Position2
        {
            get { return _pos2; }
        }
        public Vector2 Position
        {
            get { return _pos; }
            set
            {
                _pos = value;
                _pos2 = _pos;
                _pos2.X -= 3;
                _pos2.Y -= 3;                
                ApplyCenterText();
            }
        }
        public Vector2 Scale
        {
            get { return _scale; }
            set { _scale = value; }
        }

        float _rotation;
        public float Rotation
        {
            get { return _rotation; }
            set { _rotation = value; }
        }
        float _layerDepth;
        public float LayerDepth
        {
            get { return _layerDepth; }
            set { _layerDepth = value; }
        }                  
      
        TypeFontInX TypeFontInX;

        public Vector2 GetRealPosition()
        {
            return Position - PositionDiffForCenter;
        }

        #endregion
    }
}

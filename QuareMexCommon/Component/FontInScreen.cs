/*
 * Draws a text string with the shared SpriteBatch. Setting Text or Position re-measures the string
 * and recomputes an offset that shifts the drawing point for centre or right alignment. Types
 * other than Single also draw a second copy in Color2, 3 pixels up and to the left. The caller
 * must have begun the SpriteBatch before calling Draw.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Common;
using QuareMex.Support;

namespace QuareMex.Component
{
    /// <summary>
    /// The lower-case and capitalised names are handled identically by ApplyCenterText.
    /// </summary>
    public enum TypeAlignmentText
    { 
         left,
         center,
         right,
         Center,
         Right
    }
    public enum TypeFontInX { Single,Double, Font_L, LetterBitMap, TypeFont1, FontLarge_1 }
    #region Font in screen
    public partial class FontInScreen : BaseDrawable
    {
        
        public object Tag;
        public object Tag2;
        /// <summary>
        /// Reference width for right alignment: the text's right edge stays at position.X plus this
        /// value.
        /// </summary>
        public float WidthForRightAlignment;
        public TypeAlignmentText AlignmentText;
        string _text;
        Vector2 _pos;
        Vector2 _pos2;
        Vector2 _scale = Vector2.One;

        public FontInScreen(string fontName, Color color, Vector2 position, string text, TypeAlignmentText alignmentText)
            : this(TypeFontInX.Single, fontName, color, color, position, text, alignmentText)
        {
        }

        public FontInScreen(TypeFontInX typeFontInX, string fontName, Color color, Color color2, Vector2 position)
            : this(typeFontInX, fontName, color, color2, position, String.Empty)
        {
        }

        public FontInScreen(TypeFontInX typeFontInX, string fontName, Color color, Color color2, Vector2 position, string text)
            : this(typeFontInX, fontName, color, color2, position, text, TypeAlignmentText.left)
        {
        }

        /// <summary>
        /// Un testo sullo schermo; se non è Single, color è l'ombra disegnata sotto color2.
        /// Allineato a destra, il testo finisce a WidthForRightAlignment da position: se è 0, alla fine del testo iniziale.
        /// </summary>
        public FontInScreen(TypeFontInX typeFontInX, string fontName, Color color, Color color2, Vector2 position, string text, TypeAlignmentText alignmentText)
        {
            // Order matters here: Font must be loaded before Text is set, because the Text setter
            // measures with it. The right-alignment width is read after Text, and Position comes
            // last so the final measurement uses that width.
            TypeFontInX = typeFontInX;
            Font = GameManager2D.Instance.Content.Load<SpriteFont>(fontName);
            Color = color;
            Color2 = color2;
            AlignmentText = alignmentText;
            Text = text;
            // For right alignment, stores the starting width. For example, with "100" 30 pixels
            // wide, a later "1000" 40 pixels wide is drawn 10 pixels further left so both end at
            // the same point.
            if (AlignmentText == TypeAlignmentText.Right || AlignmentText == TypeAlignmentText.right)
                WidthForRightAlignment = WidthText;
            Position = position;
        }

        public string Text 
        {
            get { return _text; }  
            set
            {
                // Null is stored as an empty string, so measuring and drawing never see null.
                _text = value ?? String.Empty;
                ApplyCenterText();
            }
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
                // The second copy sits 3 pixels up and to the left of the first.
                _pos2.X -= 3;
                _pos2.Y -= 3;                
                ApplyCenterText();
            }
        }
        public Vector2 Scale
        {
            get { return _scale; }
            // Changing the scale does not re-measure: WidthText and the alignment offset keep the
            // old scale until Text or Position is set again.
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

        Vector2 PositionDiffForCenter { get; set; }

        /// <summary>
        /// Called from both setters; it needs Font to be loaded. Centred text with a size of
        /// (80,20) gets an offset of (40,10).
        /// </summary>
        void ApplyCenterText()
        {
            Vector2 size = Font.MeasureString(_text ?? String.Empty) * _scale;
            WidthText = size.X;
            HeightText = size.Y;
            if (AlignmentText == TypeAlignmentText.Center || AlignmentText == TypeAlignmentText.center)
                PositionDiffForCenter = size / 2;
            else if (AlignmentText == TypeAlignmentText.Right || AlignmentText == TypeAlignmentText.right)
                PositionDiffForCenter = new Vector2(WidthText - WidthForRightAlignment, 0);
            else
                PositionDiffForCenter = Vector2.Zero;
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = GameManager2D.Instance.SpriteBatch;
            spriteBatch.DrawString(Font, _text, _pos - PositionDiffForCenter, Color, _rotation, Vector2.Zero, _scale, SpriteEffects.None, _layerDepth);
            // The second copy is drawn after the first, so in deferred mode it appears on top.
            if (TypeFontInX != TypeFontInX.Single)
                spriteBatch.DrawString(Font, _text, _pos2 - PositionDiffForCenter, Color2, _rotation, Vector2.Zero, _scale, SpriteEffects.None, _layerDepth);
        }

        /// <summary>
        /// Each call re-measures the text through the setters, even when the text and position are
        /// unchanged.
        /// </summary>
        public void Draw(GameTime gameTime, string text, Vector2 position)
        {
            Text = text;
            Position = position;
            Draw(gameTime);
        }

        /// <summary>
        /// The top-left point actually used to draw the main copy.
        /// </summary>
        public Vector2 GetRealPosition()
        {
            return Position - PositionDiffForCenter;
        }

        #endregion
    }
}

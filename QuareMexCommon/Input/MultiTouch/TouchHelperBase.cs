/*
 * Reads up to four touches by their position in the current touch collection. Touch1 to Touch4 and
 * ValidTouch1 to ValidTouch4 pass indexes 0 to 3 to GetTouchLocation and ValidTouchGeneric. The
 * TouchInMove flag is fixed at construction and is false by default.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using QuareMex.Support;

namespace QuareMex.Input.MultiTouch
{    
    #region MultiTouch Base Class

    public partial class TouchHelperBase
    {
        #region Fields

        private bool TouchInMove;
        /// <summary>
        /// Holds an XNA TouchCollection, the set of touch points read for one frame.
        /// </summary>
        private TouchCollection TouchLocationCurrent;

        #endregion

        #region Constructor & Initialize

        /// <summary>
        /// Same as passing false for touchInMove.
        /// </summary>
        public TouchHelperBase() : this(false) 
        { }

        public TouchHelperBase(bool touchInMove)    
        {
            this.TouchInMove = touchInMove;            
        }

        #endregion

        #region Method Public        

        public TouchLocation Touch1()
        {
            return this.GetTouchLocation(0);
        }

        public TouchLocation Touch2()
        {
            return this.GetTouchLocation(1);
        }

        public TouchLocation Touch3()
        {
            return this.GetTouchLocation(2);
        }

        public TouchLocation Touch4()
        {
            return this.GetTouchLocation(3);
        }

        public bool ValidTouch1()
        {
            return this.ValidTouchGeneric(0);
        }

        public bool ValidTouch2()
        {
            return this.ValidTouchGeneric(1);
        }

        public bool ValidTouch3()
        {
            return this.ValidTouchGeneric(2);
        }

        public bool ValidTouch4()
        {
            return this.ValidTouchGeneric(3);
        }

        #endregion
    }

    #endregion
}

/*
 * Base state for a timed value cycle: protected fields for targets, frame counts and completion
 * flags, which derived classes drive themselves. IsActive and Step can be written only from inside
 * the class hierarchy. The only behaviour here is switching IsActive on through Active() and off
 * through Disable().
 */
using Microsoft.Xna.Framework;

namespace QuareMex.Common
{
    #region CustomCycle
    public class CustomCycle
    {
        protected float StepReverse;
        protected float ValueFinal;
        protected float Defaultvalue;
        protected int NumberFrame;

        
        protected bool stepEnable;
        protected bool stepReverseEnable;
        protected bool numberFrameEnable;

        
        protected bool stepCompleted;
        protected bool stepReverseCompleted;
        protected bool numberFrameCompleted;



        protected int currentNumberFrame;
        public float currentValueFinal;

        protected bool automaticDisable;

        protected bool inverso;
        TypeIncrement TypeIncrement;

        public CustomCycle() { }
        public bool IsActive { get; protected set; }
        public float Step { get; protected set; }

        /// <summary>
        /// Write-only: subclasses can set the increment type, but nothing in this class reads it
        /// back.
        /// </summary>
        protected TypeIncrement StepTypeIncrement
        {
            set { TypeIncrement = value; }
        }

        protected void Active()
        {
            IsActive = true;
        }
        /// <summary>
        /// Virtual so that a subclass can add its own teardown; the base version only clears
        /// IsActive.
        /// </summary>
        public virtual void Disable()
        {
            IsActive = false;
        }
    }
    #endregion
}

/*
 * Animates a Vector4 over time in three phases: a linear ramp from StartValue to FinalValue over
 * StepMilliseconds, a hold at FinalValue for Milliseconds, then a ramp to FinalValueReverse over
 * StepMillisecondReverse. Callers start it with Active(...), call Update once per frame, and read
 * CurrentFinalValue. After the last phase, Behavior decides whether it stops, restarts or keeps
 * oscillating. IsActive is a ValueChanged<bool> field, so its Changed flag records activation and
 * deactivation until the flag is reset.
 */
using Microsoft.Xna.Framework;

namespace QuareMex.Common
{
    /// <summary>
    /// In Update, only WhenCompleted_Fix and Nulla hold the final value, only WhenCompleted_Restart
    /// and OscillationFromParameterStartToEnd loop, and every other value disables the cycle at the
    /// end.
    /// </summary>
    public enum BehaviorCustomCycle{ WhenCompleted_Disable,   WhenCompleted_Restart, WhenCompleted_Fix,
        OscillationFromParameterStartToEnd, Transition, NormalCycle, Nulla, Wait }
    public class CustomCycleNew 
    {
        private BehaviorCustomCycle Behavior;
        private readonly  int LengthArray;
        public ValueChanged<bool> IsActive;


        private bool Stopping;

        protected float[] DiffAbs_BetweenFinal_Start;
        protected float[] DiffAbs_BetweenFinal_FinalReverse;


        protected int StepMilliseconds;
        protected int Milliseconds;
        protected int StepMillisecondReverse;
        protected int CurrentMilliseconds;//tempo di esecuzione totale

        

        protected bool StepEnable;
        protected bool StepReverseEnable;
        protected bool NumberFrameEnable;
     
        protected bool NumberFrameCompleted;


       
        int CountRecursive;
        int CountRecursiveTemp;

        Vector4 StartValue;
        Vector4 FinalValue;
        Vector4 FinalValueReverse;
        bool StepCompleted;
        bool StepReverseCompleted;

        /// <summary>
        /// Il valore attuale del ciclo.
        /// </summary>
        public Vector4 CurrentFinalValue { get; private set; }

        /// <summary>
        /// When all three durations are zero the behaviour becomes WhenCompleted_Fix, so the value
        /// stays at finalValue instead of disabling on the first Update. Otherwise the
        /// parametersForCustomCycleNew overload used here sets the reverse target to startValue, so
        /// the cycle ends back where it began and then disables.
        /// </summary>
        public void Active(bool active, Vector4 startValue, Vector4 finalValue, int stepMillisecond, int millisecond, int stepMillisecondReverse)
        {
            Active(new parametersForCustomCycleNew(active, stepMillisecond + millisecond + stepMillisecondReverse == 0 ? BehaviorCustomCycle.WhenCompleted_Fix : BehaviorCustomCycle.WhenCompleted_Disable,
                startValue, finalValue, stepMillisecond, millisecond, stepMillisecondReverse));
        }

        /// <summary>
        /// Da StartValue a FinalValue in StepMillisecond, fermo per Millisecond, poi a FinalValueReverse in StepMillisecondReverse;
        /// alla fine si comporta secondo Behavior.
        /// </summary>
        public void Active(parametersForCustomCycleNew parameters)
        {
            // Copies every parameter and clears the clock and all completion flags, so calling it
            // again restarts the cycle from zero.
            Behavior = parameters.Behavior;
            StartValue = parameters.StartValue;
            FinalValue = parameters.FinalValue;
            FinalValueReverse = parameters.FinalValueReverse;
            StepMilliseconds = parameters.StepMillisecond;
            Milliseconds = parameters.Millisecond;
            StepMillisecondReverse = parameters.StepMillisecondReverse;
            CurrentMilliseconds = 0;
            StepCompleted = false;
            StepReverseCompleted = false;
            NumberFrameCompleted = false;
            // Without a ramp phase the value jumps straight to FinalValue, so the first Update
            // does not need to run for it to be correct.
            CurrentFinalValue = StepMilliseconds > 0 ? StartValue : FinalValue;
            // Assigned last, so IsActive.Changed is raised only after the cycle state is fully
            // set.
            IsActive.Value = parameters.Active;
        }

        public void Disable()
        {
            IsActive.Value = false;
        }

        /// <summary>
        /// Avanza il ciclo; torna true se il valore è cambiato.
        /// </summary>
        public bool Update(GameTime gameTime)
        {
            // An inactive cycle neither advances its clock nor reports a change.
            if (!IsActive.Value)
                return false;

            Vector4 previous = CurrentFinalValue;
            // Fractional milliseconds are dropped on every frame: a 16.67 ms frame adds 16.
            CurrentMilliseconds += (int)gameTime.ElapsedGameTime.TotalMilliseconds;

            // In hold mode the cycle never reaches the reverse phase and stays at FinalValue for
            // as long as it is active.
            bool hold = Behavior == BehaviorCustomCycle.WhenCompleted_Fix || Behavior == BehaviorCustomCycle.Nulla;
            int endHold = StepMilliseconds + Milliseconds;
            int end = endHold + StepMillisecondReverse;

            if (CurrentMilliseconds < StepMilliseconds)
            {
                // This branch runs only when StepMilliseconds is greater than the clock, so the
                // division cannot be by zero; with 200 ms and a clock of 50, t = 0.25.
                CurrentFinalValue = Vector4.Lerp(StartValue, FinalValue, CurrentMilliseconds / (float)StepMilliseconds);
            }
            else if (hold || CurrentMilliseconds < endHold)
            {
                StepCompleted = true;
                CurrentFinalValue = FinalValue;
                // NumberFrameCompleted becomes true only in hold mode, and that flag is what
                // IsFixCompleted reports.
                NumberFrameCompleted = hold;
            }
            else if (CurrentMilliseconds < end)
            {
                StepCompleted = true;
                // This branch needs StepMillisecondReverse > 0, which makes the division safe. For
                // example, with step 200, hold 100, reverse 200 and a clock of 400, t = (400 -
                // 300) / 200 = 0.5.
                CurrentFinalValue = Vector4.Lerp(FinalValue, FinalValueReverse, (CurrentMilliseconds - endHold) / (float)StepMillisecondReverse);
            }
            else
            {
                StepCompleted = true;
                StepReverseCompleted = true;
                CurrentFinalValue = FinalValueReverse;
                if (Behavior == BehaviorCustomCycle.WhenCompleted_Restart)
                {
                    // The value has just reached FinalValueReverse; the next Update starts the
                    // ramp again from StartValue.
                    CurrentMilliseconds = 0;
                }
                else if (Behavior == BehaviorCustomCycle.OscillationFromParameterStartToEnd)
                {
                    CurrentMilliseconds = 0;
                    // The next leg starts from the reverse value while FinalValue stays the same,
                    // so the value swings between FinalValueReverse and FinalValue.
                    StartValue = FinalValueReverse;
                }
                else
                {
                    IsActive.Value = false;
                }
            }
            // Reports only real changes, so callers can skip work when the value did not move this
            // frame.
            return CurrentFinalValue != previous;
        }

        public bool IsStepCompleted()
        {
            return StepCompleted;
        }

        public bool IsStepReverseCompleted()
        {
            return StepReverseCompleted;
        }

        public int GetCurrentMilliseconds()
        {
            return CurrentMilliseconds;
        }

        public bool IsFixCompleted()
        {
            return NumberFrameCompleted;
        }
    }
}

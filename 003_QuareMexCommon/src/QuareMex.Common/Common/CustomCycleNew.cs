using Microsoft.Xna.Framework;

namespace QuareMex.Common
{
    public enum BehaviorCustomCycle{ WhenCompleted_Disable,   WhenCompleted_Restart, WhenCompleted_Fix} 
    public class CustomCycleNew 
    {
        private BehaviorCustomCycle Behavior;
        private readonly  int LenghtArray;
        public ValueChanged<bool> IsActived;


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


       
        int CountRecorsive;
        int CountRecorsiveTemp;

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

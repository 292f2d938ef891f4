using System;
using Microsoft.Xna.Framework;
using QuareMex.Model;
using QuareMex.Primitive;
using QuareMex.Support;

namespace QuareMex.Common
{
    public partial class Timer : BaseUpdateable, IDisposable
    {
        public string TagString;
        int Minuti;
        int Secondi;
        int Millisecondi;
      
        public Timer()
        {
            IsSuspend = true;
        }
       
        public bool IsDisposed { get; private set; }

        public bool IsSuspend { get; private set; }

        public bool IsPause { get; }

        public bool IsPauseOrSuspend
        {
            get
            {
                if (IsPause || IsSuspend)
                    return true;
                return false;
            }
        }

        public TimeSpan TimeElapsed
        {
            get
            {
                return timeElapsed;
            }
        }

        public void Suspend()
        {
            IsSuspend = true;
            startTime = TimeSpan.Zero;
        }

        public void Continue()
        {
            IsSuspend = false;
        }

        public bool IsZero()
        {
            if (timeElapsed.TotalSeconds <= 0) return true;
            return false;
        }

        public TimeSpan GetCurrentTime()
        {
            return this.timeElapsed;
        }

        public void Dispose()
        {
            IsDisposed = true;
        }
    }
}

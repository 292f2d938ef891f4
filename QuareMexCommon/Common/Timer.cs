/*
 * Countdown timer driven by game time. Reset sets the duration and starts counting; each Update
 * adds the elapsed time to startTime and recomputes the remaining time as duration minus
 * startTime, which goes negative after expiry because it is not clamped. Suspend also zeroes
 * startTime, so after Continue the count runs again from the full duration.
 */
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
        TimeSpan timeElapsed;
        TimeSpan startTime;
      
        /// <summary>
        /// Starts suspended with zero duration, so IsZero is true until Reset is called.
        /// </summary>
        public Timer()
        {
            IsSuspend = true;
        }

        /// <summary>
        /// Un conto alla rovescia che parte subito.
        /// </summary>
        public Timer(int minuti, int secondi, int millisecondi)
        {
            Reset(minuti, secondi, millisecondi);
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

        /// <summary>
        /// Built from minutes, seconds and milliseconds: Minuti 1 and Secondi 30 make 90 seconds.
        /// </summary>
        TimeSpan GetDuration()
        {
            return new TimeSpan(0, 0, Minuti, Secondi, Millisecondi);
        }

        /// <summary>
        /// Riparte dall'ultima durata.
        /// </summary>
        public void Reset()
        {
            startTime = TimeSpan.Zero;
            timeElapsed = GetDuration();
            IsSuspend = false;
        }

        public void Reset(int minuti, int secondi, int millisecondi)
        {
            Minuti = minuti;
            Secondi = secondi;
            Millisecondi = millisecondi;
            Reset();
        }

        public override void Update(GameTime gameTime)
        {
            if (IsPauseOrSuspend)
                return;
            startTime += gameTime.ElapsedGameTime;
            // Past the end this becomes negative, which IsZero still treats as finished.
            timeElapsed = GetDuration() - startTime;
        }

        /// <summary>
        /// Il tempo trascorso, da 0 a 1.
        /// </summary>
        public float GetUnity()
        {
            // A zero duration counts as complete; otherwise, for example, 500 ms elapsed of 2000
            // gives 0.25, capped at 1.
            double duration = GetDuration().TotalMilliseconds;
            if (duration <= 0)
                return 1;
            return (float)Math.Min(1, startTime.TotalMilliseconds / duration);
        }

        public float GetUnityReverse()
        {
            return 1 - GetUnity();
        }

        /// <summary>
        /// Only marks the timer as disposed; Update keeps running regardless.
        /// </summary>
        public void Dispose()
        {
            IsDisposed = true;
        }
    }
}

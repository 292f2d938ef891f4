/*
 * Per-pad vibration state machine advanced by Update. In the Vibration or Pause state it advances
 * its Timer and calls ApplyVibration with zeros when the timer reaches zero. It switches between
 * vibration and pause as the timer's pause flag turns on and off. In the Nothing state Update
 * returns at once. Reset and Dispose both call ApplyVibration with zeros.
 */
using System;
using Microsoft.Xna.Framework;
using QuareMex.Common;

namespace QuareMex.Input.GamePad
{
    internal partial class GamePadVibration : IDisposable
    {
        #region Fields

        Timer Timer; 
        internal PadVibrationState State;            
       
        float LeftMotor;
        float RightMotor;

        #endregion

        #region Property Internal

        internal PlayerIndex playerIndex { get; private set; }

        #endregion

        #region Method Public       

        internal void Update(GameTime gameTime)
        {
            if (this.State == PadVibrationState.Nothing) { return; }

            if (this.State == PadVibrationState.Vibration || this.State == PadVibrationState.Pause)
            {
                // aggiorno il Timer della vibrazione della canetta
                this.Timer.Update(gameTime);

                //quando il timer della vibrazione è 0 spengo la vibrazione ed imposto il padVibrationState a Nothing
                if (this.Timer.IsZero())
                {
                    this.ApplyVibration(0, 0, 0);
                    return;
                }

                // A pause is entered only from Vibration and left only from Pause, so each switch
                // is applied once rather than on every frame.
                if (this.Timer.IsPause && this.State == PadVibrationState.Vibration)
                {
                    this.ApplyPauseOnVibration();
                    return;
                }

                if (!this.Timer.IsPause && this.State == PadVibrationState.Pause)
                {
                    this.ApplyPauseOffVibration();
                }
            }
        }

        internal void Reset()
        {
            this.ApplyVibration(0, 0, 0);
        }

        #endregion

        #region IDisposable Member

        public void Dispose()
        {
            this.ApplyVibration(0, 0, 0);
        }

        #endregion
    }
}

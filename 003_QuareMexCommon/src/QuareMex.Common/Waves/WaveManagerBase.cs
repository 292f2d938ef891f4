using System;
using Microsoft.Xna.Framework;
using QuareMex.Common;
using QuareMex.Support;

namespace QuareMex.Waves
{
    public class WaveManagerBase : BaseUpdateable, IDisposable
    {
        Timer timerDurataWave = new Timer();
        Timer timerDurataSubWave = new Timer();

        public bool Suspended { get;private set; }
        public int CurrentIndex { get;private set; }

        int onda;

        protected virtual void DefinitionWaves()
        {
            throw new Exception();
        }

        public void SuspedWaves()
        {
            Suspended = true;
            timerDurataWave.Suspend();
            timerDurataSubWave.Suspend();
        }

        public void ContinueWaves()
        {
            Suspended = false;
            timerDurataWave.Continue();
            timerDurataSubWave.Continue();
        }

        public void Dispose()
        {
            this.timerDurataWave.Dispose();
            this.timerDurataSubWave.Dispose();
        }
    }
}

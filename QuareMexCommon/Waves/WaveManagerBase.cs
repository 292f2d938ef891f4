/*
 * Runs a cyclic sequence of waves that a subclass defines in DefinitionWaves, and the base version
 * throws. Two timers count down, in seconds, the whole wave and its sub-wave. Callers pull enemies
 * and bonuses on demand, and the subclass's GetObj creates them. The base constructor calls the
 * virtual DefinitionWaves before any subclass constructor body has run, so an override must not
 * rely on fields set there.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using QuareMex.Common;
using QuareMex.Support;

namespace QuareMex.Waves
{
    public class WaveManagerBase : BaseUpdateable, IDisposable
    {
        /// <summary>
        /// Timer's default constructor leaves these suspended; StartWave resets and starts them.
        /// </summary>
        Timer timerDurataWave = new Timer();
        Timer timerDurataSubWave = new Timer();

        public bool Suspended { get;private set; }
        public int CurrentIndex { get;private set; }

        int onda;
        readonly List<WaveContainer> listWaves = new List<WaveContainer>();

        public event EventHandler<EventWaveCheckEnemyArgs> EventWaveCheckEnemy;

        /// <summary>
        /// Definisce le ondate e parte dalla prima; dopo l'ultima si ricomincia.
        /// </summary>
        public WaveManagerBase()
        {
            // At least one wave must be added, or the modulo in StartWave divides by zero.
            DefinitionWaves();
            StartWave();
        }

        public WaveContainer CurrentWave
        {
            get { return listWaves[CurrentIndex]; }
        }

        /// <summary>
        /// Note the order: sub-wave duration first, then wave duration, both in seconds.
        /// </summary>
        protected WaveContainer GetNewWave(int durataSubWave, int durataWave)
        {
            WaveContainer wave = new WaveContainer(durataSubWave, durataWave);
            listWaves.Add(wave);
            return wave;
        }

        /// <summary>
        /// The base version returns null; override it to turn a type into a game object.
        /// </summary>
        protected virtual object GetObj(Type type)
        {
            return null;
        }

        void StartWave()
        {
            // The modulo wraps around: with 3 waves and onda 4, the index is 1.
            CurrentIndex = onda % listWaves.Count;
            CurrentWave.ResetWaveEnemy();
            CurrentWave.ResetWaveBonus();
            timerDurataWave.Reset(0, CurrentWave.DurataWave, 0);
            timerDurataSubWave.Reset(0, CurrentWave.DurataSubWave, 0);
            // Timer.Reset clears suspension, so this puts it back when the manager is suspended.
            if (Suspended)
            {
                timerDurataWave.Suspend();
                timerDurataSubWave.Suspend();
            }
        }

        public override void Update(GameTime gameTime)
        {
            if (Suspended)
                return;

            timerDurataWave.Update(gameTime);
            timerDurataSubWave.Update(gameTime);
            // The end of a wave takes priority; a sub-wave expiring in the same frame is covered
            // by the full wave reset.
            if (timerDurataWave.IsZero())
            {
                onda++;
                StartWave();
            }
            else if (timerDurataSubWave.IsZero())
            {
                CurrentWave.ResetSubWaveEnemy();
                CurrentWave.ResetSubWaveBonus();
                // Restarts the sub-wave timer with its last duration.
                timerDurataSubWave.Reset();
            }
        }

        public object GetEnemy()
        {
            return GetObjWave(CurrentWave.WaveEnemy);
        }

        public object GetStartEnemy()
        {
            return GetStartObjWave(CurrentWave.WaveEnemy);
        }

        public object GetBonus()
        {
            return GetObjWave(CurrentWave.WaveBonus);
        }

        public object GetStartBonus()
        {
            return GetStartObjWave(CurrentWave.WaveBonus);
        }

        /// <summary>
        /// Il prossimo oggetto della sotto-ondata, sorteggiato tra le definizioni; null se la sotto-ondata li ha già dati tutti,
        /// se è uscito un oggetto nullo o se chi gestisce EventWaveCheckEnemy ne ha già abbastanza di quel tipo.
        /// </summary>
        object GetObjWave(Wave wave)
        {
            if (Suspended || wave == null || !wave.CanReleaseObj)
                return null;
            // Once the quota is used up, the wave stops trying to release objects.
            if (wave.ObjRelease >= wave.Obj)
            {
                wave.CanReleaseObj = false;
                return null;
            }

            // Draws a number from 1 to 100 inclusive to pick a definition.
            DefinitionObjPerc? def = wave.GetRandomDefinition(Utility.Random.Next(1, 101));
            if (def == null)
                return null;
            // The check runs only when a cap is set and a handler is attached. A cancelled draw is
            // not counted, so the quota stays the same.
            if (def.Value.MaxNumber > 0 && EventWaveCheckEnemy != null)
            {
                EventWaveCheckEnemyArgs args = new EventWaveCheckEnemyArgs(def.Value.TypeObj, def.Value.MaxNumber);
                EventWaveCheckEnemy(this, args);
                if (args.Cancel)
                    return null;
            }
            // Null-object draws count toward the quota: with Obj 10 and 3 such draws, at most 7
            // real objects appear.
            wave.ObjRelease++;
            if (def.Value.TypeObj == typeof(ObjectNull))
                return null;
            return GetObj(def.Value.TypeObj);
        }

        object GetStartObjWave(Wave wave)
        {
            if (Suspended || wave == null || !wave.CanReleaseStartObj)
                return null;
            if (wave.StartObjRelease >= wave.ListDefStartWave.Count)
            {
                wave.CanReleaseStartObj = false;
                return null;
            }
            // The post-increment hands out the start definitions in list order, one per call.
            return GetObj(wave.ListDefStartWave[wave.StartObjRelease++]);
        }

        protected virtual void DefinitionWaves()
        {
            // Always throws, so every subclass must override it.
            throw new Exception();
        }

        /// <summary>
        /// Suspending also stops GetEnemy and GetBonus from handing out anything.
        /// </summary>
        public void SuspendWaves()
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

    /// <summary>
    /// A handler sets Cancel to veto the draw, for example when MaxNumber of that type are already
    /// present.
    /// </summary>
    public class EventWaveCheckEnemyArgs : EventArgs
    {
        public EventWaveCheckEnemyArgs(Type enemy, int maxNumber)
        {
            Enemy = enemy;
            MaxNumber = maxNumber;
        }

        public Type Enemy { get; private set; }
        public int MaxNumber { get; private set; }
        public bool Cancel { get; set; }
    }
}

using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Common;
using QuareMex.Support;

namespace QuareMex.PixelShader.Base
{
    #region InstanceBase
    /// <summary>
    /// Un'istanza di un effetto, guidata dai suoi cicli: è libera quando nessun ciclo è attivo.
    /// </summary>
    public class InstanceBase
    {
        /// <summary>
        /// Position is written through Value in SetPosition.
        /// </summary>
        public ValueChanged<Vector2> Position;
        /// <summary>
        /// Set only for ListInstanceEffect. Under ListInstance it stays null.
        /// </summary>
        internal Effect Effect;

        public InstanceBase()
        {
            ListCustomCycle = new List<CustomCycleNew>();
        }

        public List<CustomCycleNew> ListCustomCycle { get; private set; }

        /// <summary>
        /// L'istanza è stata aggiornata almeno una volta dall'attivazione.
        /// </summary>
        public bool MakeFirstUpdate { get; internal set; }

        public void Reset()
        {
            // Also clears MakeFirstUpdate, so the next UpdateSub sees the instance as freshly
            // started.
            DisableCycles();
            MakeFirstUpdate = false;
        }

        public CustomCycleNew GetFirst()
        {
            // Needs at least one cycle. The base InitializeItemEffect adds two, and an index past
            // the list throws.
            return ListCustomCycle[0];
        }

        public CustomCycleNew GetSecond()
        {
            return ListCustomCycle[1];
        }

        public bool IsActive()
        {
            return ListCustomCycle.Exists(c => c.IsActive.Value);
        }

        public void DisableCycles()
        {
            for (int i = 0; i < ListCustomCycle.Count; i++)
                ListCustomCycle[i].Disable();
        }

        public void SetPosition(Vector2 position)
        {
            Position.Value = position;
        }

        /// <summary>
        /// L'effetto proprio dell'istanza (ListInstanceEffect).
        /// </summary>
        public Effect GetEffect()
        {
            return Effect;
        }
    }
    #endregion

    #region PixelShaderBaseNew
    /// <summary>
    /// Un effetto con un gruppo di istanze: ListInstance le scrive tutte nello stesso effetto,
    /// ListInstanceEffect dà ad ogni istanza una copia dell'effetto.
    /// </summary>
    public class PixelShaderBaseNew<T> where T : InstanceBase, new()
    {
        readonly TypePixelShaderBase typePixelShaderBase;
        readonly int maxInstances;
        protected List<T> ListInstance;

        /// <param name="reserved">Sempre 0 nei chiamanti.</param>
        public PixelShaderBaseNew(TypePixelShaderBase typePixelShaderBase, string path, bool contentCommon, int instances, int maxInstances, int reserved)
        {
            this.typePixelShaderBase = typePixelShaderBase;
            this.maxInstances = maxInstances;
            Effect = GameManager2D.Instance.Content.Load<Effect>(path);
            Viewport viewport = GameManager2D.Instance.GraphicsDeviceManager.GraphicsDevice.Viewport;
            // Height-to-width ratio with x fixed at 1, e.g. 800×480 gives (1, 0.6).
            VRatio = new Vector2(1f, viewport.Height / (float)viewport.Width);
            // Capacity is reserved up to maxInstances. Only instances are created now, and the
            // rest are added on demand.
            ListInstance = new List<T>(maxInstances);
            for (int i = 0; i < instances; i++)
                AddInstance();
        }

        public Effect Effect { get; private set; }
        protected Vector2 VRatio { get; private set; }

        T AddInstance()
        {
            T item = new T();
            if (typePixelShaderBase == TypePixelShaderBase.ListInstanceEffect)
                item.Effect = Effect.Clone();
            // Called before Add, so index equals the position the item takes in ListInstance.
            InitializeItemEffect(ListInstance.Count, item);
            ListInstance.Add(item);
            return item;
        }

        /// <summary>
        /// Un'istanza libera, o null se sono tutte in uso.
        /// </summary>
        protected T GetFreeInstance()
        {
            // Reuses the first idle instance, then grows up to maxInstances. Null when all are
            // busy.
            T item = ListInstance.Find(i => !i.IsActive());
            if (item == null && ListInstance.Count < maxInstances)
                item = AddInstance();
            return item;
        }

        /// <summary>
        /// Attiva un'istanza in position con i suoi due cicli; null se non ce ne sono di libere.
        /// </summary>
        public T Active(Vector2 position, parametersForCustomCycleNew first, parametersForCustomCycleNew second)
        {
            T item = GetFreeInstance();
            if (item == null)
                return null;
            // Reset drops any cycles left from the instance's previous use before the new ones
            // start.
            item.Reset();
            item.SetPosition(position);
            item.GetFirst().Active(first);
            item.GetSecond().Active(second);
            return item;
        }

        public Effect GetEffect()
        {
            return IsActive() ? Effect : null;
        }

        public virtual bool IsActive()
        {
            return ListInstance.Exists(i => i.IsActive());
        }

        public virtual void Disable()
        {
            for (int i = 0; i < ListInstance.Count; i++)
                ListInstance[i].DisableCycles();
        }

        /// <summary>
        /// Avanza i cicli delle istanze attive e passa all'effetto i loro valori; torna true se qualcosa è cambiato.
        /// </summary>
        public virtual bool Update(GameTime gameTime)
        {
            bool changed = false;
            for (int i = 0; i < ListInstance.Count; i++)
            {
                T item = ListInstance[i];
                // Read before the cycles advance, so an instance whose cycles end this frame still
                // gets one last UpdateSub with the final values.
                bool active = item.IsActive();
                for (int c = 0; c < item.ListCustomCycle.Count; c++)
                    changed |= item.ListCustomCycle[c].Update(gameTime);
                if (active)
                {
                    UpdateSub(gameTime, i, item);
                    item.MakeFirstUpdate = true;
                }
            }
            return changed;
        }

        protected virtual void InitializeItemEffect(int index, T item)
        {
            item.ListCustomCycle.Add(new CustomCycleNew());
            item.ListCustomCycle.Add(new CustomCycleNew());
        }

        protected virtual void UpdateSub(GameTime gameTime, int index, T item)
        {
        }
    }
    #endregion
}

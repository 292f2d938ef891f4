using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Common;
using QuareMex.Support;

namespace QuareMex.PixelShader.Base
{
    public partial class PixelShaderBase
    {
        /// <summary>
        /// Proprietà relativa alla gestione dell'effect.
        /// </summary>
        public Effect Effect { get; private set; }
        /// <summary>
        /// Proprietà relativa alla variabile.
        /// </summary>
        protected List<CustomCycle> ListCCycle;

        /// <summary>
        /// Proprietà relativa al nome del file dell'effetto.
        /// </summary>
        private string Path;
        /// <summary>
        /// The effect is loaded only when path is non-null, so Effect stays null for an effect with
        /// no shader.
        /// </summary>
        private bool ContentCommon;

        /// <param name="path">L'effetto nel contenuto; null per un effetto senza shader.</param>
        public PixelShaderBase(string path, bool contentCommon)
        {
            Path = path;
            ContentCommon = contentCommon;
            ListCCycle = new List<CustomCycle>();
            if (path != null)
                Effect = GameManager2D.Instance.Content.Load<Effect>(path);
        }

        public virtual bool IsActive()
        {
            // An empty cycle list counts as inactive.
            return ListCCycle.Exists(c => c.IsActive);
        }

        public virtual bool Update(GameTime gameTime)
        {
            // The base has nothing to advance and always reports no change.
            return false;
        }

        public Effect GetEffect()
        {
            // Null while no cycle runs, so callers can skip the pass.
            if (IsActive())
            {
                return Effect;
            }
            return null;
        }
    }
}

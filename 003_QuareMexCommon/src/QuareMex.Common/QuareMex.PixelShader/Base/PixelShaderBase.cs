using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Common;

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
        private bool ContentCommon;

        public Effect GetEffect()
        {
            if (IsActived())
            {
                return Effect;
            }
            return null;
        }
    }
}

/*
 * Fixes the bonus type of ElectricBonusCommon to Bomb through a parameterless constructor; every
 * other behaviour comes from the base class.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Model;
using QuareMex.Component;
using QuareMex.Support;
using QuareMex.Common;

namespace Atom.Models.ElectricLines
{
    public class ElectricBonusBomb : ElectricBonusCommon
    {
        #region --ElectricBonusBomb--

        /// <summary>
        /// costruttore di default dell'oggetto
        /// </summary>
        public ElectricBonusBomb()
            : base(TypeBonus.Bomb)
        {
        }

        #endregion
    }
}

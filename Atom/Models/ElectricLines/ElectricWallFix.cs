/*
 * Fixed electric wall: hands the play area to ElectricWallCommon with TypeMove.fix and
 * TypeOrientation.Casual, and adds nothing else.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using QuareMex.PixelShader;
using QuareMex.PixelShader.Effects;
using QuareMex.PixelShader.Base;
using QuareMex.Component;
using QuareMex.Sounds;
using QuareMex.Common;
#endregion

namespace Atom.Models.ElectricLines
{
    public class ElectricWallFix : ElectricWallCommon
    {
        public ElectricWallFix(AreaGame areaGame)
            : base(areaGame, TypeMove.fix, TypeOrientation.Casual)
        {
            
        }
    }
}

#region Using Statements
using Microsoft.Xna.Framework;
using QuareMex.PixelShader;
using QuareMex.PixelShader.Effects;
using QuareMex.PixelShader.Base;
using QuareMex.Graphic;
using QuareMex.Component;
using QuareMex.Component.ComponentInfo;
using QuareMex.Sounds;
using QuareMex.Common;
using QuareMex.Component.ComponentButton;
#endregion

namespace Atom.Models.ElectricLines
{
    public class ElectricWallFixHorizontal : ElectricWallCommon
    {
        public ElectricWallFixHorizontal(AreaGame areaGame)
            : base(areaGame, TypeMove.fix, TypeOrietatin.Horizontal)
        {
            
        }
    }
}

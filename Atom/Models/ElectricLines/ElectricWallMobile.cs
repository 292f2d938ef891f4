using QuareMex.Component;
using Microsoft.Xna.Framework;

namespace Atom.Models.ElectricLines
{
    public class ElectricWallMobile : ElectricWallCommon
    {

        public ElectricWallMobile(AreaGame areaGame)
            :base(areaGame,TypeMove.Mobile, TypeOrietatin.Casual)
        {

        }
    }

    public class ElectricWallMobileHorizontal : ElectricWallCommon
    {

        public ElectricWallMobileHorizontal(AreaGame areaGame)
            :base(areaGame,TypeMove.Mobile, TypeOrietatin.Horizontal)
        {

        }
    }

    public class ElectricWallMobileVertical : ElectricWallCommon
    {

        public ElectricWallMobileVertical(AreaGame areaGame)
            :base(areaGame,TypeMove.Mobile, TypeOrietatin.Vertical)
        {

        }
    }

}

/*
 * Three presets of ElectricWallCommon that all pass TypeMove.Mobile and differ only in
 * orientation: Casual, Horizontal or Vertical. Each takes just the AreaGame and forwards it to the
 * base constructor.
 */
using QuareMex.Component;
using Microsoft.Xna.Framework;

namespace Atom.Models.ElectricLines
{
    public class ElectricWallMobile : ElectricWallCommon
    {

        public ElectricWallMobile(AreaGame areaGame)
            :base(areaGame,TypeMove.Mobile, TypeOrientation.Casual)
        {

        }
    }

    public class ElectricWallMobileHorizontal : ElectricWallCommon
    {

        public ElectricWallMobileHorizontal(AreaGame areaGame)
            :base(areaGame,TypeMove.Mobile, TypeOrientation.Horizontal)
        {

        }
    }

    public class ElectricWallMobileVertical : ElectricWallCommon
    {

        public ElectricWallMobileVertical(AreaGame areaGame)
            :base(areaGame,TypeMove.Mobile, TypeOrientation.Vertical)
        {

        }
    }

}

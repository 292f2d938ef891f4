/*
 * Measures the playable area as the straight-line distance between its left and right points and
 * between its top and bottom points.
 */
using Microsoft.Xna.Framework;

namespace QuareMex.Component
{
    #region AreaGame
    public partial struct AreaGame
    {
        public float GetPlayableWidth()
        {            
           return Vector2.Distance(LeftPlayable, RightPlayable);
        }
        public float GetPlayableHeight()
        {            
            return Vector2.Distance(TopPlayable,BottomPlayable);
        }
    }
    #endregion
}

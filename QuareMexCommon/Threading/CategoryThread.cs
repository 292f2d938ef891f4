/*
 * Eight thread categories, four plain and four final, plus a delegate for code that receives the
 * GameTime.
 */
using Microsoft.Xna.Framework;

namespace QuareMex.Threading
{
    public enum CategoryThread
    {
        A,
        B,
        C,
        D,
        Afinal,
        Bfinal,
        Cfinal,
        Dfinal
    }
    public delegate void ThreadCode(GameTime gameTime);
}

using Microsoft.Xna.Framework;

namespace QuareMex
{
    public class ServiceManager
    {
        static object lockobj = new object();
    }
}

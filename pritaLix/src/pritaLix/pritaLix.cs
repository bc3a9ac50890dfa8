/*
 * Starts the application through J2MEStart with this assembly and a fixed name.
 */
using System.Reflection;
using evdelix;

namespace pritaLix
{
    public class pritaLix : J2MEStart
    {
        public pritaLix()
            : base(Assembly.GetExecutingAssembly(), "DCWall3D")
        {
        }
    }
}

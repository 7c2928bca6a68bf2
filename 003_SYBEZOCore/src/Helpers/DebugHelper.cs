/*
 * Offers a static WriteLine hook whose body is empty, so calls have no effect.
 */
namespace SYBEZO.Core.Helpers
{
    public class DebugHelper
    {
        public static void WriteLine(string line)
        {
        }
    }
}

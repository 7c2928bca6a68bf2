/*
 * Declares an empty preserved static class and an empty CoreAndroid class.
 */
using Android.Runtime;
 
namespace SYBEZO.Core.Android
{
    [Preserve]
    public static class LinkerPreserve
    {
        static LinkerPreserve()
        {
        }
    }

    public class CoreAndroid
    {
    }
}

// Stand-in for Xamarin.Essentials' Android Platform class: the head hands it the activity at start.
namespace Xamarin.Essentials
{
    public static class Platform
    {
        /// <summary>The activity the head passed to Init.</summary>
        public static Android.App.Activity CurrentActivity { get; private set; }

        public static void Init(Android.App.Activity activity, Android.OS.Bundle bundle)
        {
            CurrentActivity = activity;
        }
    }
}

using Android.App;
using Android.OS;
using Calmeno.Library.Composition;
using Org.Altbeacon.Beacon;
using Plugin.CurrentActivity;
using SYBEZO.Core;
using SYBEZO.Core.Android;
using Xamarin.Forms.Platform.Android;

namespace SYBEZO.SELTETIA.DayLocker.Droid
{
    /// <summary>
    /// The launcher activity: starts Xamarin.Forms and the app. BeaconConnector binds the current
    /// activity as the beacon consumer.
    /// </summary>
    [Activity(Label = "@string/app_name", Icon = "@drawable/TzAppIcon", MainLauncher = true)]
    public class MainActivity : FormsAppCompatActivity, IBeaconConsumer
    {
        /// <summary>
        /// The notification channel the push messages are shown on.
        /// </summary>
        public const string CHANNEL_ID = "daylocker_notifications";

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Xamarin.Forms.Forms.Init(this, savedInstanceState);
            CrossCurrentActivity.Current.Init(this, savedInstanceState);
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);

            // One type from each assembly whose parts the app composes.
            LoadApplication(new App(new[] { typeof(CompositionProvider), typeof(AppCore), typeof(CoreAndroid), typeof(App), typeof(MainActivity) }));
        }

        /// <summary>
        /// BeaconConnector counts itself connected once it has bound this activity.
        /// </summary>
        public void OnBeaconServiceConnect()
        {
        }
    }
}

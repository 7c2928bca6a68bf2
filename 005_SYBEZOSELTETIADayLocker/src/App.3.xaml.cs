using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SYBEZO.Core;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

namespace SYBEZO.SELTETIA.DayLocker
{
    public partial class App : AppBase
    {
        /// <summary>
        /// Async void: resume may return to the framework before beacons and themes restart.
        /// </summary>
        protected override async void OnResume() {
            if (!await Analytics.IsEnabledAsync())
            {
                await Analytics.SetEnabledAsync(true);
            }

            BeaconOnResume();
            SetThemes(false);
        }
    }
}

// Stand-in for FormsAppCompatActivity of Xamarin.Forms.Platform.Android: hosts the Forms
// Application in an activity with no renderers. LoadApplication makes the app current and shows
// its MainPage; the activity lifecycle becomes the app's start, sleep and resume; pages get
// their appearing/disappearing when shown or hidden; the hardware back goes to the page on top.
using System;
using System.ComponentModel;
using Android.OS;
using Phone;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        private enum State { None, Created, Started, Resumed, Paused, Stopped, Destroyed }

        private State state = State.None;
        private bool startSent;
        private Application application;
        private PhonePlatform platform;

        /// <summary>The page on top: the last modal, else the application's main page.</summary>
        public Page CurrentPage => platform?.CurrentPage;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            state = State.Created;
        }

        protected void LoadApplication(Application application)
        {
            if (application == null)
                throw new ArgumentNullException(nameof(application));
            Application.SetCurrentApplication(application);
            if (this.application != null)
            {
                this.application.PropertyChanging -= OnAppPropertyChanging;
                this.application.PropertyChanged -= OnAppPropertyChanged;
                platform.Detach();
            }
            this.application = application;
            platform = new PhonePlatform(application);
            application.NavigationProxy.Inner = platform;
            application.PropertyChanging += OnAppPropertyChanging;
            application.PropertyChanged += OnAppPropertyChanged;
            platform.ShowMainPage();
            if (state == State.Resumed)
                platform.Appear();
        }

        protected override void OnStart()
        {
            base.OnStart();
            var previous = state;
            state = State.Started;
            if (application == null)
                return;
            if (!startSent)
            {
                startSent = true;
                application.SendStart();
            }
            else if (previous == State.Stopped)
            {
                application.SendResume();
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            state = State.Resumed;
            if (platform != null && !platform.Visible)
            {
                // The page's views are attached to the window now: it appears.
                platform.Appear();
            }
        }

        protected override void OnPause()
        {
            base.OnPause();
            state = State.Paused;
        }

        protected override void OnStop()
        {
            base.OnStop();
            var previous = state;
            state = State.Stopped;
            if (previous == State.Paused)
                application?.SendSleep();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            state = State.Destroyed;
            if (platform != null)
            {
                platform.CurrentPage?.SendDisappearing();
                platform.Visible = false;
            }
        }

        /// <summary>
        /// The hardware back button: the page on top may handle it (a modal page pops itself);
        /// otherwise the activity leaves the screen (paused and stopped, the app sleeps).
        /// </summary>
        public virtual void OnBackPressed()
        {
            var page = platform?.CurrentPage;
            if (page != null && page.SendBackButtonPressed())
                return;
            PhoneState.WriteLog("back: the activity leaves the screen");
            PerformPause();
            PerformStop();
        }

        private void OnAppPropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            if (e.PropertyName == nameof(Application.MainPage) && platform.Visible)
                platform.CurrentPage?.SendDisappearing();
        }

        /// <summary>A new main page replaces everything shown, the modal pages too.</summary>
        private void OnAppPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(Application.MainPage))
                return;
            platform.ShowMainPage();
            if (platform.Visible)
                application.MainPage?.SendAppearing();
        }
    }
}

// Stands in for Xamarin.Forms.Platform.Android's FormsAppCompatActivity (and AndroidX AppCompatActivity under it):
// LoadApplication makes the app current, shows its MainPage and runs the Forms application lifecycle from the
// activity's; back goes to the app's navigation first.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Android.OS;

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : global::Android.App.Activity
    {
    }
}

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>The activity that hosts a Forms application.</summary>
    public class FormsAppCompatActivity : AndroidX.AppCompat.App.AppCompatActivity
    {
        Application application;
        Page shown;
        bool started, sleeping, resumed, updateScheduled;
        List<Page> visible = new List<Page>();
        readonly HashSet<Page> watched = new HashSet<Page>();

        public static int TabLayoutResource { get; set; }
        public static int ToolbarResource { get; set; }

        /// <summary>The page on screen under any modal pages (the app's MainPage once loaded).</summary>
        public Page CurrentPage => shown;

        /// <summary>Makes the app current, shows its MainPage and starts it once the activity is started.</summary>
        protected void LoadApplication(Application application)
        {
            if (!Forms.IsInitialized)
                throw new InvalidOperationException("Call Forms.Init (activity, bundle) before this");
            if (this.application != null)
            {
                this.application.PropertyChanged -= OnApplicationPropertyChanged;
                this.application.ModalPushed -= OnModalPushed;
                this.application.ModalPopped -= OnModalPopped;
                this.application.DescendantAdded -= OnPagesChanged;
                this.application.DescendantRemoved -= OnPagesChanged;
            }
            this.application = application ?? throw new ArgumentNullException(nameof(application));
            Application.SetCurrentApplication(application);
            application.PropertyChanged += OnApplicationPropertyChanged;
            application.ModalPushed += OnModalPushed;
            application.ModalPopped += OnModalPopped;
            application.DescendantAdded += OnPagesChanged;
            application.DescendantRemoved += OnPagesChanged;
            Show(application.MainPage);
            if (State == global::Android.App.ActivityState.Started || State == global::Android.App.ActivityState.Resumed)
                StartApplication();
        }

        protected override void OnStart()
        {
            base.OnStart();
            if (!started) StartApplication();
            else if (sleeping)
            {
                sleeping = false;
                application?.SendResume();
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (!resumed)
            {
                resumed = true;
                UpdateVisible();
            }
        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        protected override void OnStop()
        {
            base.OnStop();
            if (started && !sleeping)
            {
                sleeping = true;
                application?.SendSleep();
            }
        }

        protected override void OnRestart()
        {
            base.OnRestart();
        }

        protected override void OnDestroy()
        {
            if (application != null)
            {
                application.PropertyChanged -= OnApplicationPropertyChanged;
                application.ModalPushed -= OnModalPushed;
                application.ModalPopped -= OnModalPopped;
                application.DescendantAdded -= OnPagesChanged;
                application.DescendantRemoved -= OnPagesChanged;
            }
            foreach (var page in watched) page.PropertyChanged -= OnContainerPropertyChanged;
            watched.Clear();
            base.OnDestroy();
        }

        protected override void OnNewIntent(global::Android.Content.Intent intent) => base.OnNewIntent(intent);

        protected override void OnActivityResult(int requestCode, global::Android.App.Result resultCode, global::Android.Content.Intent data)
            => base.OnActivityResult(requestCode, resultCode, data);

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, global::Android.Content.PM.Permission[] grantResults)
            => base.OnRequestPermissionsResult(requestCode, permissions, grantResults);

        /// <summary>
        /// The top modal page handles back or is popped; otherwise the MainPage handles it (a NavigationPage pops);
        /// if nothing does, the activity finishes.
        /// </summary>
        public override void OnBackPressed()
        {
            var main = application?.MainPage;
            if (main != null)
            {
                var modal = main.Navigation.ModalStack.LastOrDefault();
                if (modal != null)
                {
                    if (!modal.SendBackButtonPressed())
                        main.Navigation.PopModalAsync();
                    return;
                }
                if (main.SendBackButtonPressed())
                    return;
            }
            base.OnBackPressed();
        }

        void StartApplication()
        {
            if (application == null || started) return;
            started = true;
            application.SendStart();
        }

        Page TopPage() => application?.MainPage?.Navigation.ModalStack.LastOrDefault() ?? shown;

        void Show(Page page)
        {
            shown = page;
            UpdateVisible();
        }

        void OnApplicationPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(Application.MainPage))
                return;
            // Android's platform starts over with the new MainPage: the modal pages over the old one go with it.
            var navigation = application.MainPage?.Navigation;
            for (int i = navigation?.ModalStack.Count ?? 0; i > 0; i--)
                navigation.PopModalAsync(false);
            Show(application.MainPage);
        }

        void OnModalPushed(object sender, ModalPushedEventArgs e) => UpdateVisible();

        void OnModalPopped(object sender, ModalPoppedEventArgs e) => UpdateVisible();

        void OnPagesChanged(object sender, ElementEventArgs e) => ScheduleUpdate();

        void OnContainerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentPage" || e.PropertyName == nameof(FlyoutPage.Detail))
                ScheduleUpdate();
        }

        void ScheduleUpdate()
        {
            if (updateScheduled) return;
            updateScheduled = true;
            MainLooper.Post(() =>
            {
                updateScheduled = false;
                UpdateVisible();
            });
        }

        /// <summary>
        /// The pages on screen are the top page and, inside it, each container's current page (a navigation page's top,
        /// the selected tab, a flyout's detail). Pages that left that chain disappear, pages that joined it appear.
        /// </summary>
        void UpdateVisible()
        {
            if (!resumed) return;
            var chain = new List<Page>();
            for (var page = TopPage(); page != null && !chain.Contains(page); page = (page as IPageContainer<Page>)?.CurrentPage ?? (page as FlyoutPage)?.Detail)
            {
                chain.Add(page);
                if ((page is IPageContainer<Page> || page is FlyoutPage) && watched.Add(page))
                    page.PropertyChanged += OnContainerPropertyChanged;
            }
            for (int i = visible.Count - 1; i >= 0; i--)
                if (!chain.Contains(visible[i]))
                    visible[i].SendDisappearing();
            visible = chain;
            foreach (var page in chain)
                page.SendAppearing();
        }
    }
}

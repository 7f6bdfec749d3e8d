/*
 * Hosts a MonoGame game inside an Android activity and overlays banner and interstitial ads on it.
 * OnCreate configures the rating prompt, sets up an interstitial that a timer shows periodically,
 * builds the game, and then wraps the game's view with two banner rows before starting the game
 * loop. InterstitialAdListener keeps the interstitial stocked by requesting a new ad whenever one
 * closes or fails to load.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Gms.Ads;
using System;
using AuditApp.Common;
using AuditApp.Android;
using System.Threading;

namespace WalkingGame
{
    /// <summary>
    /// Holds the interstitial it listens to, so it can request that ad's next load itself.
    /// </summary>
    class InterstitialAdListener : AdListener
    {
        InterstitialAd myad;
        public InterstitialAdListener(InterstitialAd ad)
        {
            myad = ad;
        }

        public override void OnAdClosed()
        {
 	        base.OnAdClosed();
            // Requesting right after a close gives the next timer tick an ad to show.
            myad.LoadAd(new AdRequest.Builder().Build());
        }

        public override void OnAdFailedToLoad(int errorCode)
        {
            base.OnAdFailedToLoad(errorCode);
            // A failed load is retried at once with a fresh request.
            myad.LoadAd(new AdRequest.Builder().Build());
        }

    }

	/// <summary>
	/// Because orientation and screen-size changes are handled here, rotation does not recreate the
	/// activity, so OnCreate's timer and ads are not set up a second time.
	/// </summary>
	[Activity (
		Label = "Play Piano", 
		MainLauncher = true, 
		Icon = "@drawable/icon",
		AlwaysRetainTaskState = true,
		LaunchMode = Android.Content.PM.LaunchMode.SingleInstance,
		ScreenOrientation = Android.Content.PM.ScreenOrientation.Landscape,
		ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
	public class MainActivity : global::Microsoft.Xna.Framework.AndroidGameActivity
	{
     	private const string AD_UNIT_ID = "ca-app-pub-0000000000000000/0000000001";
        private const string AD_UNIT_ID_TOP = "ca-app-pub-0000000000000000/0000000002";
        private const string AD_UNIT_INTERSTITIAL_ID = "ca-app-pub-0000000000000000/0000000003";

        private AdView adView;
        private AdView adViewTop;

        private InterstitialAd interstitial;
        private Timer _timer;

        protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

            var ratePrompt = AndroidPlaystoreAudit.Instance;
            ratePrompt.TimeUntilPrompt = new TimeSpan(0, 0, 10);
            ratePrompt.UsesUntilPrompt = 2;
            ratePrompt.RemindLaterButtonText = "Remind me in 30 seconds";
            ratePrompt.RemindLaterTimeToWait = new TimeSpan(0, 0, 30);
            ratePrompt.Run(this);

            interstitial = new InterstitialAd(this);
            interstitial.AdUnitId = AD_UNIT_INTERSTITIAL_ID;


            interstitial.AdListener = new InterstitialAdListener(interstitial);
            // Timer callbacks run on a thread-pool thread, so Show is posted to the UI thread. The
            // first call comes after 10 seconds and then repeats every 60 seconds.
            _timer = new Timer((o) =>
            {
                RunOnUiThread(() =>
                {
                    interstitial.Show();
                });
            }, null, 10000, 60000);

            // This is the first load request; later loads come from the listener.
            interstitial.LoadAd(new AdRequest.Builder().Build());

            var game = new MonoGameSample.Game1();

            // The game's view is fetched as its View service and must be placed in the layout
            // before Run starts the loop.
            createAds((View)game.Services.GetService(typeof(View)));

			game.Run ();

		}

        private void createAds(View window)
        {
            // FrameLayout draws its children in the order they are added, so the game view added
            // first sits beneath both ad rows.
            var rootLayout = new FrameLayout(this);
            var bottomLayout = new LinearLayout(this);
            bottomLayout.Orientation = Orientation.Horizontal;
            bottomLayout.SetGravity(GravityFlags.Bottom | GravityFlags.CenterHorizontal);
            rootLayout.AddView(window);

            adView = new AdView(this)
            {
                AdUnitId = AD_UNIT_ID,
                AdSize = AdSize.SmartBanner
            };

            adViewTop = new AdView(this)
            {
                AdUnitId = AD_UNIT_ID_TOP,
                AdSize = AdSize.Banner
            };



            bottomLayout.AddView(adView);
            var topLayout = new LinearLayout(this);
            topLayout.Orientation = Orientation.Horizontal;
            topLayout.SetGravity(GravityFlags.Top | GravityFlags.CenterHorizontal);
            topLayout.AddView(adViewTop);
            // Each row is added without layout params, so it fills the frame, and its gravity pins
            // the banner to the bottom or top centre.
            rootLayout.AddView(bottomLayout);
            rootLayout.AddView(topLayout);

            SetContentView(rootLayout);

            // An exception from either load is discarded, and a failure on the bottom banner also
            // skips the top banner's request.
            try
            {
                adView.LoadAd(new AdRequest.Builder().Build());
                adViewTop.LoadAd(new AdRequest.Builder().Build());
            }
            catch (Exception)
            { }

        }

        }
    }

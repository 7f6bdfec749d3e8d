// Stand-in for Google Mobile Ads (Android.Gms.Ads): there is no ad service here. A load reports its
// request on the console; an interstitial that is loaded and shown reports that and is closed at
// once, as a dismissed ad would be.
using System;
using Android.Content;
using Android.Views;

namespace Android.Gms.Ads
{
    public class AdListener
    {
        public virtual void OnAdClosed()
        {
        }

        public virtual void OnAdFailedToLoad(int errorCode)
        {
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize("BANNER");
        public static readonly AdSize SmartBanner = new AdSize("SMART_BANNER");

        readonly string name;

        AdSize(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public class AdView : View
    {
        public string AdUnitId { get; set; }
        public AdSize AdSize { get; set; }

        public AdView(Context context) : base(context)
        {
        }

        public void LoadAd(AdRequest request)
        {
            Console.WriteLine("Ad request: banner " + AdSize + ", unit " + AdUnitId);
        }
    }

    public class InterstitialAd
    {
        bool loaded;

        public string AdUnitId { get; set; }
        public AdListener AdListener { get; set; }

        public InterstitialAd(Context context)
        {
        }

        public void LoadAd(AdRequest request)
        {
            Console.WriteLine("Ad request: interstitial, unit " + AdUnitId);
            loaded = true;
        }

        public void Show()
        {
            if (!loaded)
            {
                Console.WriteLine("Interstitial not ready");
                return;
            }
            loaded = false;
            Console.WriteLine("Interstitial shown, unit " + AdUnitId);
            AdListener?.OnAdClosed();
        }
    }
}

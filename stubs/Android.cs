// Stand-in for the Android API: the few types and members that MainActivity uses, so that the
// activity runs on a desktop. The host creates the activity and calls Create, as Android calls
// OnCreate; the thread that creates it is its UI thread.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public bool AlwaysRetainTaskState { get; set; }
        public Content.PM.LaunchMode LaunchMode { get; set; }
        public Content.PM.ScreenOrientation ScreenOrientation { get; set; }
        public Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Activity : Context
    {
        readonly Thread uiThread = Thread.CurrentThread;
        readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();

        /// <summary>The host's call: has the activity created, as Android does at its start.</summary>
        public void Create(Bundle savedInstanceState)
        {
            OnCreate(savedInstanceState);
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        /// <summary>Nothing is drawn here: the game's own window is the screen.</summary>
        public virtual void SetContentView(View view)
        {
        }

        /// <summary>Runs the action now on the UI thread, else at the UI thread's next turn.</summary>
        public void RunOnUiThread(Action action)
        {
            if (Thread.CurrentThread == uiThread)
                action();
            else
                posted.Enqueue(action);
        }

        /// <summary>The UI thread's turn: runs what other threads posted.</summary>
        protected void RunPosted()
        {
            while (posted.TryDequeue(out var action))
                action();
        }
    }
}

namespace Android.Content
{
    public class Context
    {
    }
}

namespace Android.Content.PM
{
    public enum LaunchMode { SingleInstance = 3 }

    public enum ScreenOrientation { Landscape = 0 }

    [Flags]
    public enum ConfigChanges { Orientation = 0x80, ScreenSize = 0x400 }
}

namespace Android.OS
{
    public class Bundle
    {
    }
}

namespace Android.Views
{
    public class View
    {
        public View(Context context)
        {
        }
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public void AddView(View child)
        {
            children.Add(child);
        }
    }

    [Flags]
    public enum GravityFlags { CenterHorizontal = 0x01, Top = 0x30, Bottom = 0x50 }
}

namespace Android.Widget
{
    public enum Orientation { Horizontal = 0 }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }
    }

    public class LinearLayout : ViewGroup
    {
        public Orientation Orientation { get; set; }
        public GravityFlags Gravity { get; private set; }

        public LinearLayout(Context context) : base(context)
        {
        }

        public void SetGravity(GravityFlags gravity)
        {
            Gravity = gravity;
        }
    }
}

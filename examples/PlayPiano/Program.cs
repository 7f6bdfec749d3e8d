// The launcher: does the Android host's part and no more. It finds the activity marked
// MainLauncher, creates it and has it created with no saved state.
using System;
using System.Linq;
using System.Reflection;
using Android.App;

var launcher = typeof(WalkingGame.MainActivity).Assembly.GetTypes()
    .Single(type => type.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
((Activity)Activator.CreateInstance(launcher)).Create(null);

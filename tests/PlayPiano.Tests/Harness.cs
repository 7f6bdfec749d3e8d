using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using MonoGameSample;
using MonoGameSample.ThisGame;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PlayPiano.Tests
{
    /// <summary>Runs the real game under Xvfb, one at a time, and reads its private state.</summary>
    static class Harness
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static object Field(object owner, string name)
        {
            var type = owner as Type ?? owner.GetType();
            while (type.GetField(name, Any) == null)
                type = type.BaseType;
            return type.GetField(name, Any).GetValue(owner is Type ? null : owner);
        }

        /// <summary>
        /// Readies the process for a new game: Sounds.Load appends, so its lists start empty, and a
        /// game disposed before has left its GL context for the next run loop to delete, after its
        /// window and display were closed.
        /// </summary>
        static void BeforeNewGame()
        {
            Sounds.WhiteKeys.Clear();
            Sounds.BlackKeys.Clear();
            ((List<IntPtr>)Field(typeof(GraphicsDevice), "_disposeContexts")).Clear();
        }

        /// <summary>
        /// Once a game has loaded its sounds, marks the sound system as not started, so that the
        /// game's Dispose leaves it to the next game: it does not start again in the same process.
        /// </summary>
        static void KeepSoundSystem()
        {
            var state = typeof(SoundEffect).GetField("_systemState", Any);
            state.SetValue(null, Enum.ToObject(state.FieldType, 0));
        }

        /// <summary>A new Game1 after its first frame.</summary>
        public static Game1 StartGame()
        {
            BeforeNewGame();
            var game = new Game1();
            game.RunOneFrame();
            KeepSoundSystem();
            return game;
        }

        public static void Frames(Game game, int count = 1)
        {
            for (int i = 0; i < count; i++)
                game.RunOneFrame();
        }

        public static MainPiano Piano(Game1 game) => (MainPiano)Field(game, "thePiano");
        public static List<PianoKey> WhiteKeys(Game1 game) => (List<PianoKey>)Field(Piano(game), "Keys");
        public static List<PianoKey> BlackKeys(Game1 game) => (List<PianoKey>)Field(Piano(game), "BlackKeys");
        public static Slider Slider(Game1 game) => (Slider)Field(Piano(game), "slider");

        /// <summary>A finger on the screen, fed to TouchPanel as the touch-screen stand-in feeds it, then a frame.</summary>
        public static void Touch(Game game, TouchLocationState state, float x, float y, int finger = 0)
        {
            typeof(TouchPanel).GetMethod("AddEvent", BindingFlags.NonPublic | BindingFlags.Static, new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2) })
                .Invoke(null, new object[] { finger, state, new Vector2(x, y) });
            game.RunOneFrame();
        }

        public static void Tap(Game game, float x, float y)
        {
            Touch(game, TouchLocationState.Pressed, x, y);
            Touch(game, TouchLocationState.Released, x, y);
        }

        /// <summary>The sound instances MonoGame counts as playing for this sound.</summary>
        public static List<SoundEffectInstance> Playing(SoundEffect sound)
        {
            var pool = typeof(SoundEffect).Assembly.GetType("Microsoft.Xna.Framework.Audio.SoundEffectInstancePool");
            return ((List<SoundEffectInstance>)Field(pool, "_playingInstances")).Where(i => Field(i, "_effect") == sound).ToList();
        }

        /// <summary>
        /// Has the activity created as the launcher does and, once its game runs, calls
        /// whileRunning on another thread; whileRunning ends the game, else it is ended and the
        /// test fails. Returns what the run printed.
        /// </summary>
        public static string Launch(WalkingGame.MainActivity activity, Action<Game1, Func<string>> whileRunning)
        {
            BeforeNewGame();
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            var ended = new ManualResetEventSlim();
            Exception failure = null;
            Game1 game = null;
            var driver = new Thread(() =>
            {
                try
                {
                    while ((game = Field(typeof(Game), "_instance") as Game1) == null || !(bool)Field(game, "_initialized"))
                        Thread.Sleep(20);
                    KeepSoundSystem();
                    whileRunning(game, output.ToString);
                    Assert.True(ended.Wait(TimeSpan.FromSeconds(10)), "the game still runs");
                }
                catch (Exception e)
                {
                    failure = e;
                    game?.Exit();
                }
            });
            try
            {
                driver.Start();
                activity.Create(null);
                ended.Set();
                driver.Join();
            }
            finally
            {
                Console.SetOut(console);
                game?.Dispose();
            }
            if (failure != null)
                throw new Exception("while the game ran", failure);
            return output.ToString();
        }

        /// <summary>Waits up to the timeout for the run's output to contain the text.</summary>
        public static void WaitFor(Func<string> output, string text, double seconds = 20)
        {
            var until = DateTime.UtcNow.AddSeconds(seconds);
            while (!output().Contains(text))
            {
                Assert.True(DateTime.UtcNow < until, "no \"" + text + "\" in:\n" + output());
                Thread.Sleep(50);
            }
        }
    }
}

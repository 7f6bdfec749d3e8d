/*
 * Has MainActivity created through Harness.Launch, as the launcher does, and checks what a run
 * shows: the game starts with its piano, an Escape key-down ends it, ads load and show in a set
 * order on the console, and the rate prompt comes only when due. Each test gets its own temporary
 * folder as XDG_DATA_HOME, which on Linux is where LocalApplicationData, and so the rate prompt's
 * record, lies.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using Android.Gms.Ads;
using WalkingGame;
using Xunit;
using static PlayPiano.Tests.Harness;

namespace PlayPiano.Tests
{
    public class ActivityTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so no test sees another's record.
        /// </summary>
        readonly string dataFolder = Directory.CreateTempSubdirectory().FullName;

        public ActivityTests()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataFolder);
            // With empty input the prompt's reader thread gets null, takes the default case and
            // saves nothing.
            Console.SetIn(new StringReader(""));
        }

        [Fact]
        public void TheLauncherStartsTheGameWithItsContent()
        {
            // Launch fails a run that its callback does not end within ten seconds, so the test
            // exits the game itself.
            Launch(new MainActivity(), (game, output) =>
            {
                Assert.NotNull(Piano(game));
                game.Exit();
            });
        }

        [DllImport("libSDL2-2.0.so.0")]
        static extern int SDL_PushEvent(byte[] sdlEvent);

        [Fact]
        public void BackEndsTheGame()
        {
            // The callback does not exit, so the test passes only if the pushed key-down makes the
            // game end on its own within Launch's wait.
            Launch(new MainActivity(), (game, output) =>
            {
                // An SDL key-down event for Escape: its type, state, scancode and key code.
                var escape = new byte[56];
                BitConverter.GetBytes(0x300).CopyTo(escape, 0);
                escape[12] = 1;
                BitConverter.GetBytes(41).CopyTo(escape, 16);
                BitConverter.GetBytes(27).CopyTo(escape, 20);
                SDL_PushEvent(escape);
            });
        }

        [Fact]
        public void BannersLoadAndTheInterstitialShowsAfterTenSecondsAndLoadsAgain()
        {
            // The clock starts before creation, so the ten-second check counts from the activity's
            // start.
            var activity = new MainActivity();
            var clock = Stopwatch.StartNew();
            string output = Launch(activity, (game, output) =>
            {
                WaitFor(output, "Interstitial shown");
                Assert.True(clock.Elapsed >= TimeSpan.FromSeconds(10));
                ((InterstitialAd)Field(activity, "interstitial")).AdListener.OnAdFailedToLoad(3);
                game.Exit();
            });

            const string unit = "ca-app-pub-0000000000000000/000000000";
            // Only lines starting with "Ad" or "Interstitial" are compared, in order; each unit id
            // is the shared prefix with a final digit 1 to 3.
            Assert.Equal(new[]
            {
                "Ad request: interstitial, unit " + unit + 3,
                "Ad request: banner SMART_BANNER, unit " + unit + 1,
                "Ad request: banner BANNER, unit " + unit + 2,
                "Interstitial shown, unit " + unit + 3,
                "Ad request: interstitial, unit " + unit + 3,
                "Ad request: interstitial, unit " + unit + 3,
            }, output.Split(Environment.NewLine).Where(line => line.StartsWith("Ad") || line.StartsWith("Interstitial")));
        }

        [Fact]
        public void TheRatePromptComesAtTheSecondStartTenSecondsOnAndRemindsLater()
        {
            string record = Path.Combine(dataFolder, "AuditApp", "WalkingGame.txt");
            long Stored(int index) => long.Parse(File.ReadAllText(record).Split(' ')[index]);
            // Subtracting seconds from one stored tick value makes the first start (index 1) or
            // the remind time (index 2) seem earlier, so the test need not wait.
            void SetBack(int index, int seconds) => File.WriteAllText(record, string.Join(" ",
                File.ReadAllText(record).Split(' ').Select((value, i) => long.Parse(value) - (i == index ? TimeSpan.FromSeconds(seconds).Ticks : 0))));
            bool Prompted(string answer, string awaited = null)
            {
                Console.SetIn(new StringReader(answer));
                return Launch(new MainActivity(), (game, output) =>
                {
                    if (awaited != null)
                        WaitFor(output, awaited);
                    game.Exit();
                }).Contains("Remind me in 30 seconds");
            }

            // The first two starts come less than ten seconds after the first one, so neither
            // prompts.
            Assert.False(Prompted(""));
            Assert.False(Prompted(""));
            SetBack(1, 11);
            // Answer 2 stores a remind time of now plus the wait, which the next check finds 25 to
            // 30 seconds ahead.
            Assert.True(Prompted("2\n"));
            Assert.InRange(new DateTime(Stored(2)) - DateTime.UtcNow, TimeSpan.FromSeconds(25), TimeSpan.FromSeconds(30));
            // The remind time is still ahead, so this start stays quiet.
            Assert.False(Prompted(""));
            SetBack(2, 31);
            // Answer 1 is handled on the reader thread, so the run waits for its store line; it
            // also stores the prompts as done.
            Assert.True(Prompted("1\n", "Play store: market://details?id=WalkingGame"));
            // Once done, later starts never prompt.
            Assert.False(Prompted(""));
        }
    }
}

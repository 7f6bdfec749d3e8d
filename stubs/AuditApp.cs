// Replacement for the rate-prompt library (AuditApp.Common, AuditApp.Android), which is not served.
// It counts the app's starts and keeps the first start's time in a small file in the user's local
// data folder; at a start once both are due it asks on the console, without holding up the game,
// for the user to rate the app. The Play store is a stand-in that prints the app's store address.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Android.App;

namespace AuditApp.Common
{
    public abstract class PlaystoreAudit
    {
        // The stored record: starts, first start, remind-later time and whether the prompts are
        // over, as numbers on one line; times are UTC ticks, 0 for none.
        const int Starts = 0, FirstStart = 1, RemindAt = 2, Done = 3;

        public TimeSpan TimeUntilPrompt { get; set; }
        public int UsesUntilPrompt { get; set; }
        public string RemindLaterButtonText { get; set; }
        public TimeSpan RemindLaterTimeToWait { get; set; }

        protected void Run(string appId)
        {
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "AuditApp", appId + ".txt");
            long[] record = File.Exists(file) ? File.ReadAllText(file).Split(' ').Select(long.Parse).ToArray() : new long[] { 0, DateTime.UtcNow.Ticks, 0, 0 };
            record[Starts]++;
            Save(file, record);

            long now = DateTime.UtcNow.Ticks;
            if (record[Done] != 0 || record[Starts] < UsesUntilPrompt || now - record[FirstStart] < TimeUntilPrompt.Ticks || now < record[RemindAt])
                return;

            Console.WriteLine("Enjoying the app? Please rate it.  1: Rate it now  2: " + RemindLaterButtonText + "  3: No, thanks");
            new Thread(() =>
            {
                switch (Console.In.ReadLine()?.Trim())
                {
                    case "1":
                        OpenStore(appId);
                        record[Done] = 1;
                        break;
                    case "2":
                        record[RemindAt] = DateTime.UtcNow.Ticks + RemindLaterTimeToWait.Ticks;
                        break;
                    case "3":
                        record[Done] = 1;
                        break;
                    default:
                        return;
                }
                Save(file, record);
            }) { IsBackground = true }.Start();
        }

        protected abstract void OpenStore(string appId);

        static void Save(string file, long[] record)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, string.Join(" ", record));
        }
    }
}

namespace AuditApp.Android
{
    public class AndroidPlaystoreAudit : Common.PlaystoreAudit
    {
        public static AndroidPlaystoreAudit Instance { get; } = new AndroidPlaystoreAudit();

        public void Run(Activity activity)
        {
            Run(activity.GetType().Namespace);
        }

        protected override void OpenStore(string appId)
        {
            Console.WriteLine("Play store: market://details?id=" + appId);
        }
    }
}

// The SDK's per-game cache file, and the SDK's timers on the frame loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LitJson;
using NORROTIX;
using NORROTIX.CashData;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Exercises the SDK's JSON cache file under the persistent data path, and the timer types that
    /// run on the engine loop. Each cache test points the persistent path at a new temporary
    /// folder, so ReadData and SaveData use only that folder's LocalFile/UserData/&lt;game
    /// name&gt;CashData.txt. The timer tests reset the engine loop and then move time forward by
    /// hand, through the launcher's Tick command or EngineLoop.Tick, and count callback calls or
    /// logged lines.
    /// </summary>
    public class CashDataAndTimerTests
    {
        /// <summary>
        /// A new GUID-named folder for each test keeps cache files from earlier runs from being
        /// read back; the folder itself is not created here.
        /// </summary>
        private static string NewDataFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Application.SetPersistentDataPath(folder);
            return folder;
        }

        [Fact]
        public void CashDataIsSavedToThePerGameFileAndLoadedBackWithGuideCountsKeptById()
        {
            string folder = NewDataFolder();
            AppSetting.MineGameName = "BagRun";
            // The file name is the game name set just above followed by CashData.txt.
            string file = Path.Combine(folder, "LocalFile", "UserData", "BagRunCashData.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // An empty JSON object loads as a cache whose lists are empty, which the next
            // assertion relies on.
            File.WriteAllText(file, "{}");
            CashDataUtility.ReadData();
            CashData data = CashDataUtility.SDKCashData;
            Assert.Empty(data.StartguideCount);
            data.lastGameName = "BagRun";
            data.GameIsplayed.Add("BagRun");
            // GetGuideCashData returns the entry with id 3 on both calls, so the two additions
            // share it: 2 then 1 gives a count of 3 and a single entry in the list.
            CashData.GetGuideCashData(3, data.StartguideCount).count += 2;
            CashData.GetGuideCashData(3, data.StartguideCount).count += 1;
            CashData.GetGuideCashData(7, data.CompleteguideCount).count = 1;
            CashDataUtility.SaveData();
            Assert.Contains("\"lastGameName\":\"BagRun\"", File.ReadAllText(file));

            // This value is changed after saving, so reading back "BagRun" shows that ReadData
            // replaced SDKCashData with what is on disk.
            data.lastGameName = "changed";
            CashDataUtility.ReadData();
            CashData loaded = CashDataUtility.SDKCashData;
            Assert.Equal("BagRun", loaded.lastGameName);
            Assert.Equal(new[] { "BagRun" }, loaded.GameIsplayed);
            Assert.Equal(3, Assert.Single(loaded.StartguideCount).count);
            Assert.Equal(1, CashData.GetGuideCashData(7, loaded.CompleteguideCount).count);
            Assert.Null(CashData.GetGuideCashData(3, null));
        }

        [Fact]
        public void MissingMalformedOrBlockedCashFileBehavesAsTheCodeSays()
        {
            string folder = NewDataFolder();
            AppSetting.MineGameName = "BagRun";
            // With no file in the new folder, ReadData leaves the same SDKCashData object in
            // place.
            CashData before = CashDataUtility.SDKCashData;
            CashDataUtility.ReadData();
            Assert.Same(before, CashDataUtility.SDKCashData);

            // A file where the folder should be is removed, then the folder is made.
            Directory.CreateDirectory(Path.Combine(folder, "LocalFile"));
            File.WriteAllText(Path.Combine(folder, "LocalFile", "UserData"), "x");
            CashDataUtility.SaveData();
            string file = Path.Combine(folder, "LocalFile", "UserData", "BagRunCashData.txt");
            // The cache file exists afterwards, so the file named UserData did not stop the save.
            Assert.True(File.Exists(file));

            File.WriteAllText(file, "{not json");
            // Malformed JSON escapes ReadData as a LitJson exception, and the object loaded before
            // stays current.
            Assert.ThrowsAny<JsonException>(() => CashDataUtility.ReadData());
            Assert.Same(before, CashDataUtility.SDKCashData);
        }

        [Fact]
        public void AdsManagerReportsTheGamingDurationEveryThirtySecondsButNotWhileAVideoPlays()
        {
            EngineLoop.Reset();
            // Only creating the AdsManager object is needed for its gaming timer to run on the
            // loop; nothing is called on it.
            new GameObject("AdsManager", typeof(AdsManager));
            const string Report = "NORROTIXPlug.onDuration(\"gaming\", \"\", 30)";
            // 29.9 seconds gives no report; another 0.2 seconds crosses 30 and gives exactly one.
            Launcher.Commands.Tick(29.9f);
            Assert.DoesNotContain(Debug.Lines, line => line.Contains(Report));
            Launcher.Commands.Tick(0.2f);
            Assert.Single(Debug.Lines, line => line.Contains(Report));

            // No report appears during the 40 seconds while IsLookVideo is set; 30.1 seconds after
            // it is cleared bring the count to two.
            TimeModule.IsLookVideo = true;
            Launcher.Commands.Tick(40f);
            TimeModule.IsLookVideo = false;
            Assert.Single(Debug.Lines, line => line.Contains(Report));
            Launcher.Commands.Tick(30.1f);
            Assert.Equal(2, Debug.Lines.Count(line => line.Contains(Report)));
        }

        [Fact]
        public void TimersFireTheirCallbacksAtTheirIntervalsOnTheFrameLoop()
        {
            EngineLoop.Reset();
            int once = 0, loops = 0;
            float lastUpdate = 0;
            List<int> reports = new List<int>(), everyIds = new List<int>();
            // Twelve ticks of 0.25 seconds make 3 seconds in all. This 1-second timer fires once,
            // marks itself complete, and last passes 1 to its update callback.
            UnityTimerDate single = new UnityTimerDate(1, 1f, true, false, () => once++, t => lastUpdate = t);
            // At a 0.5-second interval over the 3 seconds, this timer fires 6 times.
            UnityTimerDate looping = new UnityTimerDate(2, 0.5f, false, true, () => loops++);
            // With a step of 2, the 3 seconds give one report of 2, and 1 second stays counted.
            LoopTimerData loopData = new LoopTimerData(reports.Add) { LoopSteepTime = 2, UseGamePause = true };
            // With a count of 3, the callback fires on every third call and receives the frame
            // index passed in, so frames 0 to 11 give 2, 5, 8 and 11.
            EveryHandleData every = new EveryHandleData((id, time) => everyIds.Add(id), 3);
            for (int frame = 0; frame < 12; frame++)
            {
                // The deltaTime and unscaledDeltaTime read below are the values this tick has just
                // set.
                EngineLoop.Tick(0.25f);
                single.AddTimer();
                looping.AddTimer();
                loopData.AddTimes(Time.deltaTime, Time.unscaledDeltaTime);
                loopData.Check();
                every.Call(frame, 0);
            }
            Assert.Equal(1, once);
            Assert.True(single.isComplete);
            Assert.Equal(1f, lastUpdate);
            Assert.Equal(6, loops);
            Assert.Equal(new[] { 2 }, reports);
            Assert.Equal(new[] { 2, 5, 8, 11 }, everyIds);

            // Paused it gains nothing; on a game pause it reports the whole seconds counted so far.
            loopData.Pause(true);
            // The 1 second left over from the loop above is all that GamePause can report, because
            // the 5 seconds added while paused do not count.
            loopData.AddTimes(5f, 5f);
            loopData.Check();
            loopData.GamePause();
            Assert.Equal(new[] { 2, 1 }, reports);
        }
    }
}

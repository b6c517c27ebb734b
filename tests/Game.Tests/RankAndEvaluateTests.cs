/*
 * Drives the rank and evaluate forms through the game harness, then checks the user component's
 * score, rank and counters. Each test starts a fresh harness, opens a form by id, advances game
 * time or clicks named buttons with GameHarness.Run, and reads both the form's widgets and the
 * user data. The rank test opens RankForm four times in one harness. Each later assertion
 * therefore depends on the score and game count left by the steps before it.
 */
using System.Linq;
using EvdeRia;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class RankAndEvaluateTests
    {
        [Fact]
        public void RankFormAddsTheRunsPointsClimbsTheListAndItsButtonsCompleteTheGame()
        {
            GameHarness.Start();
            UserComponent user = EvdeRia.GameEntry.User;
            // Rank and score are taken before the run's points are added, because every later
            // comparison is made against them.
            int oldRank = user.GetRankIndex();
            float oldScore = user.GetRankScore();
            EvdeRia.GameEntry.GameData.AddPlayerDiamondThisTime(5);
            EvdeRia.GameEntry.UI.OpenUIForm(UIFormId.RankForm);
            GameHarness.Run("wait 6");

            RankForm form = GameHarness.Form<RankForm>();
            // Rows are sorted by dataIndex so that array position matches list position, whatever
            // order GetComponentsInChildren returns.
            RankCell[] rows = form.Scroller.Container.GetComponentsInChildren<RankCell>().OrderBy(cell => cell.dataIndex).ToArray();
            Assert.Equal(DataTableHelper.SortRandomNickname().Length, rows.Length);
            // Five diamonds this run are expected to add 5500 rank points (5 × 1100).
            Assert.Equal(oldScore + 5500f, user.GetRankScore());
            // The first row scoring below the new score is the place the user moves into. This
            // assumes at least one listed score is lower, since FindIndex would return -1.
            int passed = System.Array.FindIndex(rows, row => row.Data.Score < oldScore + 5500f);
            Assert.Equal(rows[passed].Data.RankIndex, user.GetRankIndex());
            // The scroller opens two rows above the user's new row, clamped at the top. For
            // example, passed 1 gives page 0 and passed 10 gives page 8.
            Assert.Equal(System.Math.Max(passed - 2, 0), form.Scroller.CurrentPageIndex);
            Assert.True(user.GetRankIndex() < oldRank);
            string screen = GameHarness.Run("screen");
            Assert.Contains("RankText: #" + user.GetRankIndex(), screen);
            Assert.Contains("NameText: 你", screen);

            GameHarness.Run("click videoBtn", "wait 5");
            // The video button adds twice the run's points (11000 = 2 × 5500), closes the form and
            // counts one game.
            Assert.Equal(oldScore + 5500f + 11000f, user.GetRankScore());
            Assert.False(GameHarness.IsOpen("RankForm"));
            Assert.Equal(1, user.Data.GameCountFromNowOn);

            EvdeRia.GameEntry.UI.OpenUIForm(UIFormId.RankForm);
            // Retry also closes the form and counts a game, bringing the total to 2.
            GameHarness.Run("wait 6", "click retryBtn");
            Assert.False(GameHarness.IsOpen("RankForm"));
            Assert.Equal(2, user.Data.GameCountFromNowOn);

            // A run without points keeps the place.
            int rank = user.GetRankIndex();
            // The run's diamonds are set directly to zero, so reopening the form adds no points.
            EvdeRia.GameEntry.GameData.PlayerDiamondThisTime = 0;
            EvdeRia.GameEntry.UI.OpenUIForm(UIFormId.RankForm);
            GameHarness.Run("wait 6");
            Assert.Equal(rank, user.GetRankIndex());
        }

        [Fact]
        public void EvaluateFormCountsEachShowAndEachChoiceThroughTheUserSdk()
        {
            GameHarness.Start();
            UserSetting data = EvdeRia.GameEntry.User.Data;

            EvdeRia.GameEntry.UI.OpenUIForm(UIFormId.EvaluateBackForm);
            GameHarness.Run("wait 0.1", "click GoEva");
            Assert.False(GameHarness.IsOpen("EvaluateBackForm"));
            // GoEva closes the form and must log a Java call naming goEvaluate, compared without
            // regard to case.
            Assert.Contains(Debug.Lines, line => line.StartsWith("[Java]") && line.Contains("goEvaluate", System.StringComparison.OrdinalIgnoreCase));

            EvdeRia.GameEntry.UI.OpenUIForm(UIFormId.EvaluateBackForm);
            GameHarness.Run("wait 0.1", "click GoFeedBack");
            Assert.Contains(Debug.Lines, line => line.StartsWith("[Java]") && line.Contains("feedback", System.StringComparison.OrdinalIgnoreCase));

            EvdeRia.GameEntry.UI.OpenUIForm(UIFormId.EvaluateBackForm);
            GameHarness.Run("wait 0.1", "click Close");
            Assert.False(GameHarness.IsOpen("EvaluateBackForm"));
            // Three openings give three shows, and only GoEva and GoFeedBack count as choices.
            // Close does not count. The all-time and today counters match because the harness
            // started fresh.
            Assert.Equal(new[] { 3, 3, 2, 2 }, new[] { data.EvaluateShowCountAll, data.EvaluateShowCountToday, data.EvaluateClickCountAll, data.EvaluateClickCountToday });
        }
    }
}

/*
 * Plays whole rounds on the code-built level from LevelFixture. A tap starts the run, and RunTo or
 * RunUntil tick frames while delivering trigger contacts as the player passes each piece. The
 * tests then read the player's state machine, bag score, step reached and open forms. Bag and
 * trash pieces are added through StartLevel's callback, so they are rebuilt in every level scene
 * load. The last test uses the launcher's N and R keys as shortcuts to win or fail.
 */
using System.Collections.Generic;
using System.Linq;
using EvdeRia;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class LevelRunTests
    {
        /// <summary>
        /// Adds a piece to the root "Bag" group on the centre line, named after its z, with a
        /// MeshRenderer child. For example, Bag(15f) gives piece "Bag15" at z 15.
        /// </summary>
        private static void Bag(float z)
        {
            LevelFixture.AddPart(LevelFixture.AddGroup("Bag", z, 0f, "Bag" + z)[0], "Mesh", 0f, typeof(MeshRenderer));
        }

        /// <summary>
        /// Returns the fillAmount of the first Image with this name under GameForm, inactive ones
        /// included.
        /// </summary>
        private static float Fill(string name)
        {
            return GameHarness.Form<GameForm>().GetComponentsInChildren<Image>(true).First(image => image.name == name).fillAmount;
        }

        [Fact]
        public void ATapStartsTheRoundThePlayerFollowsTheSplineAndTheGameFormShowsProgress()
        {
            MyPlayerEntity player = LevelFixture.StartLevel(() => Bag(15f));
            PlayerRootEntity root = player.Root;
            Assert.True(GameEntry.Entity.HasEntity(root.Entity.Id) && GameEntry.Entity.HasEntity(player.Entity.Id));
            Assert.StartsWith("PlayerRoot", root.name);
            Assert.Equal(EvdeRia.GameEntry.User.GetPlayerIdSelectedOrDefault(), player.Data.DRPlayer.Id);
            GameHarness.Run("wait 1");
            // After one idle second the root stands at z 5 (checked to one decimal place), and the
            // player stays Idle until the tap.
            Assert.Equal(5f, root.transform.position.z, 1);
            Assert.Equal(MyPlayerFState.Idle, player.FSM.CurrentStateKey);

            GameHarness.Run("tap");
            Assert.False(GameHarness.IsOpen("HomeForm"));
            // Running to z 40 passes the bag at z 15, which gives a bag score of exactly 1.
            Assert.True(LevelFixture.RunTo(40f));
            Assert.Equal(MyPlayerFState.Move, player.FSM.CurrentStateKey);
            Assert.True(root.transform.position.z >= 40f);
            Assert.Equal(1, player.CurrentShoppingBagScore);
            Assert.Contains("LevelIndex: 第1关", GameHarness.Run("screen"));
            Assert.InRange(Fill("LevelProgress"), 0.55f, 0.7f);
            Assert.InRange(Fill("bar"), 0.01f, 0.02f);
        }

        [Fact]
        public void PassingTheStageAndEndLinesTakesThePlayerUpTheStepsToSuccess()
        {
            MyPlayerEntity player = LevelFixture.StartLevel();
            GameHarness.Run("tap");
            List<MyPlayerFState> states = new List<MyPlayerFState>();
            float stageZ = 0f;
            // Records each new FSM state once, and the player's z when Stage begins, until
            // SuccessForm opens.
            Assert.True(LevelFixture.RunUntil(() =>
            {
                if (states.LastOrDefault() != player.FSM.CurrentStateKey)
                {
                    states.Add(player.FSM.CurrentStateKey);
                    stageZ = states.Last() == MyPlayerFState.Stage ? player.transform.position.z : stageZ;
                }
                return GameHarness.IsOpen("SuccessForm");
            }));
            // The stage starts at the stage line, before the end line 10 further on.
            Assert.InRange(stageZ, LevelFixture.EndZ, LevelFixture.EndZ + 2f);
            Assert.Equal(new[] { MyPlayerFState.Move, MyPlayerFState.Stage, MyPlayerFState.PrepareToStage, MyPlayerFState.EndLine }, states);
            Assert.Equal(PlayerState.OverEndLine, player.State);
            // With no bags picked up, the run ends at step 1. FX's first child, Confetti, is
            // active, GameForm is closed and the completion is logged with 0.
            Assert.Equal(1, player.StepLevelStopArrived);
            Assert.True(GameObject.Find("FX").transform.GetChild(0).gameObject.activeSelf);
            Assert.False(GameHarness.IsOpen("GameForm"));
            Assert.Contains("[GameAnalytics] progression:Complete:Level1:0", Debug.Lines);
        }

        [Fact]
        public void LosingAllBagsKillsThePlayerAndFailsTheLevel()
        {
            // A bag at z 10 and trash at z 20 and 30, all on the centre line: the score goes 1,
            // then 0, then below zero.
            MyPlayerEntity player = LevelFixture.StartLevel(() =>
            {
                Bag(10f);
                LevelFixture.AddGroup("Trash", 20f, 0f, "Trash1");
                LevelFixture.AddGroup("Trash", 30f, 0f, "Trash2");
            });
            GameHarness.Run("tap");
            // The first loss stops at zero bags; the next one takes the count below zero.
            Assert.True(LevelFixture.RunTo(25f));
            Assert.Equal(0, player.CurrentShoppingBagScore);
            Assert.Equal(MyPlayerFState.Move, player.FSM.CurrentStateKey);
            // The second trash puts the player in Dead within 5 seconds, stops the root, and
            // FailForm follows within 3 seconds.
            Assert.True(LevelFixture.RunUntil(() => player.FSM.CurrentStateKey == MyPlayerFState.Dead, 5f));
            Assert.Equal(PlayerState.Dead, player.State);
            Assert.True(player.Root.Stop);
            Assert.True(LevelFixture.RunUntil(() => GameHarness.IsOpen("FailForm"), 3f));
            Assert.False(GameHarness.IsOpen("GameForm"));
        }

        [Fact]
        public void LauncherKeysNAndRWinAndFailTheCurrentLevel()
        {
            GameHarness.Start();
            Assert.Contains("form SuccessForm", GameHarness.Run("key N", "screen"));
            Assert.Equal(2, EvdeRia.GameEntry.User.GetLevelIndexForUI());
            // Restarting gives the R key a fresh launch instead of the success screen left by N,
            // which had also moved the UI level index to 2.
            GameHarness.Start();
            string screen = GameHarness.Run("key R", "screen");
            Assert.Contains("form FailForm", screen);
            Assert.DoesNotContain("form SuccessForm", screen);
        }
    }
}

// The library calls give the results their comments describe.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EvdeRia;
using ML;
using ML.Fsm;
using RayFire;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void MathUtilRandomsPingPongShufflesAndShortNumbers()
        {
            // Over 200 samples the int overload stays within 3 to 5, so its upper bound 6 is never
            // returned, and the float overload stays within -1 to 1.
            for (int i = 0; i < 200; i++)
            {
                Assert.InRange(MathUtil.Random(3, 6), 3, 5);
                Assert.InRange(MathUtil.Random(-1f, 1f), -1f, 1f);
            }
            // Only these five points of LinearLoop01 are pinned: with period 0.5, t of 0.25, 1.25,
            // 2 and 2.75 give 0.25, 1, 0.5 and 0, and with a third argument of 1, t 0.5 gives 0.
            // Values between these points are not asserted.
            Assert.Equal(0f, MathUtil.LinearLoop01(0.5f, 0.5f, 1f));
            Assert.Equal(0.25f, MathUtil.LinearLoop01(0.25f, 0.5f));
            Assert.Equal(1f, MathUtil.LinearLoop01(1.25f, 0.5f));
            Assert.Equal(0.5f, MathUtil.LinearLoop01(2f, 0.5f));
            Assert.Equal(0f, MathUtil.LinearLoop01(2.75f, 0.5f));

            // Sattolo's shuffle: a permutation in which no element keeps its index.
            for (int i = 0; i < 50; i++)
            {
                // Sorting the result must give back 0 to 5, so SortRandom only permutes, never
                // drops or repeats a value, and every index must end up holding a different value.
                // RandomArr is checked only as a permutation.
                int[] arr = Enumerable.Range(0, 6).ToArray();
                arr.SortRandom();
                Assert.Equal(Enumerable.Range(0, 6), arr.OrderBy(x => x));
                Assert.All(Enumerable.Range(0, 6), index => Assert.NotEqual(index, arr[index]));
                Assert.Equal(Enumerable.Range(0, 6), MathUtil.RandomArr(Enumerable.Range(0, 6).ToArray()).OrderBy(x => x));
            }

            // Each case gives input, decimal places, expected value and unit string. Below 1000
            // there is no unit; 1234 over 1000 rounds to 1.23 with two places; -1500 keeps its
            // sign as -1.5; and 4.2e12 uses the unit "T".
            var cases = new (double data, int places, double value, string unit)[]
            {
                (999.456, 2, 999.46, ""), (1234, 2, 1.23, "千"), (-1500, 1, -1.5, "千"), (2500000, 2, 2.5, "百万"),
                (3e9, 0, 3, "十亿"), (4.2e12, 1, 4.2, "T"),
            };
            foreach (var c in cases)
            {
                Assert.Equal(c.value, MathUtil.ConvertToKMG(c.data, out string unit, c.places));
                Assert.Equal(c.unit, unit);
            }
        }

        /// <summary>
        /// Collects lines so the order of the FSM's callbacks can be compared as one list.
        /// </summary>
        private class Owner
        {
            public List<string> Log = new List<string>();
        }

        /// <summary>
        /// Logs every lifecycle callback under its own name. Event 1 logs its payload, and event 2
        /// asks the FSM to change to the state key carried in userData.
        /// </summary>
        private class LoggingState : MLFSMState<Owner, string>
        {
            private readonly string m_Name;

            public LoggingState(string name)
            {
                m_Name = name;
                SubscribeEvent(1, (fsm, sender, userData) => fsm.Owner.Log.Add(m_Name + " event " + userData));
                SubscribeEvent(2, (fsm, sender, userData) => ChangeState(fsm, (string)userData));
            }

            protected internal override void OnInit(Owner owner, MLFSM<Owner, string> fsm) => owner.Log.Add(m_Name + " init");
            protected internal override void OnEnter(Owner owner, MLFSM<Owner, string> fsm) => owner.Log.Add(m_Name + " enter, last " + fsm.LastState?.GetType().Name + ", current " + fsm.CurrentStateKey);
            protected internal override void OnUpdate(Owner owner, MLFSM<Owner, string> fsm, float dt) => owner.Log.Add(m_Name + " update " + dt);
            protected internal override void OnExit(Owner owner, MLFSM<Owner, string> fsm, bool isShutdown) => owner.Log.Add(m_Name + " exit " + isShutdown);
        }

        [Fact]
        public void FsmRunsStatesEventsAndBlackboard()
        {
            Owner owner = new Owner();
            MLFSM<Owner, string> fsm = new MLFSM<Owner, string>(owner);
            // An event and an update before any state is launched add nothing, as the expected log
            // shows.
            fsm.FireEvent(this, 1, "dropped");
            fsm.Update(1f);
            fsm.AddState("Idle", new LoggingState("Idle"));
            fsm.AddState("Move", new LoggingState("Move"));
            // A second "Idle" does not replace the first, since no "Other init" is logged.
            fsm.AddState("Idle", new LoggingState("Other"));
            fsm.LaunchWithState("Idle");
            fsm.Update(0.5f);
            // Changing to the unknown key "Nowhere" logs nothing. "Move" exits Idle with
            // isShutdown false and enters Move with LoggingState as the last state, after which
            // event 1 reaches only Move.
            fsm.FireEvent(this, 2, "Nowhere");
            fsm.FireEvent(this, 2, "Move");
            fsm.FireEvent(this, 1, "hello");
            // SetData overwrites an existing key, and an unknown key returns null.
            fsm.SetData("bag", 1);
            fsm.SetData("bag", 2);
            Assert.Equal(2, fsm.GetData("bag"));
            Assert.Null(fsm.GetData("none"));
            Assert.Equal("Move", fsm.CurrentStateKey);
            // Shutdown exits the current state with isShutdown true, then clears the stored data
            // and all states.
            fsm.Shutdown();
            Assert.Null(fsm.GetData("bag"));
            Assert.Empty(fsm.States);
            Assert.Equal(new[]
            {
                "Idle init", "Move init", "Idle enter, last , current Idle", "Idle update 0.5", "Idle exit False",
                "Move enter, last LoggingState, current Move", "Move event hello", "Move exit True",
            }, owner.Log);
        }

        [Fact]
        public void RadioButtonGroupKeepsOneSelectionAndIgnoresLockedOrOutOfRange()
        {
            // Reset clears earlier scene state, and one tick runs the component's start-up before
            // mLRadioButtonGroup is read from it.
            EngineLoop.Reset();
            GameObject root = new GameObject("Radio");
            for (int i = 0; i < 3; i++)
            {
                new GameObject("Item" + i).transform.SetParent(root.transform);
            }
            RadioButtonGroupTest radio = root.AddComponent<RadioButtonGroupTest>();
            EngineLoop.Tick(0.1f);
            MLRadioButtonGroup group = radio.mLRadioButtonGroup;
            List<int> changes = new List<int>();
            group.OnSelectedItemChanged += changes.Add;
            // Sends a pointer click through the event system to one child item, as a real tap
            // would.
            void Click(int i) => ExecuteEvents.Execute(root.transform.GetChild(i).gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);

            // Clicking the selected item again raises no second change, so index 1 appears only
            // once in changes.
            Click(1);
            Click(1);
            Assert.Equal(1, group.SelectedIndex);
            Assert.Equal(new[] { MLRadioButtonItem.RadioButtonItemState.UnSelect, MLRadioButtonItem.RadioButtonItemState.Selected,
                MLRadioButtonItem.RadioButtonItemState.UnSelect }, group.Items.Select(item => item.State));
            // Indexes -1 and 3 are out of range and keep the selection. BeforeItemSelected
            // returning false vetoes item 2, and Lock blocks every click until it is cleared, so
            // only the final click on 0 adds a change.
            group.SelectIndex(-1);
            group.SelectIndex(3);
            group.BeforeItemSelected = index => index != 2;
            Click(2);
            group.Lock = true;
            Click(0);
            Assert.Equal(1, group.SelectedIndex);
            group.Lock = false;
            Click(0);
            Assert.Equal(new[] { 1, 0 }, changes);
            Assert.Equal(1, group.Items.Count(item => item.State == MLRadioButtonItem.RadioButtonItemState.Selected));
        }

        [Fact]
        public void RayFireGroupsAMeshsTrianglesIntoFlatFacesWithAreaAndCentre()
        {
            EngineLoop.Reset();
            // The quad lies in z = 0 with normal up and is split into two triangles. The third
            // triangle lies in y = 0 with normal side.
            Vector3 up = new Vector3(0, 0, 1), side = new Vector3(0, 1, 0);
            GameObject go = new GameObject("Shard", typeof(MeshFilter));
            go.transform.position = new Vector3(10, 0, 0);
            go.GetComponent<MeshFilter>().sharedMesh = new Mesh
            {
                vertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(1, 1, 0), new Vector3(0, 1, 0),
                    new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 0, 1) },
                normals = new[] { up, up, up, up, side, side, side },
                triangles = new[] { 0, 1, 2, 0, 2, 3, 4, 5, 6 },
            };
            // SetTriangles fills shard.tris with one triangle per index triple, in order, and each
            // of the three has area 0.5.
            RFShard shard = new RFShard { tm = go.transform };
            RFTriangle.SetTriangles(shard, go.GetComponent<MeshFilter>());
            List<RFTriangle> tris = (List<RFTriangle>)shard.tris;
            Assert.Equal(new[] { 0, 1, 2 }, tris.Select(t => t.id));
            Assert.Equal(new[] { 0.5f, 0.5f, 0.5f }, tris.Select(t => t.area));
            Assert.Equal(side, tris[2].normal);

            // The neighbours that the walk follows: the quad's two halves and the side triangle all touch.
            tris[0].neibs.AddRange(new[] { 1, 2 });
            tris[1].neibs.Add(0);
            tris[2].neibs.Add(0);
            // GetFaces is non-public, so it is invoked by reflection on a throwaway RFFace.
            // Neighbours sharing a normal merge: the quad halves form one face of area 1 at (0.5,
            // 0.5, 0), moved by the shard's position to x 10.5. The side triangle is a neighbour
            // but has another normal, so it stays alone at its centroid (1/3, 0, 1/3) plus 10 in
            // x.
            MethodInfo getFaces = typeof(RFFace).GetMethod("GetFaces", BindingFlags.NonPublic | BindingFlags.Instance);
            List<RFFace> faces = (List<RFFace>)getFaces.Invoke(new RFFace(0, 0, Vector3.zero), new object[] { tris });
            Assert.Equal(2, faces.Count);
            Assert.Equal(new[] { 0, 1 }, faces[0].tris);
            Assert.Equal(1f, faces[0].area, 4);
            // Unity's Vector3 == compares within a small tolerance, which lets float thirds match.
            Assert.True(faces[0].pos == new Vector3(10.5f, 0.5f, 0));
            Assert.Equal(new[] { 2 }, faces[1].tris);
            Assert.True(faces[1].pos == new Vector3(10 + 1 / 3f, 0, 1 / 3f));
        }

        /// <summary>
        /// An empty MonoBehaviour that gives the coroutines an object to run on.
        /// </summary>
        private class Host : MonoBehaviour
        {
        }

        [Fact]
        public void UIExtensionFadesSmoothsAndSetsLocalTexts()
        {
            GameHarness.Start();
            GameObject go = new GameObject("Fader", typeof(CanvasGroup), typeof(Slider), typeof(Host));
            CanvasGroup group = go.GetComponent<CanvasGroup>();
            Slider slider = go.GetComponent<Slider>();
            // Both coroutines last one second. After 0.5 s the alpha has moved partway from its
            // starting 1 toward 0, and the slider partway up. The target 3 is above the slider's
            // default maximum of 1, so it settles at 1 once the six ticks pass the duration.
            go.GetComponent<Host>().StartCoroutine(group.FadeToAlpha(0f, 1f));
            go.GetComponent<Host>().StartCoroutine(slider.SmoothValue(3f, 1f));
            EngineLoop.Tick(0.25f);
            EngineLoop.Tick(0.25f);
            Assert.InRange(group.alpha, 0.45f, 0.8f);
            Assert.InRange(slider.value, 0.5f, 1f);
            for (int i = 0; i < 4; i++)
            {
                EngineLoop.Tick(0.25f);
            }
            Assert.Equal(0f, group.alpha);
            Assert.Equal(1f, slider.value);

            TextMeshProUGUI ui = new GameObject("Ui", typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
            // SetLocalText looks up the key and formats any arguments into the text. An unknown
            // key is shown as given, with no formatting, and the world-space TextMeshPro type
            // supports the same call.
            ui.SetLocalText("success_multiple", 3);
            Assert.Equal("x3", ui.text);
            ui.SetLocalText("ad_novideo");
            Assert.Equal("暂无视频，请稍后再试", ui.text);
            ui.SetLocalText("no key {0}", 3);
            Assert.Equal("no key {0}", ui.text);
            TextMeshPro world = new GameObject("World", typeof(TextMeshPro)).GetComponent<TextMeshPro>();
            world.SetLocalText("gold_Noenough");
            Assert.Equal("钻石不足", world.text);
        }

        [Fact]
        public void UpdateResourceFormProgressClampsTheSlider()
        {
            // The prefab is instantiated after a reset, with no game running. Progress outside 0
            // to 1 is shown as the nearest bound on the slider, while the message text is shown
            // unchanged.
            EngineLoop.Reset();
            UpdateResourceForm form = Object.Instantiate(ViewAsset.Load("Assets/GameMain/UI/UIForms/UpdateResourceForm.prefab")).GetComponent<UpdateResourceForm>();
            Slider slider = form.GetComponentInChildren<Slider>();
            Text text = form.GetComponentInChildren<Text>();
            foreach (var (progress, shown) in new[] { (0.25f, 0.25f), (1.5f, 1f), (-0.5f, 0f) })
            {
                form.SetProgress(progress, "Updating " + progress);
                Assert.Equal(shown, slider.value);
                Assert.Equal("Updating " + progress, text.text);
            }
        }
    }
}

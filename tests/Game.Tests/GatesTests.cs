// Gates and pickups: scene pieces built in a level (LevelFixture), touched by the player (its OnTriggerEnter and
// the piece's own), leave the bag count, diamonds or state their classes say.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EvdeRia;
using TMPro;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Builds small levels through LevelFixture, each holding one or a few named pieces, and checks
    /// what touching them does to the player's bag score, the bag entities, the HUD texts, the
    /// textures and the pieces' own state. Level opens the level with LuckyDoorComp.CanTrigger set
    /// and lets a tenth of a second pass. Touch touches the pieces one at a time, asserts each
    /// change in score and ticks one launcher step between touches. Piece places a named object in
    /// a group root, and Child builds the named children under it. Textures and scroll offsets are
    /// read from renderer property blocks.
    /// </summary>
    public class GatesTests
    {
        [Fact]
        public void BagsPassagewayAndCameraManAddBagsThatStackOnThePlayerWithTheCurrentTexture()
        {
            GameObject bag = null, bag3 = null, passageway = null, cameraMan = null;
            MyPlayerEntity player = Level(() =>
            {
                bag = Piece("Bag", "Bag1");
                Child(bag, "Mesh").AddComponent<MeshRenderer>();
                bag3 = Piece("Bag3", "Bag3_1");
                Child(bag3, "Bag3_B").AddComponent<MeshRenderer>();
                passageway = Piece("Passageway", "Passageway1");
                cameraMan = Piece("CameraMan", "CameraMan1");
                GameObject body = Child(cameraMan, "Body");
                body.AddComponent<Animator>();
                Child(body, "CametaNode");
            });
            // EndBag1 is not added by this test, so it comes from the level that LevelFixture
            // builds.
            GameObject endBag = GameObject.Find("EndBag1");
            Texture current = GameEntry.GameData.CurrentSceneBagTex;
            Assert.NotNull(current);
            // Every bag-shaped piece, the level's own end bag included, already carries the
            // scene's current bag texture in its property block when the level starts.
            Assert.All(new[] { bag, bag3, endBag }, piece => Assert.Same(current, TextureOf(piece.GetComponentInChildren<Renderer>())));

            // The second passageway touch adds nothing, so the gains are 1 + 3 + 1 + 5 + 3 = 13,
            // the same number the HUD shows as +13.
            Touch(player, (bag, 1), (bag3, 3), (endBag, 1), (passageway, 5), (passageway, 0), (cameraMan, 3));
            Assert.False(bag.activeSelf || bag3.activeSelf || endBag.activeSelf || passageway.activeSelf);
            // Stop is set after this sequence and is cleared once the 1.5 seconds below have
            // passed.
            Assert.True(player.Root.Stop);
            Assert.Contains("+13<sprite=0>", HudTexts());

            Tick(1.5f);
            Assert.False(player.Root.Stop);
            // The bag entities are created over time, so they are counted only after the tick;
            // there is one for each of the 13 points.
            List<ShoppingBagEntity> bags = Bags(player);
            Assert.Equal(13, bags.Count);
            Assert.All(bags, b => Assert.StartsWith("Point_", b.transform.parent.name));
            Assert.All(bags, b => Assert.Same(current, TextureOf(b.transform.GetChild(0).GetComponent<Renderer>())));
        }

        [Fact]
        public void DoorsAddSubtractMultiplyAndDivideByTheKindInTheirName()
        {
            GameObject[] doors = null;
            MyPlayerEntity player = Level(() =>
            {
                // Door1_a and Door2_a get no text; the other four get a number, and the texts they
                // end up showing are checked below.
                doors = LevelFixture.AddGroup("Door", 20f, 10f, "Door1_a", "Door2_a", "Door3_b", "Door4_b", "Door5_c", "Door6_c");
                string[] numbers = { null, null, "4", "2", "3", "2" };
                for (int i = 2; i < doors.Length; i++)
                {
                    Child(doors[i], "Text").AddComponent<TextMeshPro>().text = numbers[i];
                }
            });
            // The doors with the numbers 4, 2, 3 and 2 show +4, -2, x3 and ÷2.
            Assert.Equal(new[] { "+4", "-2", "x3", "÷2" }, doors.Skip(2).Select(d => d.GetComponentInChildren<TextMeshPro>().text));

            // The second door of a pair touched at once does nothing; 19 divided by 2 keeps 9.
            Touch(player, (doors[0], 5), (doors[1], 0));
            Tick(0.2f);
            // Each expected score is a total, and Touch takes the difference. From 5: x3 gives 15,
            // +4 gives 19, ÷2 gives 9, -2 gives 7, and then Door2_a, not applied the first time,
            // takes 7 down to 2.
            foreach (var (door, expected) in new[] { (doors[4], 15), (doors[2], 19), (doors[5], 9), (doors[3], 7), (doors[1], 2) })
            {
                Touch(player, (door, expected - player.CurrentShoppingBagScore));
                Tick(0.2f);
            }
            // Two bag entities are left, the same as the final score.
            Assert.Equal(2, Bags(player).Count);
        }

        [Fact]
        public void ObstaclesSubtractTheirConfiguredCounts()
        {
            var pieces = new List<(GameObject, string)>();
            MyPlayerEntity player = Level(() =>
            {
                pieces.Add((Piece("Trash", "Trash1"), "Trash.SubCount"));
                pieces.Add((Piece("Trash2", "Trash2_1"), "Trash2.SubCount"));
                pieces.Add((Piece("Mud", "Mud1"), "Mud.SubCount"));
                GameObject fan = Piece("ElectricFan", "ElectricFan1");
                Child(fan, "ElectricFan1_B");
                pieces.Add((fan, null));
                pieces.Add((With<Animator>(Piece("ThiefsIdle", "Thief1")), "ThiefsIdle.SubCount"));
                GameObject mover = Piece("ThiefsMoveX", "ThiefMove1");
                Child(mover, "Point1").transform.localPosition = new Vector3(-2, 0, 0);
                Child(mover, "Point2").transform.localPosition = new Vector3(2, 0, 0);
                pieces.Add((With<Animator>(Child(mover, "Thief")), "ThiefsMove.SubCount"));
                pieces.Add((With<Animator>(Piece("CryingGirls", "Girl1")), "CryingGril.SubCount"));
                pieces.Add((With<RayFire.RayfireRigid>(Child(Piece("MoveDoor", "MoveDoor1"), "MoveDoor1_B")), "ObstacleDoor.SubCount"));
            });
            // A stack of 40 bags is large enough that none of the subtractions below runs the
            // score out.
            player.ShowShoppingBagMulti(40);
            Tick(0.1f);

            foreach (var (piece, key) in pieces)
            {
                // The counts come from the config; the fan has no key, and the test expects it to
                // take 2.
                int count = key == null ? 2 : GameEntry.Config.GetInt(key);
                Assert.True(count > 0, key);
                Touch(player, (piece, -count));
            }
            // A loss shows in the HUD with sprite 1, while the gain in the first test showed
            // sprite 0.
            Assert.Contains("-3<sprite=1>", HudTexts());
            Tick(0.1f);
            // After a tick, the number of bag entities has caught up with the score.
            Assert.Equal(player.CurrentShoppingBagScore, Bags(player).Count);
            Assert.True(pieces.Last().Item1.GetComponent<RayFire.RayfireRigid>().demolished);

            // A flying bag hidden before it turns into diamonds leaves alone the bag its instance shows next.
            ShoppingBagEntity flying = Bags(player).Last();
            // The bags start flying and one is hidden in flight, then a new bag is shown. After 3
            // seconds every current id must still resolve to a bag entity.
            player.FlyAllShoppingBagOnly();
            GameEntry.Entity.HideEntity(flying);
            player.ShowShoppingBagMulti(1);
            Tick(3f);
            Assert.All(Bags(player), bag => Assert.NotNull(bag));
        }

        [Fact]
        public void AGemAddsADiamondAndFliesItToTheHud()
        {
            GameObject gem = null;
            MyPlayerEntity player = Level(() =>
            {
                // Nothing in LevelReader attaches SceneGem: the level's gem prefab carries it.
                gem = new GameObject("Gem1", typeof(SceneGem), typeof(BoxCollider));
                gem.transform.position = new Vector3(0, 1, 20);
            });
            // The diamond total is read first, so the check is relative to whatever the user
            // already had.
            int diamonds = GameEntry.User.GetDiamond();

            LevelFixture.Touch(gem);
            Assert.Equal(diamonds + 1, GameEntry.User.GetDiamond());
            Assert.Equal(1, GameEntry.GameData.PlayerDiamondThisTime);
            Assert.False(gem.activeSelf);
            // Exactly one flying diamond item sits under the HUD; the check below follows its
            // first child.
            DiamondHudItem flying = GameObject.Find("HUD").GetComponentsInChildren<DiamondHudItem>().Single();
            Transform icon = flying.transform.GetChild(0);
            Assert.NotEqual(GameEntry.GameData.DiamondsPos, icon.position);
            // After 1.3 seconds the icon has reached DiamondsPos.
            Tick(1.3f);
            Assert.Equal(GameEntry.GameData.DiamondsPos, icon.position);
        }

        [Fact]
        public void ReplaceChangesTheTextureOfEveryBag()
        {
            GameObject bag = null, replace = null;
            Texture texture = new Texture2D(4, 4);
            MyPlayerEntity player = Level(() =>
            {
                bag = Piece("Bag", "Bag1");
                Child(bag, "Mesh").AddComponent<MeshRenderer>();
                replace = Piece("Replace", "Replace1");
                replace.AddComponent<MeshRenderer>().material.mainTexture = texture;
            });
            // The 2 bags shown here, plus the 1 that the replace piece adds, make the 3 bags
            // checked below.
            player.ShowShoppingBagMulti(2);
            Tick(0.1f);

            Touch(player, (replace, 1));
            Tick(0.1f);
            Assert.False(replace.activeSelf);
            Assert.Same(texture, GameEntry.GameData.CurrentSceneBagTex);
            // The bag piece standing in the scene changes texture as well, not only the bags the
            // player carries.
            Assert.Same(texture, TextureOf(bag.GetComponentInChildren<Renderer>()));
            List<ShoppingBagEntity> bags = Bags(player);
            Assert.Equal(3, bags.Count);
            Assert.All(bags, b => Assert.Same(texture, TextureOf(b.transform.GetChild(0).GetComponent<Renderer>())));
        }

        [Fact]
        public void WardrobeAddsOrSubtractsByItsKindThenOpensAndHides()
        {
            GameObject wardrobe = null;
            MyPlayerEntity player = Level(() =>
            {
                wardrobe = Piece("Wardrobe", "Wardrobe1");
                Child(wardrobe, "Wardrobe1_L");
                Child(wardrobe, "Wardrobe1_R");
            });
            player.ShowShoppingBagMulti(10);
            // The kind is read from the component, so the expected change is +5 or -5, whichever
            // kind the wardrobe has; its second touch changes nothing.
            bool adds = wardrobe.GetComponent<SceneWardrobeComp>().IGetAddType() == AddBagType.Right;

            Touch(player, (wardrobe, adds ? 5 : -5), (wardrobe, 0));
            Assert.True(player.Root.Stop);
            Tick(1f);
            Assert.False(player.Root.Stop);
            Assert.False(wardrobe.activeSelf);
            // After one second its left door is turned to 75 degrees about y.
            Assert.Equal(75f, wardrobe.transform.Find("Wardrobe1_L").localEulerAngles.y, 2);
        }

        [Fact]
        public void PathSelectSetsThePathAndHidesItsGroup()
        {
            GameObject select = null;
            MyPlayerEntity player = Level(() =>
            {
                select = Piece("PathSelect", "Select1");
                Child(select, "1").AddComponent<MeshRenderer>();
                Child(select, "2").AddComponent<MeshRenderer>();
            });

            // Touching the child named "2" sets path id 2 and hides the whole select group.
            LevelFixture.Touch(select.transform.Find("2").gameObject);
            Assert.Equal(2, player.Root.m_PathSelector.SetPathID);
            Assert.False(select.activeSelf);
        }

        [Fact]
        public void BridgeSlowsTheRunUntilThePlayerLeavesIt()
        {
            GameObject bridge = null;
            MyPlayerEntity player = Level(() =>
            {
                bridge = Piece("Woodens", "Wooden1");
                Child(bridge, "Road");
                Child(bridge, "Box1").AddComponent<Rigidbody>().isKinematic = true;
            });
            // A tap and half a second of running put the player in Move before she reaches the
            // bridge.
            GameHarness.Run("tap", "wait 0.5");
            Assert.Equal(MyPlayerFState.Move, player.FSM.CurrentStateKey);

            LevelFixture.Touch(bridge);
            Assert.Equal(MyPlayerFState.Bridge, player.FSM.CurrentStateKey);
            // BuffSpeed is minus two thirds of MoveSpeed; for example, a MoveSpeed of 6 gives -4.
            Assert.Equal(-player.Data.MoveSpeed * 2 / 3, player.Root.BuffSpeed, 3);
            Assert.True(player.Root.FreeszX);
            // A finger held to the side leans the body on the bridge; leaving it stands her up again.
            player.Root.SetPositionOnTouchX(1f);
            Tick(0.5f);
            Assert.NotEqual(0f, player.BodyTransform.localEulerAngles.z, 1);
            // Leaving the bridge returns the state to Move and clears both the speed buff and the
            // lean.
            LevelFixture.Touch(bridge, exit: true);
            Assert.Equal(MyPlayerFState.Move, player.FSM.CurrentStateKey);
            Assert.Equal(0f, player.Root.BuffSpeed);
            Assert.Equal(0f, player.BodyTransform.localEulerAngles.z, 1);
        }

        [Fact]
        public void StairsScrollDynamicStairsStepAndTakeABagOnceAndFlagsOpen()
        {
            GameObject stairs = null, dynamicStairs = null, flag = null;
            MyPlayerEntity player = Level(() =>
            {
                stairs = Piece("Stairs", "Stairs1");
                Child(stairs, "Stairs1_B").AddComponent<MeshRenderer>();
                dynamicStairs = Child(Piece("DynamicStairs", "DynamicStairs1"), "Stair1");
                for (int i = 0; i < 8; i++)
                {
                    Child(Child(dynamicStairs, "Step" + i), "Mesh").AddComponent<MeshRenderer>();
                }
                flag = Piece("Flags", "Flag1");
                Child(Child(flag, "Left"), "LeftFlags1");
                Child(Child(flag, "Right"), "RightFlags1");
            });
            // Five bags leave room for the step to take one.
            player.ShowShoppingBagMulti(5);
            Renderer stairsMesh = stairs.GetComponentInChildren<Renderer>();
            GameObject step = dynamicStairs.transform.GetChild(0).gameObject;

            // The step takes a bag on the first touch and none on the second; the flag leaves the
            // score alone.
            Touch(player, (step, -1), (step, 0), (flag, 0));
            // The w part of _MainTex_ST is the vertical texture offset; it grows by 3 over one
            // second.
            float scroll = VectorOf(stairsMesh).w;
            Tick(1f);
            Assert.Equal(3f, VectorOf(stairsMesh).w - scroll, 1);
            // The dynamic stair shows or hides a step every half second.
            var shown = new HashSet<int>();
            // shown.Add is true only for a new step count, so the wait ends once a second,
            // different count appears, within 3 seconds.
            Assert.True(LevelFixture.TickUntil(() => shown.Add(dynamicStairs.GetComponentsInChildren<DynamicStairs>().Length) && shown.Count > 1, 3f));
            // Disabled and enabled again, it goes on stepping.
            dynamicStairs.SetActive(false);
            dynamicStairs.SetActive(true);
            shown.Clear();
            Assert.True(LevelFixture.TickUntil(() => shown.Add(dynamicStairs.GetComponentsInChildren<DynamicStairs>().Length) && shown.Count > 1, 3f));
            // The touched flag has its left side turned to 180 degrees about z, while the right
            // side stays at 0.
            Assert.Equal(180f, flag.transform.FindChildByChild("LeftFlags1").localEulerAngles.z, 2);
            Assert.Equal(0f, flag.transform.FindChildByChild("RightFlags1").localEulerAngles.z, 2);
        }

        [Fact]
        public void TheFashionLevelFollowsTheBagsAndChangesTheOutfitParts()
        {
            GameObject[] doors = null;
            MyPlayerEntity player = Level(() =>
            {
                doors = LevelFixture.AddGroup("Door", 20f, 10f, "Door3_a", "Door4_b");
                Child(doors[0], "Text").AddComponent<TextMeshPro>().text = "12";
                Child(doors[1], "Text").AddComponent<TextMeshPro>().text = "5";
            });
            // Before any bags are collected, the player wears parts 101, 111, 121 and 131.
            Assert.Equal(new[] { 101, 111, 121, 131 }, Outfit(player));

            // Twelve bags raise the fashion level index to 2; after 0.3 seconds the second slot
            // shows 112 in place of 111, and there are still four skinned meshes.
            Touch(player, (doors[0], 12));
            Assert.Equal(2, player.CurrentFashionLevelIndex);
            Tick(0.3f);
            Assert.Equal(new[] { 101, 112, 121, 131 }, Outfit(player));
            Assert.Equal(4, player.GetComponentsInChildren<SkinnedMeshRenderer>().Length);

            // Losing 5 bags drops the index to 1, and the slot goes back to 111.
            Touch(player, (doors[1], -5));
            Tick(0.3f);
            Assert.Equal(1, player.CurrentFashionLevelIndex);
            Assert.Equal(new[] { 101, 111, 121, 131 }, Outfit(player));
        }

        // ---- helpers ----

        private static MyPlayerEntity Level(Action pieces)
        {
            // CanTrigger is a static flag, so it is set before every level whatever an earlier
            // test left in it.
            LuckyDoorComp.CanTrigger = true;
            MyPlayerEntity player = LevelFixture.StartLevel(pieces);
            // The 0.1-second tick lets the level and the player finish setting up before any piece
            // is touched.
            Tick(0.1f);
            return player;
        }

        private static void Tick(float seconds)
        {
            // A condition that is never true makes TickUntil run for the full time given.
            LevelFixture.TickUntil(() => false, seconds);
        }

        /// <summary>A piece in the named group (a root object that LevelReader looks up), off the track.</summary>
        private static GameObject Piece(string group, string name)
        {
            // With a single name, AddGroup returns one object, and that object is the piece.
            return LevelFixture.AddGroup(group, 20f, 10f, name)[0];
        }

        private static GameObject With<T>(GameObject go) where T : Component
        {
            go.AddComponent<T>();
            return go;
        }

        private static GameObject Child(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            // Passing false keeps the local transform as it is, so a new child sits at its
            // parent's origin unless it is moved.
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        /// <summary>Touches each piece in turn and checks the bag score changed by the given amount.</summary>
        private static void Touch(MyPlayerEntity player, params (GameObject piece, int change)[] touches)
        {
            foreach (var (piece, change) in touches)
            {
                // The score is read again before each touch, so the changes chain; a failed check
                // reports the piece and its before and after scores.
                int before = player.CurrentShoppingBagScore;
                LevelFixture.Touch(piece);
                Assert.True(before + change == player.CurrentShoppingBagScore, piece.name + ": " + before + " -> " + player.CurrentShoppingBagScore);
                // One launcher step runs after each touch, before the next piece is touched.
                EngineLoop.Tick(Launcher.Commands.Step);
            }
        }

        private static List<ShoppingBagEntity> Bags(PlayerEntity player)
        {
            // Ids are mapped back to entities through the entity component; an entity that is not
            // a bag fails the cast.
            return player.CurrentShoppingBagEntityIds.Select(id => (ShoppingBagEntity)GameEntry.Entity.GetGameEntity(id)).ToList();
        }

        private static string[] HudTexts()
        {
            // This collects the text of every bag item under the HUD, so a check can look for one
            // value among them.
            return GameObject.Find("HUD").GetComponentsInChildren<BagHudItem>().Select(item => item.GetComponentInChildren<TextMeshProUGUI>().text).ToArray();
        }

        private static Texture TextureOf(Renderer renderer)
        {
            MaterialPropertyBlock block = new MaterialPropertyBlock();
            renderer.GetPropertyBlock(block);
            // Only a texture set through the property block is seen; a texture on the shared
            // material does not show here.
            return block.GetTexture(Shader.PropertyToID("_MainTex"));
        }

        private static Vector4 VectorOf(Renderer renderer)
        {
            MaterialPropertyBlock block = new MaterialPropertyBlock();
            renderer.GetPropertyBlock(block);
            // _MainTex_ST holds tiling in x and y and the offset in z and w.
            return block.GetVector(Shader.PropertyToID("_MainTex_ST"));
        }

        /// <summary>The part ids the player wears (parts replaced in a slot count once their new mesh is on).</summary>
        private static int[] Outfit(PlayerEntity player)
        {
            // currentParts is private, so it is read by reflection as a dictionary.
            IDictionary parts = (IDictionary)typeof(PlayerEntity).GetField("currentParts", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(player);
            // Removed parts and parts with no game object are left out, and the ids are sorted so
            // slot order does not matter.
            return parts.Values.Cast<PlayerPartDressedData>().Where(p => !p.removed && p.gameObject != null).Select(p => p.Part.Id).OrderBy(id => id).ToArray();
        }
    }
}

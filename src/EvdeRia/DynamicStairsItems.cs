/*
 * Drives one flight of steps that grows and shrinks. It adds DynamicStairs to each child and
 * stacks them 0.2 up and 0.5 forward per index. Every half second a coroutine shows the next step
 * or hides the top one, turning around at max and at min. After each change the flight is rescaled
 * along Z, and a colour band from config is pushed to every step as its fade target. StartUp
 * decides the first direction.
 */
namespace EvdeRia
{
    using UnityEngine;
    using DG.Tweening;
    using System.Collections;

    public class DynamicStairsItems : MonoBehaviour
    {
        [SerializeField]
        int min;
        [SerializeField]
        int max;
        [SerializeField]
        int currentIndex;
        DynamicStairs[] dynamicStairs;
        int[] section;
        string[] sectionColorHex;
        [SerializeField]
        Color[] sectionColor;

        public bool StartUp;

        private readonly float minZLength = 2.5f;
        void Start()
        {
            // section and the colour list are indexed together, so the colour list needs at least
            // as many entries as section.
            section = GameEntry.Config.GetIntArray("DynamicStair.StepNumOfColor");
            sectionColorHex = GameEntry.Config.GetStringArray("DynamicStair.Colors");
            sectionColor = new Color[section.Length];
            for (int i = 0; i < sectionColor.Length; i++)
            {
                Color color;
                ColorUtility.TryParseHtmlString(sectionColorHex[i], out color);
                sectionColor[i] = color;
            }
            dynamicStairs = transform.AddComponetToChildren<DynamicStairs>();
            max = dynamicStairs.Length;
            for (int i = 0; i < max; i++)
            {
                DynamicStairs item = dynamicStairs[i];
                if (item.gameObject.activeSelf)
                {
                    // Counting the steps that are already active sets the floor the loop never
                    // hides below. For example, with 3 active steps out of 10, indices 0 to 2
                    // always stay visible.
                    min++;
                }
                item.transform.localPosition = new Vector3(0, i * 0.2f, i * 0.5f);
                item.Init();
            }
            min = Mathf.Clamp(min, 1, max - 1);
            // With max 10 and min 3, an upward start begins at index 2 and a downward start begins
            // at index 9.
            currentIndex = StartUp ? Mathf.Clamp(min - 1, 1, max - 1) : Mathf.Clamp(max - 1, 0, max - 1);
            StartCoroutine(UpdateActiveItem());
        }

        IEnumerator UpdateActiveItem()
        {
            while (true)
            {
                yield return new WaitForSeconds(0.5f);
                int stepIndex = Mathf.Clamp(currentIndex, 0, max - 1);
                if (StartUp)
                {
                    dynamicStairs[stepIndex].gameObject.SetActive(true);
                    // On reaching the top, the direction flips and this tick skips the rescale and
                    // the recolour.
                    if (currentIndex >= max - 1)
                    {
                        StartUp = false;
                        continue;
                    }
                    currentIndex++;
                }
                else
                {
                    // At the floor, the direction flips without hiding a step, and the rescale and
                    // recolour are skipped.
                    if (currentIndex <= min - 1)
                    {
                        StartUp = true;
                        continue;
                    }
                    dynamicStairs[stepIndex].gameObject.SetActive(false);
                    currentIndex--;
                }

                float length = currentIndex * 0.5f;
                // The flight is scaled to keep its depth near 2.5, capped at full size. Index 4
                // gives 2.5 / 2 = 1.25, which is capped to 1. Index 10 gives 2.5 / 5 = 0.5.
                float scale = this.minZLength / length;
                if (scale > 1) scale = 1;
                transform.DOScaleZ(scale, 0.3f);
                Color targetColor = sectionColor[0];
                int lastSection = 0;
                // section holds cumulative upper bounds, and band i is chosen when the index is
                // above the previous bound and at most section[i]. For example, with {3,6,9},
                // index 5 selects band 1. An index above the last bound keeps band 0.
                for (int i = 0; i < section.Length; i++)
                {
                    int value = section[i];
                    if (currentIndex > lastSection && currentIndex <= value)
                    {
                        targetColor = sectionColor[i];
                    }
                    lastSection = value;
                }
                foreach (DynamicStairs item in dynamicStairs)
                {
                    item.SetColor(targetColor);
                }
            }
        }

        private void OnEnable()
        {
            // Starts the step loop again when the object is enabled after Start has run.
            if (dynamicStairs != null)
            {
                StartCoroutine(UpdateActiveItem());
            }
        }

        private void OnDisable()
        {
            this.StopAllCoroutines();
        }
    }
}

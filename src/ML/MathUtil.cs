/*
 * Static helpers for random numbers, in-place shuffling, a back-and-forth ramp over time and
 * shortening large numbers with a unit suffix. The Random overloads and RandomArr draw from
 * GameFramework's utility random, while the SortRandom shuffles use UnityEngine.Random.
 */
using UnityEngine;

namespace ML
{
    public static class MathUtil
    {
        public static float Random(float min, float max)
        {
            var randomNum = GameFramework.Utility.Random.GetRandomDouble();
            // Scales the draw onto the range from min to max; a draw of 0.25 with min 2 and max 6
            // gives 3.
            return (float)(randomNum * (max - min) + min);
        }

        public static int Random(int min, int max)
        {
            return GameFramework.Utility.Random.GetRandom(min, max);
        }

        /// <summary>
        /// Ramps from 0 to 1 and back again, each leg lasting 1 + interval. After the delay is
        /// subtracted, the value within a leg is clamped to 1, so the ramp holds at the leg's end
        /// value during the interval, and odd legs are reversed. For example, with interval 0.5: t
        /// = 1.2 gives leg 0 and value 1; t = 2 gives leg 1 with remainder 0.5, so the result is
        /// 0.5.
        /// </summary>
        public static float LinearLoop01(float t, float interval = 0, float delay = 0)
        {
            t -= delay;
            if (t < 0)
            {
                return 0;
            }
            
            var loop = Mathf.FloorToInt(t / (1 + interval));
            var value = t % (1 + interval);
            value = Mathf.Clamp01(value);

            if (loop % 2 != 0)
            {
                return 1 - value;
            }

            return value;
        }

        public static int[] RandomArr(int[] arr)
        {
            int temp = 0;
            // Makes exactly ten random pair swaps in place, whatever the array length, and returns
            // the same array.
            for (int i = 0; i < 10; i++)
            {
                int randomIndex = Random(0, arr.Length);
                temp = arr[randomIndex];

                int randomIndex2 = Random(0, arr.Length);
                arr[randomIndex] = arr[randomIndex2];
                arr[randomIndex2] = temp;
            }

            return arr;
        }
        
        public static void Swap<T>(this T[] array, int index1, int index2)
        {
            T temp = array[index2];
            array[index2] = array[index1];
            array[index1] = temp;
        }
        
        public static void Swap<T>(this System.Collections.Generic.List<T> list, int index1, int index2)  
        {
            T temp = list[index2];
            list[index2] = list[index1];
            list[index1] = temp;
        }
        
        public static void SortRandom<T>(this T[] array) 
        {
            int index;
            for (int i = array.Length - 1; i > 0; i--)
            {
                // Range with int arguments excludes its upper bound, so index is always below i
                // and each element is swapped with an earlier one.
                index = UnityEngine.Random.Range(0, i);
                array.Swap<T>( index ,i);
            }
        }
        
        public static void SortRandom<T>(this System.Collections.Generic.List<T> list) 
        {
            int index;
            for (int i = list.Count - 1; i > 0; i--)
            {
                index = UnityEngine.Random.Range(0, i);
                list.Swap<T>( index ,i);
            }
        }
        
        /// <summary>
        /// double 类型的数值转换为带有 千 百万 十亿 T 单位的数值
        /// </summary>
        /// <param name="data">数据</param>
        /// <param name="decimalPlaces">数据小数位数 default: 2 </param>
        /// <param name="unit">输出的单位</param>
        /// <returns></returns>
        public static double ConvertToKMG(double data, out string unit, int decimalPlaces = 2)
        {
            //每级单位差
            const int unitDifference = 1000;

            //当前数值绝对值小于1000，直接返回，如 1000-1 
            if (System.Math.Abs(data) < unitDifference)
            {
                unit = "";
                return System.Math.Round(data, decimalPlaces);
            }

            //当前数值绝对值小于1000 * 1000
            if (System.Math.Abs(data) < System.Math.Pow(unitDifference, 2))
            {
                unit = "千";
                return System.Math.Round(data / unitDifference, decimalPlaces);
            }

            //当前数值绝对值小于1000 * 1000 * 1000
            if (System.Math.Abs(data) < System.Math.Pow(unitDifference, 3))
            {
                unit = "百万";
                // Each tier tests the absolute value but divides the signed value, so negatives
                // keep their sign. For example, -1,234,567 falls in this tier and returns -1.23 at
                // two decimal places.
                return System.Math.Round(data / System.Math.Pow(unitDifference, 2), decimalPlaces);
            }

            //当前数值绝对值小于1000 * 1000 * 1000 * 1000
            if (System.Math.Abs(data) < System.Math.Pow(unitDifference, 4))
            {
                unit = "十亿";
                return System.Math.Round(data / System.Math.Pow(unitDifference, 3), decimalPlaces);
            }

            //当前数值 大于等于1000 * 1000 * 1000 * 1000
            unit = "T";
            // Every value from 1000^4 upward stays in this last tier, so the returned number can
            // exceed 1000.
            return System.Math.Round(data / System.Math.Pow(unitDifference, 4), decimalPlaces);
        }
    }
}

/*
 * Periodic trigger for a TimeModule.EveryHandle: Call adds addTime to curTime and, once curTime
 * reaches maxTime, invokes the handle with id and time and resets curTime to zero.
 */
namespace NORROTIX
{
    /// <summary>
    /// 每多少秒回调指定方法
    /// </summary>
    internal class EveryHandleData
    {
        public TimeModule.EveryHandle handle;
        public int maxTime;
        public float curTime;

        public EveryHandleData(TimeModule.EveryHandle h, int t = 1)
        {
            handle = h;
            maxTime = t;
            curTime = 0;
        }

        public void Call(int id, int time, float addTime = 1f)
        {
            curTime += addTime;
            // With t = 3 and the default addTime of 1, the third Call fires the handle.
            if (curTime >= maxTime)
            {
                handle(id, time);
                curTime = 0;
            }
        }
    }
}

/*
 * Adds a settable path number to the Curvy connected-control-point selector it derives from. The
 * path number is the only member it adds.
 */
using FluffyUnderware.Curvy.Controllers;

namespace EvdeRia
{
    /// <summary>
    /// 主角样条控制器的岔路选择器：记住最后碰到的选路牌（PathSelectComp）给出的路径编号。
    /// </summary>
    public class PathSelector : ConnectedControlPointsSelector
    {
        /// <summary>
        /// 选中的路径编号
        /// </summary>
        public int SetPathID
        {
            get;
            set;
        }
    }
}

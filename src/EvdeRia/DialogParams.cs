/*
 * Holds the callback run when a dialog is confirmed and the object passed to it. Both start null
 * until the opener sets them.
 */
using System;

namespace EvdeRia
{
    /// <summary>
    /// 对话框参数
    /// </summary>
    public class DialogParams
    {
        /// <summary>
        /// 点确定时调用，参数是 UserData
        /// </summary>
        public Action<object> OnClickConfirm
        {
            get;
            set;
        }

        public object UserData
        {
            get;
            set;
        }
    }
}

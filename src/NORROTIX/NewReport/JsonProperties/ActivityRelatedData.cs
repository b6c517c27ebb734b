using System;

namespace NORROTIX.NewReport.JsonProperties
{
    /// <summary>
    /// activity_warmup, activity_unlock and activity_complete carry only name, mode and param, all
    /// strings. The other activity events add activity_step_old.
    /// </summary>
    public class activity_warmup : NewReportJsonPropertiesBase
    {
        /// <summary>
        /// Error-level Obsolete: direct construction is a compile error, but reflection still
        /// works.
        /// </summary>
        [Obsolete("*******不要new数据类*******", true)]
        public activity_warmup() { }

        /// <summary>
        /// 活动n  名字
        /// </summary>
        public string activity_name { get; set; }

        /// <summary>
        /// 模式名
        /// </summary>
        public string activity_mode { get; set; }

        /// <summary>
        /// 关卡等级
        /// </summary>
        public string activity_param { get; set; }
    }

    /// <summary>
    /// Same three string fields as activity_warmup.
    /// </summary>
    public class activity_unlock : NewReportJsonPropertiesBase
    {
        [Obsolete("*******不要new数据类*******", true)]
        public activity_unlock() { }

        /// <summary>
        /// 活动n  名字
        /// </summary>
        public string activity_name { get; set; }

        /// <summary>
        /// 模式名
        /// </summary>
        public string activity_mode { get; set; }

        /// <summary>
        /// 关卡等级
        /// </summary>
        public string activity_param { get; set; }
    }

    /// <summary>
    /// activity_step_old is an int and stays 0 when unset, the same value as a real step 0.
    /// </summary>
    public class activity_start : NewReportJsonPropertiesBase
    {
        [Obsolete("*******不要new数据类*******", true)]
        public activity_start() { }

        /// <summary>
        /// 活动n  名字
        /// </summary>
        public string activity_name { get; set; }

        /// <summary>
        /// 模式名
        /// </summary>
        public string activity_mode { get; set; }

        /// <summary>
        /// 关卡等级
        /// </summary>
        public string activity_param { get; set; }

        /// <summary>
        /// 关卡等级
        /// </summary>
        public int activity_step_old { get; set; }
    }

    /// <summary>
    /// This is the only activity event with both step_old and step_new, so one record holds the
    /// change, for example 3 to 4.
    /// </summary>
    public class activity_success : NewReportJsonPropertiesBase
    {
        [Obsolete("*******不要new数据类*******", true)]
        public activity_success() { }

        /// <summary>
        /// 活动n  名字
        /// </summary>
        public string activity_name { get; set; }

        /// <summary>
        /// 模式名
        /// </summary>
        public string activity_mode { get; set; }

        /// <summary>
        /// 关卡等级
        /// </summary>
        public string activity_param { get; set; }

        /// <summary>
        /// 关卡等级
        /// </summary>
        public int activity_step_old { get; set; }

        /// <summary>
        /// 关卡等级
        /// </summary>
        public int activity_step_new { get; set; }
    }

    /// <summary>
    /// activity_fail, activity_reset, activity_giveup and activity_reward share activity_start's
    /// four fields.
    /// </summary>
    public class activity_fail : NewReportJsonPropertiesBase
    {
        [Obsolete("*******不要new数据类*******", true)]
        public activity_fail() { }

        /// <summary>
        /// 活动n  名字
        /// </summary>
        public string activity_name { get; set; }

        /// <summary>
        /// 模式名
        /// </summary>
        public string activity_mode { get; set; }

        /// <summary>
        /// 关卡等级
        /// </summary>
        public string activity_param { get; set; }

        /// <summary>
        /// 关卡等级
        /// </summary>
        public int activity_step_old { get; set; }
    }

    /// <summary>
    /// Same four fields as activity_start.
    /// </summary>
    public class activity_reset : NewReportJsonPropertiesBase
    {
        [Obsolete("*******不要new数据类*******", true)]
        public activity_reset() { }

        /// <summary>
        /// 活动n  名字
        /// </summary>
        public string activity_name { get; set; }

        /// <summary>
        /// 模式名
        /// </summary>
        public string activity_mode { get; set; }

        /// <summary>
        /// 关卡等级
        /// </summary>
        public string activity_param { get; set; }

        /// <summary>
        /// 关卡等级
        /// </summary>
        public int activity_step_old { get; set; }
    }

    /// <summary>
    /// Same four fields as activity_start.
    /// </summary>
    public class activity_giveup : NewReportJsonPropertiesBase
    {
        [Obsolete("*******不要new数据类*******", true)]
        public activity_giveup() { }

        /// <summary>
        /// 活动n  名字
        /// </summary>
        public string activity_name { get; set; }

        /// <summary>
        /// 模式名
        /// </summary>
        public string activity_mode { get; set; }

        /// <summary>
        /// 关卡等级
        /// </summary>
        public string activity_param { get; set; }

        /// <summary>
        /// 关卡等级
        /// </summary>
        public int activity_step_old { get; set; }
    }

    /// <summary>
    /// Same four fields as activity_start.
    /// </summary>
    public class activity_reward : NewReportJsonPropertiesBase
    {
        [Obsolete("*******不要new数据类*******", true)]
        public activity_reward() { }

        /// <summary>
        /// 活动n  名字
        /// </summary>
        public string activity_name { get; set; }

        /// <summary>
        /// 模式名
        /// </summary>
        public string activity_mode { get; set; }

        /// <summary>
        /// 关卡等级
        /// </summary>
        public string activity_param { get; set; }

        /// <summary>
        /// 关卡等级
        /// </summary>
        public int activity_step_old { get; set; }
    }

    /// <summary>
    /// Same three fields as activity_warmup, with no step value.
    /// </summary>
    public class activity_complete : NewReportJsonPropertiesBase
    {
        [Obsolete("*******不要new数据类*******", true)]
        public activity_complete() { }

        /// <summary>
        /// 活动n  名字
        /// </summary>
        public string activity_name { get; set; }

        /// <summary>
        /// 模式名
        /// </summary>
        public string activity_mode { get; set; }

        /// <summary>
        /// 关卡等级
        /// </summary>
        public string activity_param { get; set; }
    }
}

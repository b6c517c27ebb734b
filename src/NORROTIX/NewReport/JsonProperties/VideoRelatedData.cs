using System;

namespace NORROTIX.NewReport.JsonProperties
{
    /// <summary>
    /// All seven video classes in this file declare the same eight fields: video name, mode name
    /// and level, and the four activity fields. A change to one should go to all seven. mode_level
    /// and activity_step_old are ints that read 0 when unset; the strings stay null.
    /// </summary>
    public class video_unable : NewReportJsonPropertiesBase
    {
        /// <summary>
        /// Error-level Obsolete makes direct new a compile error; reflection can still call it.
        /// </summary>
        [Obsolete("*******不要new数据类*******", true)]
        public video_unable() { }

        /// <summary>
        /// Video名称
        /// 不同binders这个值就要根据实际的Binder名制定
        /// </summary>
        public string video_name { get; set; }

        /// <summary>
        /// 模式名
        /// </summary>
        public string mode_name { get; set; }

        /// <summary>
        /// 模式等级
        /// </summary>
        public int mode_level { get; set; }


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
    /// Same eight fields as video_unable.
    /// </summary>
    public class video_noAds : NewReportJsonPropertiesBase
    {
        [Obsolete("*******不要new数据类*******", true)]
        public video_noAds() { }

        /// <summary>
        /// Video名称
        /// 不同binders这个值就要根据实际的Binder名制定
        /// </summary>
        public string video_name { get; set; }

        /// <summary>
        /// 模式名
        /// </summary>
        public string mode_name { get; set; }

        /// <summary>
        /// 模式等级
        /// </summary>
        public int mode_level { get; set; }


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
    /// Same eight fields as video_unable.
    /// </summary>
    public class video_show : NewReportJsonPropertiesBase
    {
        [Obsolete("*******不要new数据类*******", true)]
        public video_show() { }

        /// <summary>
        /// Video名称
        /// 不同binders这个值就要根据实际的Binder名制定
        /// </summary>
        public string video_name { get; set; }

        /// <summary>
        /// 模式名
        /// </summary>
        public string mode_name { get; set; }

        /// <summary>
        /// 模式等级
        /// </summary>
        public int mode_level { get; set; }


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
    /// Same eight fields as video_unable.
    /// </summary>
    public class video_click : NewReportJsonPropertiesBase
    {
        [Obsolete("*******不要new数据类*******", true)]
        public video_click() { }

        /// <summary>
        /// Video名称
        /// 不同binders这个值就要根据实际的Binder名制定
        /// </summary>
        public string video_name { get; set; }
        /// <summary>
        /// 模式名
        /// </summary>
        public string mode_name { get; set; }

        /// <summary>
        /// 模式等级
        /// </summary>
        public int mode_level { get; set; }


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
    /// Same eight fields as video_unable.
    /// </summary>
    public class video_play : NewReportJsonPropertiesBase
    {
        [Obsolete("*******不要new数据类*******", true)]
        public video_play() { }

        /// <summary>
        /// Video名称
        /// 不同binders这个值就要根据实际的Binder名制定
        /// </summary>
        public string video_name { get; set; }

        /// <summary>
        /// 模式名
        /// </summary>
        public string mode_name { get; set; }

        /// <summary>
        /// 模式等级
        /// </summary>
        public int mode_level { get; set; }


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
    /// Same eight fields as video_unable.
    /// </summary>
    public class video_success : NewReportJsonPropertiesBase
    {
        [Obsolete("*******不要new数据类*******", true)]
        public video_success() { }

        /// <summary>
        /// Video名称
        /// 不同binders这个值就要根据实际的Binder名制定
        /// </summary>
        public string video_name { get; set; }

        /// <summary>
        /// 模式名
        /// </summary>
        public string mode_name { get; set; }

        /// <summary>
        /// 模式等级
        /// </summary>
        public int mode_level { get; set; }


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
    /// Same eight fields as video_unable.
    /// </summary>
    public class video_fail : NewReportJsonPropertiesBase
    {
        [Obsolete("*******不要new数据类*******", true)]
        public video_fail() { }

        /// <summary>
        /// Video名称
        /// 不同binders这个值就要根据实际的Binder名制定
        /// </summary>
        public string video_name { get; set; }

        /// <summary>
        /// 模式名
        /// </summary>
        public string mode_name { get; set; }

        /// <summary>
        /// 模式等级
        /// </summary>
        public int mode_level { get; set; }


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
}

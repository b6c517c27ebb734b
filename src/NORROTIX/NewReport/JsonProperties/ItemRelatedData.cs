using System;

namespace NORROTIX.NewReport.JsonProperties
{
    /// <summary>
    /// Fields for an item-use event. It carries both mode_name/mode_level and the activity fields.
    /// Any field left unset keeps its default, 0 for ints and null for strings, so a level of 0
    /// can't be told apart from an unset one.
    /// </summary>
    public class item_use : NewReportJsonPropertiesBase
    {
        /// <summary>
        /// The true flag makes any direct new of this class a compile error. Reflection is not
        /// affected, so code that creates instances that way still can.
        /// </summary>
        [Obsolete("*******不要new数据类*******", true)]
        public item_use() { }

        /// <summary>
        /// 获得道具类型ID
        /// </summary>
        public int item_id { get; set; }


        /// <summary>
        /// 道具名称
        /// </summary>
        public string item_game { get; set; }

        /// <summary>
        /// 道具一级类型
        /// </summary>
        public int item_type1 { get; set; }

        /// <summary>
        /// 道具二级个类型
        /// </summary>
        public int item_type2 { get; set; }

        /// <summary>
        /// 道具三级类型
        /// </summary>
        public int item_type3 { get; set; }

        /// <summary>
        /// 模式名
        /// </summary>
        public string mode_name { get; set; }

        /// <summary>
        /// 关卡等级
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

    public class tools_unlock : NewReportJsonPropertiesBase
    {
        [Obsolete("*******不要new数据类*******", true)]
        public tools_unlock() { }

        /// <summary>
        /// 道具名称
        /// </summary>
        public string tools_name { get; set; }
    }

    /// <summary>
    /// tools_usetimes and mode_level are ints; _case is a string.
    /// </summary>
    public class tools_fail : NewReportJsonPropertiesBase
    {
        [Obsolete("*******不要new数据类*******", true)]
        public tools_fail() { }

        /// <summary>
        /// 道具名称
        /// </summary>
        public string tools_name { get; set; }

        /// <summary>
        /// 使用次数
        /// </summary>
        public int tools_usetimes { get; set; }

        /// <summary>
        /// 失败情况
        /// </summary>
        public string _case { get; set; }

        /// <summary>
        /// 关卡名
        /// </summary>
        public string mode_name { get; set; }

        /// <summary>
        /// 关卡等级
        /// </summary>
        public int mode_level { get; set; }
    }

    /// <summary>
    /// Same fields as tools_fail, with tools_cost, a string, in place of _case.
    /// </summary>
    public class tools_use : NewReportJsonPropertiesBase
    {
        [Obsolete("*******不要new数据类*******", true)]
        public tools_use() { }

        /// <summary>
        /// 道具名称
        /// </summary>
        public string tools_name { get; set; }

        /// <summary>
        /// 使用次数
        /// </summary>
        public int tools_usetimes { get; set; }

        /// <summary>
        /// 道具花费
        /// </summary>
        public string tools_cost { get; set; }

        /// <summary>
        /// 关卡名
        /// </summary>
        public string mode_name { get; set; }

        /// <summary>
        /// 关卡等级
        /// </summary>
        public int mode_level { get; set; }
    }

    /// <summary>
    /// skin_unlock and skin_use each add only skin_name to the base class.
    /// </summary>
    public class skin_unlock : NewReportJsonPropertiesBase
    {
        [Obsolete("*******不要new数据类*******", true)]
        public skin_unlock() { }

        /// <summary>
        /// 皮肤名
        /// </summary>
        public string skin_name { get; set; }
    }

    public class skin_use : NewReportJsonPropertiesBase
    {
        [Obsolete("*******不要new数据类*******", true)]
        public skin_use() { }

        /// <summary>
        /// 皮肤名
        /// </summary>
        public string skin_name { get; set; }
    }

}

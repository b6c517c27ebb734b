using System;

namespace NORROTIX.NewReport.JsonProperties
{
    /// <summary>
    /// develop_trail, develop_unlock, develop_use and develop_levelup declare the same five fields,
    /// so keep them in step when one changes. Only develop_lv is an int. The three module levels
    /// and the cost are strings, so a numeric cost must be turned into text first.
    /// </summary>
    public class develop_trail : NewReportJsonPropertiesBase
    {
        /// <summary>
        /// Compile-time ban on new, as with every data class here; reflection can still construct
        /// it.
        /// </summary>
        [Obsolete("*******不要new数据类*******", true)]
        public develop_trail() { }

        /// <summary>
        /// 一级模块
        /// </summary>
        public string develop_type { get; set; }

        /// <summary>
        /// 二级模块
        /// </summary>
        public string develop_type2 { get; set; }

        /// <summary>
        /// 三级模块ID
        /// </summary>
        public string develop_type3 { get; set; }

        /// <summary>
        /// 研发等级
        /// </summary>
        public int develop_lv { get; set; }

        /// <summary>
        /// 研发花费
        /// </summary>
        public string develop_cost { get; set; }
    }

    /// <summary>
    /// Same fields as develop_trail.
    /// </summary>
    public class develop_unlock : NewReportJsonPropertiesBase
    {
        [Obsolete("*******不要new数据类*******", true)]
        public develop_unlock() { }

        /// <summary>
        /// 一级模块
        /// </summary>
        public string develop_type { get; set; }

        /// <summary>
        /// 二级模块
        /// </summary>
        public string develop_type2 { get; set; }

        /// <summary>
        /// 三级模块ID
        /// </summary>
        public string develop_type3 { get; set; }

        /// <summary>
        /// 研发等级
        /// </summary>
        public int develop_lv { get; set; }

        /// <summary>
        /// 研发花费
        /// </summary>
        public string develop_cost { get; set; }
    }

    /// <summary>
    /// Same fields as develop_trail.
    /// </summary>
    public class develop_use : NewReportJsonPropertiesBase
    {
        [Obsolete("*******不要new数据类*******", true)]
        public develop_use() { }

        /// <summary>
        /// 一级模块
        /// </summary>
        public string develop_type { get; set; }

        /// <summary>
        /// 二级模块
        /// </summary>
        public string develop_type2 { get; set; }

        /// <summary>
        /// 三级模块ID
        /// </summary>
        public string develop_type3 { get; set; }

        /// <summary>
        /// 研发等级
        /// </summary>
        public int develop_lv { get; set; }

        /// <summary>
        /// 研发花费
        /// </summary>
        public string develop_cost { get; set; }
    }

    /// <summary>
    /// Same fields as develop_trail.
    /// </summary>
    public class develop_levelup : NewReportJsonPropertiesBase
    {
        [Obsolete("*******不要new数据类*******", true)]
        public develop_levelup() { }

        /// <summary>
        /// 一级模块
        /// </summary>
        public string develop_type { get; set; }

        /// <summary>
        /// 二级模块
        /// </summary>
        public string develop_type2 { get; set; }

        /// <summary>
        /// 三级模块ID
        /// </summary>
        public string develop_type3 { get; set; }

        /// <summary>
        /// 研发等级
        /// </summary>
        public int develop_lv { get; set; }

        /// <summary>
        /// 研发花费
        /// </summary>
        public string develop_cost { get; set; }
    }
}

using System;

namespace NORROTIX.NewReport.JsonProperties
{
    /// <summary>
    /// guide_count is the occurrence number for one guide_id, for example 3 on the third start of
    /// the same guide. guide_id is a string here, while GuideCashData keys guides by an int
    /// guideId.
    /// </summary>
    public class guide_start : NewReportJsonPropertiesBase
    {
        /// <summary>
        /// Error-level Obsolete: new guide_start() will not compile.
        /// </summary>
        [Obsolete("*******不要new数据类*******", true)]
        public guide_start() { }

        /// <summary>
        /// 引导Id
        /// guide_Id来源于battle_dotrigger表的option2和option3  看是option1是 13开启的还是15开启
        /// 选择option2或者option3的值
        /// </summary>
        public string guide_id { get; set; }

        /// <summary>
        /// 引导次数
        /// 相同Guide_id引导第几次进行开始
        /// </summary>
        public int guide_count { get; set; }

        /// <summary>
        /// 模式名
        /// </summary>
        public string mode_name { get; set; }

        /// <summary>
        /// 模式等级
        /// </summary>
        public int mode_level { get; set; }


    }

    /// <summary>
    /// Same four fields as guide_start.
    /// </summary>
    public class guide_skip : NewReportJsonPropertiesBase
    {
        [Obsolete("*******不要new数据类*******", true)]
        public guide_skip() { }

        /// <summary>
        /// 引导Id
        /// guide_Id来源于battle_dotrigger表的option2和option3  看是option1是 13开启的还是15开启
        /// 选择option2或者option3的值
        /// </summary>
        public string guide_id { get; set; }

        /// <summary>
        /// 引导次数
        /// 相同Guide_id引导第几次进行开始
        /// </summary>
        public int guide_count { get; set; }

        /// <summary>
        /// 模式名
        /// </summary>
        public string mode_name { get; set; }

        /// <summary>
        /// 模式等级
        /// </summary>
        public int mode_level { get; set; }


    }

    /// <summary>
    /// Same four fields as guide_start.
    /// </summary>
    public class guide_complete : NewReportJsonPropertiesBase
    {
        [Obsolete("*******不要new数据类*******", true)]
        public guide_complete() { }

        /// <summary>
        /// 引导Id
        /// guide_Id来源于battle_dotrigger表的option2和option3  看是option1是 13开启的还是15开启
        /// 选择option2或者option3的值
        /// </summary>
        public string guide_id { get; set; }

        /// <summary>
        /// 引导次数
        /// 相同Guide_id引导第几次进行开始
        /// </summary>
        public int guide_count { get; set; }

        /// <summary>
        /// 模式名
        /// </summary>
        public string mode_name { get; set; }

        /// <summary>
        /// 关卡等级
        /// </summary>
        public int mode_level { get; set; }


    }
}

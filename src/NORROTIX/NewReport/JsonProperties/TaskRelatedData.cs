/*
 * Data classes for task events, one each for get, complete and refresh, all derived from
 * NewReportJsonPropertiesBase and all carrying the same two string properties, task_type and
 * task_name.
 */
using System;

namespace NORROTIX.NewReport.JsonProperties
{
    public class task_get : NewReportJsonPropertiesBase
    {
        /// <summary>
        /// Passing true makes any direct new of this class a compile error, so instances have to be
        /// created some other way than a new expression, such as through reflection.
        /// </summary>
        [Obsolete("*******不要new数据类*******", true)]
        public task_get() { }

        /// <summary>
        /// 任务类型
        /// </summary>
        public string task_type { get; set; }

        /// <summary>
        /// 任务名
        /// </summary>
        public string task_name { get; set; }
    }

    public class task_complete : NewReportJsonPropertiesBase
    {
        [Obsolete("*******不要new数据类*******", true)]
        public task_complete() { }
        /// <summary>
        /// 任务类型
        /// </summary>
        public string task_type { get; set; }

        /// <summary>
        /// 任务名
        /// </summary>
        public string task_name { get; set; }
    }

    public class task_refresh : NewReportJsonPropertiesBase
    {
        [Obsolete("*******不要new数据类*******", true)]
        public task_refresh() { }

        /// <summary>
        /// 任务类型
        /// </summary>
        public string task_type { get; set; }

        /// <summary>
        /// 任务名
        /// </summary>
        public string task_name { get; set; }
    }

}

/*
 * Data classes for interface events, all derived from NewReportJsonPropertiesBase. ui_open and
 * ui_close carry the interface name with mode_name and mode_level, and ui_open also names the
 * previous interface. element_use and element_result add an element type and name to the same
 * fields.
 */
using System;

namespace NORROTIX.NewReport.JsonProperties
{
    public class ui_open : NewReportJsonPropertiesBase
    {
        /// <summary>
        /// As in the other data classes, marking the constructor obsolete as an error blocks direct
        /// construction with new.
        /// </summary>
        [Obsolete("*******不要new数据类*******", true)]
        public ui_open() { }

        public string ui_name { get; set; }
        /// <summary>
        /// Name of the interface that was open before this one; ui_close has no such field.
        /// </summary>
        public string ui_name_last { get; set; }
        public string mode_name { get; set; }
        public int mode_level { get; set; }

    }

    public class ui_close : NewReportJsonPropertiesBase
    {
        [Obsolete("*******不要new数据类*******", true)]
        public ui_close() { }

        public string ui_name { get; set; }
        public string mode_name { get; set; }
        public int mode_level { get; set; }
    }


    public class element_use : NewReportJsonPropertiesBase
    {
        [Obsolete("*******不要new数据类*******", true)]
        public element_use() { }

        public string ui_name { get; set; }
        public string element_type { get; set; }
        public string element_name { get; set; }

        public string mode_name { get; set; }
        public int mode_level { get; set; }
    }

    public class element_result : NewReportJsonPropertiesBase
    {
        [Obsolete("*******不要new数据类*******", true)]
        public element_result() { }

        public string ui_name { get; set; }
        public string element_type { get; set; }
        public string element_name { get; set; }

        public string mode_name { get; set; }
        public int mode_level { get; set; }
    }
}

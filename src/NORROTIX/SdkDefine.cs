namespace NORROTIX
{
    //DBTSDK宏定义
    public class SdkDefine
    {
        //Android 广告Class 类名
        public const string AdsClassName="com.norrotix.plug.unity.NORROTIXPlug";
        /// <summary>
        /// 默认间隔上报提交时间间隔，单位：秒
        /// </summary>
        public const int ReportIntervalTimes = 30;
    }
}

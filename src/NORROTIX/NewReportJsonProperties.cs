namespace NORROTIX
{
    /// <summary>
    /// 新打点数据的根类型：ReportHelper.ToNewReportJsonProperties 只接受它的子类
    /// （NewReportJsonPropertiesBase 及各个事件类）。
    /// </summary>
    public class NewReportJsonProperties
    {
    }
}

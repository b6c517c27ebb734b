namespace EvdeRia
{
    /// <summary>
    /// 游戏流程基类。
    /// </summary>
    public abstract class ProcedureBase : GameFramework.Procedure.ProcedureBase
    {
        /// <summary>
        /// 获取流程是否使用原生对话框（UIExtension.OpenDialog 读取）。
        /// 为 true 时不打开对话框界面，直接执行确认回调。
        /// </summary>
        public abstract bool UseNativeDialog
        {
            get;
        }
    }
}

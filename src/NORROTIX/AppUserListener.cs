namespace NORROTIX
{
    /// <summary>
    /// 用户 SDK 的监听。GMForm 用 using static 引入，但没有用到其中任何成员。
    /// </summary>
    public static class AppUserListener
    {
    }
}

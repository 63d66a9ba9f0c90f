namespace ObbeTo.Util
{
    /// <summary>
    /// 時刻に関する処理で使用するデリゲートを準拠します
    /// </summary>
    public delegate void TimeStatusEventHandler();
}

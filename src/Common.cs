using UnityEngine;

/// <summary>
/// 程序全局定数
/// </summary>
internal class Common
{
    /// <summary>
    /// Holds only constants, so creating an instance adds nothing.
    /// </summary>
    public Common()
    { }

    /// <summary>
    /// 应用唯一标识
    /// </summary>
    public const string APP_ID = "YOUR_APP_ID";
    /// <summary>
    /// 加密方式
    /// </summary>
    public const string AUTH_SIGNATURE_METHOD = "HMAC-SHA1";
    /// <summary>
    /// 版本
    /// </summary>
    public const string AUTH_VERSION = "1.0";
    /// <summary>
    /// 密匙
    /// </summary>
    public const string AUTH_SECRET_KEY = "YOUR_SECRET_KEY";
}

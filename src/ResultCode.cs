using UnityEngine;

/// <summary>
/// Json返回状态码
/// </summary>
internal class ResultCode
{
    /// <summary>
    /// Codes are strings, so compare server replies as text, not numbers.
    /// </summary>
    public ResultCode()
    { }

    /// <summary>
    /// 成功
    /// </summary>
    public const string SUCCESS = "0";

    /// <summary>
    /// 失败
    /// </summary>
    public const string FAILED = "1";

    /// <summary>
    /// 版本不一致
    /// </summary>
    public const string BUILD_VERSION_DIFFERENCE = "300";

    /// <summary>
    /// 用户已存在
    /// </summary>
    public const string USER_EXISTS = "2";

    /// <summary>
    /// 发布人邀请码不存在
    /// </summary>
    public const string NOT_EXIST_INVITATION_CODE = "3";

    /// <summary>
    /// 已经填写分享人邀请码
    /// </summary>
    public const string ALREADY_EXIST_INVITATION_CODE = "4";

    /// <summary>
    /// 发布人和被邀请人是同一个人
    /// </summary>
    public const string IT_OWN_INVITATION_CODE = "5";

    /// <summary>
    /// 被邀请人是已经存在的人
    /// </summary>
    public const string INVITED_FINISH_NOTHING = "6";
}

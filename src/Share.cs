/// <summary>
/// 分享
/// </summary>
internal class Share
{
    #region 邀请状态
    /// <summary>
    /// 接受紫钻奖励
    /// </summary>
    public const int INVITATION_STATUS_RECEVED_USER_GIVING_BONUS = 1;

    /// <summary>
    /// 接受发布人奖励
    /// </summary>
    public const int INVITATION_STATUS_FINISH = 2;
    #endregion
    /// <summary>
    /// 客户端版本
    /// </summary>
    public const string CLIENT_BUILD_VERSION = "1.0.0";
}

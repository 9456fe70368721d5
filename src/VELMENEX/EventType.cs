/*
 * Declares SDK event kinds, the Place values, and a DevKit copy of the event list with Chinese
 * member names.
 */
namespace VELMENEX {
    public enum EventType {
        Click,
        Close,
        Expose,
        NoAds,
        Reward,
        NoReward,
        Success,
        Failure,
        Error,
        Cancel,
        Complete,
        Statistic
    }
}
namespace VELMENEX.ADS {
    public enum Place {
        LEFT = 3,
        RIGHT = 5,
        CENTER = 17,
        TOP = 48,
        BOTTOM = 80
    }
}
namespace VELMENEX.DevKit {
    /// <summary>
    /// It has the same count and order as VELMENEX.EventType, so equal ordinals pair up.
    /// </summary>
    public enum EventType
    {
        点击,
        关闭,
        曝光,
        没有广告,
        发放奖励,
        不发奖励,
        成功,
        失败,
        错误,
        取消,
        结束,
        统计
    }
}

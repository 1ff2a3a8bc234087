/*
* 渠道数据通过BUILD自动填入
*/
public static class SDKData
{
    /// <summary>
    /// ChannelId, UMENG_APPKEY, TalkingDataKey and SharePath match ChannelBaseDataType member
    /// names.
    /// </summary>
    public const string ChannelId = "qihoo";
    public const string UMENG_APPKEY = "YOUR_UMENG_APPKEY";
    public const string TalkingDataKey = "YOUR_TALKINGDATA_KEY";
    /// <summary>
    /// TjAppKey and ReyunKey have no ChannelBaseDataType counterpart.
    /// </summary>
    public const string TjAppKey = "YOUR_TJ_APP_KEY";
    public const string ReyunKey = "YOUR_REYUN_KEY";
    public const string SharePath = "";
}

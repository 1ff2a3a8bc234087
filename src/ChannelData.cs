/**
*   请在各渠道打包插件Channel_XXX的Editor模式下设置数据
*/
public enum ChannelBaseInfoType
{
	/// <summary>
	/// Declaration order fixes each member's integer value, so inserting or reordering entries
	/// shifts any stored or serialized index.
	/// </summary>
	ChannelId,//渠道ID
	ChannelCN,//渠道中文名
	Platform,//平台IOS ANDROID，无效设置 
	ProductName,//产品名
	BundleId,//包名
	BundleVersion,//bundleversion版本号
	ShortBundleVersion,//显示版本
	BundleVersionCode,//android专属,Android版本更新依据
	Icon,//图标
	Splash,//启动页
	DefineSymbol,
	AndroidLib,//androidlib中需要修改的插件
	MetaDataX//manifest手动生成meta-data,$分割

};

/// <summary>
/// These keys are looked up by enum position; append new services at the end to keep existing
/// values stable.
/// </summary>
public enum ChannelBaseDataType{
	UMENG_APPKEY,//友盟
	TalkingDataKey,
	ChannelId,//渠道ID
	ApplovinKey,//applovin
	VungleKey,
	WeixinKey,//微信
	WeixinSecret,
	QqKey,//QQ
	QqSecret,
	SinaKey,//新浪微博
	SinaSecret,
	SharePath,
};

public enum ChannelIOSDataType{
	AppStoreId,
};

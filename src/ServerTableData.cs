/*
 * Gender defaults to UNKNOW at zero; Platform lists five social targets.
 */
using System.Security.Cryptography;
using UnityEngine;

public enum Gender
{
	UNKNOW,
	MALE,
	FEMALE,
};

public enum Platform
{
	SINA,
	WEIXIN,
	WEIXIN_CIRCLE,
	QQ,
	QZONE
};

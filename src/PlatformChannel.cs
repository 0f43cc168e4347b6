/*
 * Seven values numbered 0 to 6 in declaration order; the first member is the default.
 */
using UnityEngine;

public enum PlatformChannel
{
	Tencent,
	AnySDK,
	MobilePay,
	PC,
	AndGame,
	UC,
	Tencent_alipay
}

/*
 * Eight values numbered 0 to 7 in declaration order; the first member is the default.
 */
using UnityEngine;

public enum PayType
{
	MiLi,
	LoveGame,
	AndGame,
	ZYF,
	YuanLang,
	WoShop,
	MiGu,
	MoveMeiMei
}

/*
 * Serializable weather preset: light and background colors stored as separate RGBA float fields,
 * light intensity, and the weather's name.
 */
using System;
using UnityEngine;

[Serializable]
public class WeatherData {
	// リソースパス
	public const string PATH_RESOURCE = "Editor/WeatherData";
	// ライトの色
	public float mLightColorR;
	public float mLightColorG;
	public float mLightColorB;
	public float mLightColorA;
	// 背景の色
	public float mBackGroundColorR;
	public float mBackGroundColorG;
	public float mBackGroundColorB;
	public float mBackGroundColorA;
	// ライトの強さ
	public float mLightIntensity;
	// 天気
	public string mName;
}

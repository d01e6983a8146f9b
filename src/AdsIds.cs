/*
 * Gathers text identifiers in one class with no instance state: fixed identifiers are compile-time
 * constants, while ad and analytics keys are static fields that can be reassigned at runtime.
 */
using UnityEngine;

public class AdsIds {


    public const string developer = "obdeLin+Games";

    public const string game1 = "com.racing.car.driving.city.obdelin";
    public const string game2 = "com.racing.car.city.traffic.obdelin";
    public const string game3 = "com.racing.car.driving.city.obdelin";
    public const string game4 = "com.traffic.moto.d.mar.obdelin";
    public const string game5 = "com.racing.moto.mar.obdelin";
    #region id

    /// <summary>
    /// Unlike the constants above, these are plain static fields, so a value assigned at runtime is
    /// seen by every later reader.
    /// </summary>
    public static string admobBannerId = "YOUR_ADMOB_BANNER_ID";
    public static string admobFullId = "YOUR_ADMOB_INTERSTITIAL_ID";
    public static string admobRewardId = "YOUR_ADMOB_REWARDED_ID";
    public static string unityId = "YOUR_UNITY_ADS_GAME_ID";
    public static string googleAnalysisId = "YOUR_GOOGLE_ANALYTICS_ID";
    public static string chartboostAppId = "YOUR_CHARTBOOST_APP_ID";
    public static string chartboostAppSign = "YOUR_CHARTBOOST_APP_SIGNATURE";
    #endregion
}

/*
 * Keeps the round's score and kills in static fields until Reset. AddKill counts a kill and adds
 * 100 points, while AddRangeKill adds only 50 points. ReflectGameData and AddCoinFromScore hand
 * the result to GameData.
 */
using UnityEngine;

/// <summary>
/// Score and kills of the round being played.
/// </summary>
public class ScoreManager {

	public const int SCORE_KILL = 100;
	public const int SCORE_RANGE_KILL = 50;

	private static int mScore = 0;
	private static int mKill = 0;

	public static void Reset() {
		mScore = 0;
		mKill = 0;
	}

	public static void AddKill() {
		mKill ++;
		AddScore( SCORE_KILL );
	}

	public static void AddRangeKill() {
		AddScore( SCORE_RANGE_KILL );
	}

	private static void AddScore( int score ) {
		// The score is scaled, truncated and capped. Rate 1.5 makes a kill worth 150, and rate
		// 1.25 makes a range kill 62.5, kept as 62.
		mScore = Mathf.Min( mScore + (int)( score * GameParam.GetScoreRate() ), GameParam.MAX_SCORE );
	}

	public static int GetScore() {
		return mScore;
	}

	public static int GetKill() {
		return mKill;
	}

	public static void AddCoinFromScore() {
		GameData.AddCoin( mScore );
	}

	/// <summary>Totals, then the best of the mode played, then saves.</summary>
	public static void ReflectGameData() {
		GameData.AddScoreTotal( mScore );
		GameData.AddKillCountTotal( mKill );
		if( GameParam.IsSurvivalMode() ) {
			GameData.UpdateScoreBestSurvival( mScore );
			GameData.UpdateKillCountBestSurvival( mKill );
		} else {
			GameData.UpdateScoreBestGame( mScore );
			GameData.UpdateKillCountBestGame( mKill );
		}
		GameData.Save();
	}
}

/*
 * Handles leaderboard and achievement reporting through Unity's Social API. Each request method
 * stores its arguments in fields, sets showType and starts authentication. SignInCallback then
 * uses showType to choose score submission or achievement reporting, and both paths finish by
 * opening the platform's UI. The paths share state only through these fields, so a request must
 * set them before SignIn is called.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class SocialAndroid : MonoBehaviour {

	/// <summary>
	/// Assigned in Start, so it stays null until this component's Start has run.
	/// </summary>
	public static SocialAndroid socialAndroid;
	public int tmpscore, tmptype, cjmaxLevel, showType;

	// Use this for initialization
	void Start () {
		socialAndroid = this;
		SetPlayGame ();
	}

	// Update is called once per frame
	void Update () {

	}

	public void SetPlayGame()
	{
	}

	public void SignInCallback(bool success)
	{
		// If authentication fails, nothing is submitted and no UI opens.
		if (success == true) {

			if (showType == 0) {
				submitScorex ();

			} else {
				SubmitAchievementE ();
			}
		} 
	}

	public void SignIn()
	{
		Social.localUser.Authenticate(SignInCallback);
	}

	//提交得分
	public void DoPostScore(int score, string gpgid)
	{
		Social.ReportScore(score, gpgid, (success) => {
			DoLeaderboardUI();
		});
	}

	//显示榜单
	public void DoLeaderboardUI()
	{
		Social.ShowLeaderboardUI();
	}

	/*提交成就，进度当前值
		gpdid 成就id
		score 当前值
	 */
	public void DoAchievementUnlock(string gpdid, float score)
	{
		Social.ReportProgress(gpdid, score, (success) => {
		});
	}

	public void DoAchievementUI()
	{
		Social.ShowAchievementsUI();
	}

	public void ShowLeaderboardsRequested(int maxlevel, int type)
	{
		tmpscore = maxlevel;
		tmptype = type;
		showType = 0;
		SignIn();
	}

	void submitScorex()
	{
		// Only type 1 has a leaderboard; any other tmptype posts nothing and opens no leaderboard
		// UI.
		switch (tmptype) {
		case 1:
			{
				DoPostScore(tmpscore, "YOUR_LEADERBOARD_ID_HIGHEST_SCORE");
				break;
			}
		}
	}

	public void ShowAchievementsRequested(int maxLevel){
		cjmaxLevel = maxLevel;
		showType = 1;
		SignIn();
	}

	public void SubmitAchievementE()
	{

		// The thresholds are strict and add up: cjmaxLevel 21 reports the first three achievements
		// at 100, while 20 reports only two.
		if (cjmaxLevel > 5) {
			DoAchievementUnlock ("YOUR_ACHIEVEMENT_ID_LEVEL_1", 100);
		}
		if (cjmaxLevel > 10) {
			DoAchievementUnlock ("YOUR_ACHIEVEMENT_ID_LEVEL_2", 100);
		}
		if (cjmaxLevel > 20) {
			DoAchievementUnlock ("YOUR_ACHIEVEMENT_ID_LEVEL_3", 100);
		}
		if (cjmaxLevel > 30) {
			DoAchievementUnlock ("YOUR_ACHIEVEMENT_ID_LEVEL_4", 100);
		}
		if (cjmaxLevel > 50) {
			DoAchievementUnlock ("YOUR_ACHIEVEMENT_ID_LEVEL_5", 100);
		}
		DoAchievementUI ();
	}
}

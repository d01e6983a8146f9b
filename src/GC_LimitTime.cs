/*
 * Scores a timed race by the seconds left under the map's limit at the finish.
 */
using UnityEngine;

public class GC_LimitTime : GameControll {
	private float passTime;

	public GC_LimitTime() {
		passTime = MapManager.Instance.currentMap.PassTime;
		PanelBase<GameInfoView>.Instance.ShowLimitTime(passTime);
	}

	protected override void CalculateStar(int rank) {
		float time = 0;
		time = minute * 60 + second + millisecond;
		// Example: with a limit of 90, a finish at 72.5 s leaves 17.5, giving two stars. Going
		// over time leaves star at 0.
		float lastTime = passTime - time;
		if (lastTime >= 20) {
			star = 3;
			MapManager.Instance.currentMap.StarNum = 3;
		}
		else if (lastTime >= 10)
		{
			star = 2;
			MapManager.Instance.currentMap.StarNum = 2;
		}
		else if (lastTime >= 0)
		{
			star = 1;
            MapManager.Instance.currentMap.StarNum = 1;
		}
        StarChange();
	}
}

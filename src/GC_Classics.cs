/*
 * Stars for a Classics race: places 1, 2 and 3 earn 3, 2 and 1 stars.
 */
using UnityEngine;

public class GC_Classics : GameControll
{
	public GC_Classics()
	{
	}

	protected override void CalculateStar(int rank)
	{
		// Any other rank leaves star and StarNum unchanged, though StarChange still runs.
		switch (rank) {
			case 1:
				star = 3;
				MapManager.Instance.currentMap.StarNum = 3;
				break;
			case 2:
				star = 2;
				MapManager.Instance.currentMap.StarNum = 2;
				break;
			case 3:
				star = 1;
				MapManager.Instance.currentMap.StarNum = 1;
				break;
		}
		StarChange();
	}
}

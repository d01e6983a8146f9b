/*
 * Star tables by finishing place: first gives three stars and second gives none. Any other place
 * leaves star unchanged before StarChange runs.
 */
using UnityEngine;

public class GC_OneVsOne:GameControll
{
	public GC_OneVsOne()
	{
		
	}
	protected override void CalculateStar(int rank)
	{
		switch(playerAICarControll.rank){
			case 1:
				star = 3;
				MapManager.Instance.currentMap.StarNum = 3;
				break;
			case 2:
				star = 0;
				MapManager.Instance.currentMap.StarNum = 0;
				break;
		}
        StarChange();
	}
}

/// <summary>
/// Uses the same table as the one-on-one mode, keyed on the rank passed in.
/// </summary>
public class GC_TestDrive:GameControll
{
    public GC_TestDrive()
    {
 
    }
    protected override void CalculateStar(int rank)
    {
        switch (rank)
        {
            case 1:
                star = 3;
                MapManager.Instance.currentMap.StarNum = 3;
                break;
            case 2:
                star = 0;
                MapManager.Instance.currentMap.StarNum = 0;
                break;
        }
        StarChange();
    }
}

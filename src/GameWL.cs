using UnityEngine;

/// <summary>
/// One cross-promotion entry: the promoted package, its picture and when it shows.
/// </summary>
public class GameWL
{
	public string package;
	public int adtype;
	public bool bMenuShow;
	public bool bExitShow;
	public bool bPlayShow;
	public bool bStoreShow;
	public Texture2D texture;
	public float showinterval;
	public int showcount;
	public int hasShowCount;
	public string filename;
}

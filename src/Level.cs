using UnityEngine;

/// <summary>
/// Holds per-track references set in the inspector. It has no logic.
/// </summary>
public class Level : MonoBehaviour {
	public bool isForward = true;	//是否为顺序检查点
	public int lapOutStart;//离开起点的圈
	public int startRank;	//检查点开始的位置 为以后判断玩家是由落后赶上来了还是领先了
	public int endRank;	//检查点结束的位置
	public int currentRankWayPoint;//小车走了几个检测点了
	public Transform[] aiSpawnPoint;	//ai出生点
	public Transform playerSpawnPoint;	//玩家出生点
	public GameObject fireStartPos;//小车落后开始冒火
	public GameObject fireEndPos;//小车落后结束冒火
	public Transform pos0start;//小车落后开始特效
	public Transform pos0end;//小车落后结束特效
	public Transform pos1start;//反向开始
	public Transform pos1end;//反向
	public Transform pos2start;//未尾冒火
	public Transform pos2end;//未尾冒火
	public Transform camera;//相机视口
	public GameObject[] fonts;//UI预设体
}

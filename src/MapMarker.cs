/*
 * Shows its GameObject on the MiniMap. Start builds a square Image under the MiniMap, red for an
 * object tagged Player, and adds itself to MiniMap.markers so MiniMap can move it every physics
 * step. OnDestroy removes both. Nothing happens when no MiniMap exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapMarker : MonoBehaviour {
	[HideInInspector]
	public Image markerImage;
	float markerSize=10f;
	// Use this for initialization
	void Start () {
		if(MiniMap.Instance!=null){

			GameObject go=new GameObject("Marker");
			
			go.AddComponent<Image>();
			//设置图标的父物体为，挂载MiniMap脚本的物体
			go.transform.SetParent(MiniMap.Instance.transform);
			
			markerImage=go.GetComponent<Image>();
			markerImage.sprite=Resources.Load<Sprite>("arrow");
			//设置图标位置、大小、颜色
			markerImage.rectTransform.localPosition=Vector3.zero;
			
			markerImage.rectTransform.localScale=Vector3.one;
			
			markerImage.rectTransform.sizeDelta=new Vector2(markerSize,markerSize);
			if(this.gameObject.tag=="Player")
				markerImage.color=Color.red;
			//加入MiniMap
			MiniMap.Instance.markers.Add(this);
		}
	}
	private void OnDestroy() {
		if (MiniMap.Instance!=null) {
			Destroy(markerImage.gameObject);
			MiniMap.Instance.markers.Remove(this);
		}
	}
}

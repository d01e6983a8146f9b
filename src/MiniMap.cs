/*
 * Projects every registered MapMarker onto a minimap image. Awake sets the static Instance and the
 * empty list that MapMarker.Start uses, and Start picks the sprite and scale factor f by scene.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MiniMap : MonoBehaviour {
	public static MiniMap Instance;
	public Transform Centre;
	public Sprite[] maps;
	//与buffer的大小有关
	public float[] fs;
	public Image map;
	public int mapIndex;
	//距离系数
	[Range(0.01f,0.3f)]
	public float f;
	//所有图标
	[HideInInspector]
	public List<MapMarker> markers;
	
	private void Awake() {
		Instance=this;
		markers=new List<MapMarker>();
	}
	// Use this for initialization
	void Start () {
		var scene = SceneManager.GetActiveScene ();
		if (scene.name == "Guide") {
			GetComponent<Image> ().sprite = maps [mapIndex];
		} else {
			// Scenes other than "Guide" must be named by an integer index into maps and fs, e.g.
			// scene "2" uses maps[2] and fs[2]; other names make int.Parse throw.
			mapIndex = int.Parse (SceneManager.GetActiveScene ().name);
			GetComponent<Image> ().sprite = maps [mapIndex];
			f = fs [mapIndex];
		}
	}
	
	void FixedUpdate () {
		//刷新所有图标
		for (int i = 0; i < markers.Count; i++) {
			UpdateMarker (markers[i]);
		}
	}
	
	private void UpdateMarker(MapMarker mar){
		Vector3 pos = Vector3.zero;
		Vector3 markerPos = mar.transform.position;
		// World x and z offsets from Centre, scaled by f, become the icon's UI x and y, e.g. f 0.1
		// and a 50-unit offset give 5.
		pos.x = (markerPos.x - Centre.position.x) * f;
		pos.y = (mar.transform.position.z-Centre.position.z) * f;
		//设置图标的位置
		mar.markerImage.rectTransform.localPosition = pos;
		//设置图标的角度
		pos.z = 360 - mar.transform.localEulerAngles.y;
		pos.x = 0;
		pos.y = 0;
		mar.markerImage.rectTransform.localEulerAngles = pos;
	}
}

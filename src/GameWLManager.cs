/*
 * Keeps a list of GameWL entries keyed by package and loads each entry's image file into a texture
 * scaled by the RALMEVELAds scale factors; an entry whose load or scale throws keeps a null
 * texture.
 */
using System;
using System.Collections;
using UnityEngine;

public class GameWLManager {
	public int id = -1;
	public ArrayList gameWLS = new ArrayList();
	public Vector2 menuShowPos = new Vector2(25, 25);
	public Vector2 storeShowPos = new Vector2(0, 410f);
	public Vector2 playShowPos = new Vector2(0, 410f);
	public Vector2 exitShowPos = new Vector2(0, 410f);

	public void addGameWL(GameWL gamewl) {
		for (int i = 0; i < gameWLS.Count; i++) {
			GameWL item = (GameWL) gameWLS[i];
			// An earlier entry with the same package is removed, so the new one replaces it at the
			// end of the list.
			if (item.package.Equals(gamewl.package)) {
				gameWLS.RemoveAt(i);
			}
		}
		gameWLS.Add(gamewl);
	}

	public void loadTextures() {
		Debug.Log("+++ loadTextures");
		FileManager file = new FileManager();
		for (int i = 0; i < gameWLS.Count; i++) {
			GameWL item = (GameWL) gameWLS[i];
			item.texture = new Texture2D(1, 1);
			try {
				item.texture.LoadImage(file.ReadFile(file.PathForFile(item.filename)));
				TextureScale.Bilinear(item.texture, (int) (item.texture.width * RALMEVELAds.xScale),(int) (item.texture.height * RALMEVELAds.yScale));
			} catch (Exception e) {
				item.texture = null;
				Debug.Log(e.ToString());
			}
		}
	}
}

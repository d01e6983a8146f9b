// Stand-in for the TextureScale resize utility: a stand-in texture has only a size, so Bilinear just resizes it.
using UnityEngine;

public class TextureScale
{
	public static void Bilinear(Texture2D tex, int newWidth, int newHeight)
	{
		tex.Resize(newWidth, newHeight);
		tex.Apply();
	}
}

using System.IO;
using UnityEngine;

/// <summary>
/// Files of the cross-promotion pictures, kept under the app's data folder.
/// </summary>
public class FileManager
{
	public string PathForFile(string filename)
	{
		return Path.Combine(Application.persistentDataPath, filename);
	}

	public byte[] ReadFile(string path)
	{
		return File.ReadAllBytes(path);
	}
}

/*
 * Each construction replaces Instance; UnLoadAll frees assets Unity finds unused.
 */
using UnityEngine;

public class ResManager
{
    public static ResManager Instance;

    public ResManager()
    {
        Instance = this;
    }

    public void UnLoadAll()
    {
        Resources.UnloadUnusedAssets();
    }
}

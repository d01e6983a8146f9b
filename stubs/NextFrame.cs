// Part of the SDK stand-ins (Adunion4Unity, Chartboost): an SDK's own object, kept across scene loads,
// that answers on the frame after a call, as the phone's SDKs call back into Unity.
using System;
using System.Collections.Generic;
using UnityEngine;

public class NextFrame : MonoBehaviour
{
    List<KeyValuePair<int, Action>> pending = new List<KeyValuePair<int, Action>>();

    /// <summary>The SDK's object, made on first use.</summary>
    public static GameObject Root(string sdk)
    {
        GameObject root = GameObject.Find(sdk);
        if (root == null)
        {
            root = new GameObject(sdk);
            UnityEngine.Object.DontDestroyOnLoad(root);
            root.AddComponent<NextFrame>();
        }
        return root;
    }

    public static void Run(string sdk, Action action)
    {
        Root(sdk).GetComponent<NextFrame>().pending.Add(new KeyValuePair<int, Action>(Time.frameCount, action));
    }

    void Update()
    {
        List<KeyValuePair<int, Action>> due = pending.FindAll(p => p.Key < Time.frameCount);
        pending.RemoveAll(p => p.Key < Time.frameCount);
        foreach (KeyValuePair<int, Action> p in due) p.Value();
    }
}

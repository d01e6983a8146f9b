// Stand-in for the Adunion4Unity phone ad-and-pay SDK: only the members this game calls; videos "play" at once, no payment goes through unless test code sets Paid, and no real ad or dialog is shown.
using System;
using UnityEngine;
using UnityEngine.UI;

public class Adunion4Unity
{
	static Adunion4Unity instance;

	public static Adunion4Unity Instance
	{
		get { if (instance == null) instance = new Adunion4Unity(); return instance; }
	}

	/// <summary>
	/// Whether payments go through. False by default, so every payment answers unpaid; only test
	/// code sets it true.
	/// </summary>
	public bool Paid;

	/// <summary>
	/// Name of the GameObject and of its method that receive a paid product id as a Unity message,
	/// like a plug-in's settings. Null by default: nothing is delivered.
	/// </summary>
	public string messageReceiver;
	public string purchaseMethod;

	bool removeAdsBought;
	GameObject videoIcon;
	bool iconShown;
	bool iconTapped;

	/// <summary>
	/// True once a "removeads" purchase was delivered while Paid.
	/// </summary>
	public static bool RemoveAd()
	{
		return instance != null && instance.removeAdsBought;
	}

	public void ShowVideoAd(string placeId)
	{
		Debug.Log("[video " + placeId + "] played");
		Later(AdVedioCallBack.Instance.RunCallback);
	}

	public void Pay(string productId)
	{
		string result = Charge(productId);
		Later(() => AdPayCallback.Instance.RunCallback(result));
	}

	public void BuyGift() { Charge("gift1"); }

	public void PayCallback_3(string payStr) { Debug.Log("[pay result] " + payStr); }

	public void ShowVideoRewardDlg(int num, bool isNos) { Debug.Log("[reward] " + num + (isNos ? " nos" : " coins")); }

	/// <summary>
	/// Shows a tappable icon, a GameObject with a Button named iconName under the SDK's root.
	/// The position and size only matter on a real screen.
	/// </summary>
	public void ShowVideoIcon(string iconName, string placeId, int x, int y, int w, int h, bool b)
	{
		if (videoIcon == null)
		{
			videoIcon = new GameObject(iconName);
			videoIcon.transform.SetParent(Root().transform);
			videoIcon.AddComponent<Button>().onClick.AddListener(OnIconTap);
		}
		videoIcon.name = iconName;
		videoIcon.SetActive(true);
		iconShown = true;
		Debug.Log("[video icon " + iconName + "] shown for video " + placeId);
	}

	public void HiddenVideoIcon()
	{
		if (videoIcon != null) videoIcon.SetActive(false);
		iconShown = false;
		iconTapped = false;
	}

	/// <summary>
	/// True once for each tap on the icon while it is shown.
	/// </summary>
	public bool CheckInVideoIconArea()
	{
		bool tapped = iconShown && iconTapped;
		iconTapped = false;
		return tapped;
	}

	public void ShowSignIcon() { Debug.Log("[sign icon] shown"); }

	public void CloseBanner() { Debug.Log("[banner] closed"); }

	public void SetPause() { Debug.Log("[pause] the SDK may show its pause ad"); }

	/// <summary>
	/// The SDK's exit dialog answers "exit".
	/// </summary>
	public void ExitGame()
	{
		Debug.Log("[exit] exit");
		Application.Quit();
	}

	public void PrintChild(Transform t)
	{
		string names = "";
		for (int i = 0; i < t.childCount; i++)
		{
			names += (i == 0 ? "" : ", ") + t.GetChild(i).name;
		}
		Debug.Log("[children of " + t.name + "] " + names);
	}

	void OnIconTap()
	{
		if (iconShown) iconTapped = true;
	}

	/// <summary>
	/// Answers a payment: the product id when paid (after delivering it), an empty string when not.
	/// </summary>
	string Charge(string productId)
	{
		if (!Paid)
		{
			Debug.Log("[pay " + productId + "] not paid");
			return "";
		}
		Debug.Log("[pay " + productId + "] paid");
		if (productId == "removeads") removeAdsBought = true;
		if (messageReceiver != null && purchaseMethod != null)
		{
			GameObject receiver = GameObject.Find(messageReceiver);
			if (receiver != null) receiver.SendMessage(purchaseMethod, productId);
		}
		return productId;
	}

	GameObject Root()
	{
		return NextFrame.Root("Adunion4Unity");
	}

	void Later(Action action)
	{
		NextFrame.Run("Adunion4Unity", action);
	}
}

public class AdVedioCallBack
{
	static AdVedioCallBack instance;

	public static AdVedioCallBack Instance
	{
		get { if (instance == null) instance = new AdVedioCallBack(); return instance; }
	}

	public static int videoType;
	public static int callbackType;
	public static bool signFlag;

	Action callback;

	/// <summary>
	/// The reward callback for the last video shown.
	/// </summary>
	public void SetCallback(Action callback) { this.callback = callback; }

	/// <summary>
	/// The SDK schedules its own ad for this place; the stand-in shows nothing.
	/// </summary>
	public void DoDelay(string placeId) { Debug.Log("[ad " + placeId + "] scheduled: nothing shown"); }

	internal void RunCallback()
	{
		Action c = callback;
		callback = null;
		if (c != null) c();
	}
}

public class AdPayCallback
{
	static AdPayCallback instance;

	public static AdPayCallback Instance
	{
		get { if (instance == null) instance = new AdPayCallback(); return instance; }
	}

	Action<string> callback;

	public void SetCallback(Action<string> callback) { this.callback = callback; }

	internal void RunCallback(string result)
	{
		Action<string> c = callback;
		callback = null;
		if (c != null) c(result);
	}
}

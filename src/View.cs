/*
 * Shared UI declarations. VoidDelegate and the Register delegates give handler shapes for buttons
 * that take nothing, a number, one or two bools, a button, a name or a GameObject. ViewEvent names
 * menu and in-game UI actions, and BackPanel lists panel kinds. The View class itself has no
 * members.
 */
using UnityEngine;
using UnityEngine.UI;


public delegate void VoidDelegate(GameObject go);

public enum ViewEvent
{
    Sign,
    MoreGame ,
    Back ,
    Next ,
    LoadScene ,
    Exit ,
    Rate ,
    Share ,
    Rank ,
    Achievement ,
    Set ,
    FreeCoins ,
    FreeTickets ,
    OpenShop ,
    Shop ,
    Game1 ,
    Game2 ,
    Game3 ,
    ShowSign ,
    PreCar ,
    NextCar ,
    BuyCar ,
    ShowColor ,
    ChangeColor ,
    ColorRest ,
    ApplyColor ,
    Upgrade ,
    Bonus ,
    Sound ,
    Blur ,
    CameraChange ,
    ControlChange ,
    MusicVolueChange ,
    SoundVolueChange ,
    GroyChange ,//重力更改
    Locked ,
    SelectedLevel ,
    SelectedMap ,
    Resume ,//设置面板恢复按钮
    Restart ,//设置面板中重驾按钮
    Menu ,//设置面板中菜单按钮
    Left ,//设置面板中左转按钮
    Right ,//设置面板中右转按钮
    Brake ,//设置面板中转按钮
    Pause ,//游戏中设置按钮
    Full ,
}



public class View
{
}





public delegate void RegisterNull();
public delegate void RegisterNum(int num);
public delegate void RegisterBool(bool b);
public delegate void RegisterTwoBool(bool b,bool b2);
public delegate void RegisterButton(Button btn);
public delegate void RegisterName(string btnName);
public delegate void RegisterGameObj(GameObject go);

/// <summary>
/// Names the reward a free-ad request is for; ShopView sets Coins or Nos before it requests the ad.
/// </summary>
public enum AdGetType 
{
	Coins,
	Nos,
	NosAndLoad
}
public enum BackPanel
{
    Normal,
    Cars,
    NextCar,
    CarUP,
    Gift,
}

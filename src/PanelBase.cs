/*
 * Base for UI panels that shows or hides a target object and wires buttons to callbacks. Awake
 * publishes the component of type T as the static Instance, so other scripts reach a panel through
 * PanelBase<T>.Instance.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>面板基类
/// 作用:显示与隐藏面板
/// </summary>
/// <typeparam name="T">t类型</typeparam>
public class PanelBase<T> : MonoBehaviour
{
    public GameObject UIGameObject;

    /// <summary>
    /// Static per closed generic type, so each T has its own slot; if several objects carry the
    /// same panel, the last one to wake wins.
    /// </summary>
    public static T Instance;
    public virtual void Awake()
    {
        Instance = this.GetComponent<T>();
    }
    /// <summary>
    /// Toggles UIGameObject, not the object this component sits on.
    /// </summary>
    public virtual void Show()
    {
        UIGameObject.SetActive(true);
    }

    public virtual void Hide()
    {
        UIGameObject.SetActive(false);
    }

    public void RegisterBtn(Button btn,RegisterGameObj register,GameObject go)
    {
        // The delegate keeps the go passed at registration, so reassigning the caller's variable
        // later does not change what a click sends.
        btn.onClick.AddListener(delegate () {
            register(go);
        });
    }
    public void RegisterBtn(Button btn, RegisterNull register)
    {
        btn.onClick.AddListener(delegate ()
        {
            register();
        });
    }
    public void RegisterBtn(Button btn, RegisterName register)
    {
        btn.onClick.AddListener(delegate ()
        {
            register(btn.name);
        });
    }
    public void RegisterBtn(Button btn, RegisterNum register,int num)
    {
        btn.onClick.AddListener(delegate ()
        {
            register(num);
        });
    }

    public void RegisterBtn(Button btn, RegisterBool register, bool b)
    {
        btn.onClick.AddListener(delegate ()
        {
            register(b);
        });
    }
    public void RegisterBtn(Button btn, RegisterButton register)
    {
        btn.onClick.AddListener(delegate ()
        {
            register(btn);
        });
    }

    public void RegisterBtn(Button btn, RegisterTwoBool reg, bool b1, bool b2)
    {
        btn.onClick.AddListener(delegate ()
        {
            reg(b1,b2);
        });
    }
}

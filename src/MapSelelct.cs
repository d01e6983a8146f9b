/*
 * Fills one map-selection tile with a picture, names, and either a lock with the required star
 * count or the earned stars, and reports its id and index through Click when pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class MapSelelct :MonoBehaviour
{
    public Action<int,int> Click;

    private int id, index;

    public Image mapSprite;

    public Image[] stars;

    public Text mapName;
    public Text modeName;

    public Text txtNeedStar;

    public Image Locked;

    public GameObject UnLocked;
    public void Init(int id, int index, string name, Sprite map,string modename,int starNum,int needStars,bool locked)
    {
        this.index = index;
        this.mapSprite.sprite = map;
        this.id = id;
        modeName.text = modename;
        mapName.text = name;
        // Locked tiles disable their Button so it cannot trigger OnBtnClick. Unlocked tiles whiten
        // the first starNum stars, which must not exceed stars.Length.
        if (locked)
        {
            UnLocked.SetActive(true);
            base.gameObject.GetComponent<Button>().enabled = false;
            txtNeedStar.transform.parent.gameObject.SetActive(true);
            txtNeedStar.text = needStars.ToString();
        }
        else
        {
            Locked.gameObject.SetActive(false);
            for (int i = 0; i < starNum; i++)
            {
                stars[i].color = Color.white;
            }
        }
    }

    public void OnBtnClick()
    {
        // Nothing happens if no handler was assigned.
        if (Click != null)
        {
            Click(this.id, this.index);
        }
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Marks the car-class text of the map view in red while the current car is locked.
/// </summary>
public class ColorAni : MonoBehaviour
{
    public void StartShow(bool locked)
    {
        GetComponent<Text>().color = locked ? Color.red : Color.white;
    }
}

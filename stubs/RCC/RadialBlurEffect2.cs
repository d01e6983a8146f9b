// Stand-in for a radial blur image effect on the race camera: it only has to be switched on and off.
using UnityEngine;

public class RadialBlurEffect2 : MonoBehaviour
{
    public float strength = 0.5f;
}

/*
 * Empty component with no members, carrying no data or behavior.
 */
using UnityEngine;

public class SelectedUIGameObject : MonoBehaviour
{
}

// Stand-in for NGUI's UIWidgetContainer: the base of grids and progress bars.
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour
{
}

// Stand-in for NGUI's UIRoot: keeps the height the UI is laid out for; no scaling.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;
}

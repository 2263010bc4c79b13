// Stand-in for Ultimate Mobile's example status bar: keeps its text.
using UnityEngine;

public class UM_ExampleStatusBar : MonoBehaviour
{
    public static string text { get; set; }
}

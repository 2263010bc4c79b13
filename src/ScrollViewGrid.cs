using UnityEngine;

/// <summary>
/// Grid inside a scroll view: holds the item template that the owner instantiates under it,
/// and lays out its active items through the UIGrid on its object.
/// </summary>
[RequireComponent(typeof(UIGrid))]
public class ScrollViewGrid : RHMonoBehaviour
{
    public GameObject scrollViewItem = null;

    public void reposition()
    {
        GetComponent<UIGrid>().Reposition();
    }
}

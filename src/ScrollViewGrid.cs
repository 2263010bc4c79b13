using UnityEngine;

/// <summary>
/// Grid inside a scroll view: holds the item template that items are made from under it, and
/// lays out its active items through the UIGrid on its object.
/// </summary>
[RequireComponent(typeof(UIGrid))]
public class ScrollViewGrid : RHMonoBehaviour
{
    public GameObject scrollViewItem = null;

    /// <summary>
    /// Makes an item from the template under the grid; null without a template.
    /// </summary>
    public T CreateItem<T>() where T : Component
    {
        if (scrollViewItem)
        {
            T item = Instantiate(scrollViewItem).GetComponent<T>();
            if (item)
            {
                item.transform.parent = cacheTransform;
                item.transform.localScale = Vector3.one;
                return item;
            }
        }
        return null;
    }

    public void reposition()
    {
        GetComponent<UIGrid>().Reposition();
    }
}

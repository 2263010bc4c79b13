using UnityEngine;

/// <summary>
/// List view: Init builds one row from the row template for each of OnGetItemCount under
/// itself, has each filled by OnUpdateItem(index, row) and lays them out with its UIGrid.
/// </summary>
[RequireComponent(typeof(UIGrid))]
public class CUIListView : MonoBehaviour
{
    public GameObject m_rowItem = null;

    public System.Action<int, GameObject> OnUpdateItem = null;
    public System.Func<int> OnGetItemCount = null;

    public void Init()
    {
        int count = OnGetItemCount();
        for (int i = 0; i < count; i++)
        {
            GameObject go = Object.Instantiate(m_rowItem);
            go.transform.parent = transform;
            go.transform.localScale = Vector3.one;
            go.SetActive(true);

            if (OnUpdateItem != null)
            {
                OnUpdateItem(i, go);
            }
        }

        GetComponent<UIGrid>().Reposition();
    }
}

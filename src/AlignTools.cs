/*
 * Lays out a list of UI elements in a row, a column or both, with a fixed gap between neighbours,
 * from each element's measured size. AlignItem reports a width and height from the component its
 * Type selects, floored by FixedSize and multiplied by local scale. AlignTools collects the active
 * items and waits for the end of the frame. It then writes each item's local x and/or y so that
 * neighbours sit edge to edge plus the gap, starting from the left, the right or the centre at 0.
 * A layout runs on every enable and whenever a SetAllign overload is called while the object is
 * active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AlignItem : MonoBehaviour
{
	public enum ItemType
	{
		Sprite,
		Label,
		Collider,
		SpriteTable,
		Texture,
		Fixed,
		SpriteRenderer,
		totalCheckType,
	}

	public AlignTools alignTools;

	/// <summary>
	/// Selects the component that Width and Height read; Collider, Label, Sprite, SpriteTable and
	/// Texture expect that component on the same object, and only Fixed and SpriteRenderer check
	/// that one is present.
	/// </summary>
	public ItemType Type = ItemType.Sprite;
	private Collider m_collider;
	private Transform m_cachedTransform;

	/// <summary>
	/// Cached on first access; if the object has no Collider it stays null and is looked up again
	/// on each access.
	/// </summary>
	public Collider colliderCached
	{ 
		get 
		{ 
			if(m_collider == null)
			{
				m_collider = GetComponent<Collider>();
			}
			return m_collider;
		}
	}

	public Transform cachedTransform
	{
		get
		{
			if (m_cachedTransform == null)
			{
				m_cachedTransform = transform;
			}

			return m_cachedTransform;
		}
		
		set
		{
			m_cachedTransform = value;
		}
	}

	public bool IsActive
	{
		get { return gameObject.activeSelf; }
		set { gameObject.SetActive(value); }
	}

    /// <summary>
    /// Floor on the measured size before scaling, and the whole size for Fixed items; with the
    /// default zero the measured size is used as it is.
    /// </summary>
    public Vector2 FixedSize = Vector2.zero;

	/// <summary>
	/// Measured size, floored by FixedSize.x, times local x scale; SpriteRenderer takes the
	/// texture's pixel width over 100, so a 256-pixel texture at scale 2 gives 5.12, and a missing
	/// sprite or texture gives 0 before the floor.
	/// </summary>
	public float Width
	{
		get
		{
			float width = 0;
			switch(Type)
			{
			case ItemType.Collider:
				width = gameObject.GetComponent<BoxCollider2D>().size.x;
				break;
			case ItemType.Label:
				width = gameObject.GetComponent<UILabel>().printedSize.x;
				break;
			case ItemType.Sprite:
				width = gameObject.GetComponent<UISprite>().width;
				break;
			case ItemType.SpriteTable:
				width = gameObject.GetComponent<SpriteTable>().TotalWidth;
				break;
			case ItemType.Texture:
				width = gameObject.GetComponent<UITexture>().width;
				break;
			case ItemType.Fixed:
				width = FixedSize.x;
				break;
			case ItemType.SpriteRenderer:
				var spRenderer = gameObject.GetComponent<SpriteRenderer>();
				if(spRenderer && spRenderer.sprite && spRenderer.sprite.texture)
				{
					width = spRenderer.sprite.texture.width / 100f;
				}
			break;
			}

			width = Mathf.Max(width, FixedSize.x);
			width *= this.transform.localScale.x;
			return width;
		}
	}

	public float Height
	{
		get
		{
			float height = 0;
			switch(Type)
			{
			case ItemType.Collider:
				height = gameObject.GetComponent<BoxCollider2D>().size.y;
				break;
			case ItemType.Label:
				height = GetComponent<UILabel>().printedSize.y;
				break;
			case ItemType.Sprite:
				height = GetComponent<UISprite>().height;
				break;
			case ItemType.Texture:
				height = gameObject.GetComponent<UITexture>().height;
				break;
			case ItemType.Fixed:
				height = FixedSize.y;
				break;
			case ItemType.SpriteRenderer:
				var spRenderer = gameObject.GetComponent<SpriteRenderer>();
				if(spRenderer && spRenderer.sprite && spRenderer.sprite.texture)
				{
					height = spRenderer.sprite.texture.height / 100f;
				}
				break;
			}

			height = Mathf.Max(height, FixedSize.y);
			height *= this.transform.localScale.y;
			return height;
		}
	}
}

public class AlignTools : MonoBehaviour
{
	public enum Align
	{
		Left,
		Right,
		Center
	}

	public Align defaultAlign = Align.Left;
	public List<AlignItem> AlignItems = new List<AlignItem>();
	public float margin = 30;

	private float m_leftPosition;
	private float m_rightPosition;

	/// <summary>
	/// Each enabled axis is laid out separately over the same items, so enabling both places them
	/// on a diagonal.
	/// </summary>
	public bool alignHorizontal = true;
	public bool alignVerticle = false;

	private bool m_inited = false;

	private float m_interval;

	public void OnEnable()
	{
		SetAllign(defaultAlign, margin);
	}

	public void SetAllign()
	{
		SetAllign(defaultAlign, margin);
	}

	public void SetAllign(Align type)
	{
		SetAllign(type, margin);
	}

	/// <summary>
	/// Shared buffer that is refilled on each run; it is cleared and read only after the
	/// coroutine's single yield, so overlapping runs do not interleave on it.
	/// </summary>
	List<AlignItem> m_activeAlignItems = new List<AlignItem>();
	IEnumerator LateSetAlign(Align type, float interval, bool isUniform = false)
	{
		// Measuring waits for the end of the frame, so items enabled or changed earlier in the
		// frame are included.
		yield return new WaitForEndOfFrame();

		int alignTotalCount = 0;

		float totalWidth = 0;
		float totalHeight = 0;

		m_interval = interval;

        m_activeAlignItems.Clear();
		// Inactive items are skipped and take no space, so hiding one closes its gap on the next
		// layout.
		for (int i = 0; i != AlignItems.Count; ++i)
		{
			if (AlignItems[i].IsActive)
			{
                m_activeAlignItems.Add(AlignItems[i]);
			}
		}

		for (int i = 0; i != m_activeAlignItems.Count; ++i)
		{
			totalWidth += m_activeAlignItems[i].Width;
		}

		for (int i = 0; i != m_activeAlignItems.Count; ++i)
		{
			totalHeight += m_activeAlignItems[i].Height;
		}

		for (int i = 0; i != AlignItems.Count; ++i)
		{
			AlignItems[i].alignTools = this;
		}

		alignTotalCount = m_activeAlignItems.Count;

		// With no active item nothing moves; inactive items keep their old positions.
		if(alignTotalCount == 0)
		{
			yield break;
		}

		switch(type)
		{
		case Align.Left:
		{
			if(alignHorizontal)
			{
				// 맨처음 위치 설정한다.
				float x = (m_activeAlignItems[0].Width / 2f);
				m_activeAlignItems[0].cachedTransform.localPosition = new Vector3(x, m_activeAlignItems[0].cachedTransform.localPosition.y, m_activeAlignItems[0].cachedTransform.localPosition.z);

				// 위치설정을 이어나간다.
				for (int i = 1; i != alignTotalCount; ++i)
				{
					// Each centre advances by half of each neighbour plus the gap: widths 100 and
					// 50 with gap 30 put the centres at 50 and 155, so the first item's left edge
					// sits at 0.
					x += (m_activeAlignItems[i - 1].Width + m_activeAlignItems[i].Width) / 2 + interval;
					m_activeAlignItems[i].cachedTransform.localPosition = new Vector3(x, m_activeAlignItems[i].cachedTransform.localPosition.y, m_activeAlignItems[i].cachedTransform.localPosition.z);
				}
			}

			if(alignVerticle)
			{
				// 맨처음 위치 설정한다.
				float y = (m_activeAlignItems[0].Height / 2f);
				// Vertically the first item's bottom edge sits at 0 and later items stack upward.
				m_activeAlignItems[0].cachedTransform.localPosition = new Vector3(m_activeAlignItems[0].cachedTransform.localPosition.x, y, m_activeAlignItems[0].cachedTransform.localPosition.z);
				
				// 위치설정을 이어나간다.
				for (int i = 1; i != alignTotalCount; ++i)
				{
					y += (m_activeAlignItems[i - 1].Height + m_activeAlignItems[i].Height) / 2 + interval;
					m_activeAlignItems[i].cachedTransform.localPosition = new Vector3(m_activeAlignItems[i].cachedTransform.localPosition.x, y, m_activeAlignItems[i].cachedTransform.localPosition.z);
				}
			}
		}
		break;
		case Align.Center:
		{
			if(alignHorizontal)
			{
				// Starting at minus half the span (all widths plus one gap per pair) centres the
				// row on 0: widths 100 and 50 with gap 30 span 180, which gives centres -40 and
				// 65.
				float x = -((totalWidth + interval * Mathf.Max(0, alignTotalCount - 1)) / 2f);
				x += (m_activeAlignItems[0].Width / 2f);
				m_activeAlignItems[0].cachedTransform.localPosition = new Vector3(x, m_activeAlignItems[0].cachedTransform.localPosition.y, m_activeAlignItems[0].cachedTransform.localPosition.z);

				// 위치설정을 이어나간다.
				for (int i = 1; i != alignTotalCount; ++i)
				{
					x += (m_activeAlignItems[i - 1].Width + m_activeAlignItems[i].Width) / 2 + interval;
					m_activeAlignItems[i].cachedTransform.localPosition = new Vector3(x, m_activeAlignItems[i].cachedTransform.localPosition.y, m_activeAlignItems[i].cachedTransform.localPosition.z);
				}
			}

			if(alignVerticle)
			{
				float y = -((totalHeight + interval * Mathf.Max(0, alignTotalCount - 1)) / 2f);
				y += (m_activeAlignItems[0].Height / 2f);
				m_activeAlignItems[0].cachedTransform.localPosition = new Vector3(m_activeAlignItems[0].cachedTransform.localPosition.x, y, m_activeAlignItems[0].cachedTransform.localPosition.z);
				
				// 위치설정을 이어나간다.
				for (int i = 1; i != alignTotalCount; ++i)
				{
					y += (m_activeAlignItems[i - 1].Height + m_activeAlignItems[i].Height) / 2 + interval;
					m_activeAlignItems[i].cachedTransform.localPosition = new Vector3(m_activeAlignItems[i].cachedTransform.localPosition.x, y, m_activeAlignItems[i].cachedTransform.localPosition.z);
				}
			}
		}
			break;
		case Align.Right:
		{
			if(alignHorizontal)
			{
				// Works back from the last item, whose right edge sits at 0: widths 100 and 50
				// with gap 30 give centres -130 and -25.
				float x = -(m_activeAlignItems[m_activeAlignItems.Count - 1].Width / 2f);
				m_activeAlignItems[m_activeAlignItems.Count - 1].transform.localPosition = new Vector3(x, m_activeAlignItems[m_activeAlignItems.Count - 1].cachedTransform.localPosition.y, m_activeAlignItems[m_activeAlignItems.Count - 1].cachedTransform.localPosition.z);

				for (int i = m_activeAlignItems.Count - 2; i > -1; --i)
				{
					x -= (m_activeAlignItems[i + 1].Width + m_activeAlignItems[i].Width) / 2 + interval;
					m_activeAlignItems[i].cachedTransform.localPosition = new Vector3(x, m_activeAlignItems[i].cachedTransform.localPosition.y, m_activeAlignItems[i].cachedTransform.localPosition.z);
				}
			}

			if(alignVerticle)
			{
				// Vertically the last item's top edge sits at 0 and earlier items stack downward.
				float y = -(m_activeAlignItems[m_activeAlignItems.Count - 1].Height / 2f);
				m_activeAlignItems[m_activeAlignItems.Count - 1].cachedTransform.localPosition = new Vector3(m_activeAlignItems[m_activeAlignItems.Count - 1].cachedTransform.localPosition.x, y, m_activeAlignItems[m_activeAlignItems.Count - 1].cachedTransform.localPosition.z);
				
				for (int i = m_activeAlignItems.Count - 2; i > -1; --i)
				{
					y -= (m_activeAlignItems[i + 1].Height + m_activeAlignItems[i].Height) / 2 + interval;
					m_activeAlignItems[i].cachedTransform.localPosition = new Vector3(m_activeAlignItems[i].cachedTransform.localPosition.x, y, m_activeAlignItems[i].cachedTransform.localPosition.z);
				}
			}
		}
			break;
		}
	}

	public void SetAllign(Align type, float interval, bool isUniform = false)
	{
        // Unity cannot start a coroutine on an inactive object, so the request is dropped then;
        // OnEnable lays the items out when the object is shown again.
        if(gameObject.activeInHierarchy)
        {
		    StartCoroutine(LateSetAlign(type, interval, isUniform));
        }
	}
}

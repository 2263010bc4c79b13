/*
 * Small icon cell that shows a material or an item with its background colour, icon and a
 * caller-given scale. Show always activates the cell and Hide deactivates it.
 */
using UnityEngine;

public class SimpleMaterialCell : RHMonoBehaviour
{
	public UISprite m_bgSprite;
	public UISprite m_iconSprite;

	public void Show(MaterialData data, Vector3 scale) {
		cacheGameObject.SetActive(true);
		cacheTransform.localScale = scale;
		if(m_bgSprite){
			m_bgSprite.color = data.BgColor;
		}
		if (m_iconSprite) {
			m_iconSprite.spriteName = data.IconFileName;
		}
	}

	public void Show(ItemData data, Vector3 scale) {
		cacheGameObject.SetActive(true);
		cacheTransform.localScale = scale;
		if(m_bgSprite){
			m_bgSprite.color = data.BgColor;
		}
		if (m_iconSprite) {
			m_iconSprite.spriteName = data.IconFileName;
		}
	}

	public void Hide() {
		cacheGameObject.SetActive(false);
	}
}

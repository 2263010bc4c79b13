/*
 * Shows a weapon's background colour and icon, and hides the cell when the data converts to false.
 */
using UnityEngine;

public class SimpleWeaponCell : RHMonoBehaviour
{
	public UISprite m_bgSprite;
	public UISprite m_iconSprite;

	public void Show(WeaponData data) {
		cacheGameObject.SetActive(data);
		if (data) {
			if(m_bgSprite){
				m_bgSprite.color = data.BgColor;
			}
			if (m_iconSprite) {
				m_iconSprite.cachedGameObject.SetActive(data);
				m_iconSprite.spriteName = data.IconFileName;
			}
		}
	}

	public void Hide() {
		cacheGameObject.SetActive(false);
	}
}

/*
 * Shop cell for an item bought in a chosen quantity for diamonds. The counting control starts at
 * 1, and each change rewrites the button with unit price times count. Show wires the control's
 * loop sounds to the popup. onClick confirms the total price, and if PurchaseShop fails it offers
 * a popup that switches the shop to the diamond tab.
 */
using UnityEngine;

public class ShopItemCell : AbstractShopCell
{
	public CountingButtonUI m_countingUI;
	public GameObject m_limitObject;
	public UILabel m_limitTitle;
	public UILabel m_limitCountLabel;
	public GameObject m_tagObject;
	public UILabel m_tagLabel;

	void Start() {
		if (m_countingUI) {
			m_countingUI.Set(1);
			m_countingUI.OnChange = (v) => {
				if (m_button) {
					m_button.SetValue(string.Format("{0}", Data.Price * v));
				}
			};
		}
	}

	public override void Refresh() {
		_SetLayout();
	}

	public override void Show(ShopPopup popup, ShopData data, ShopLayerUI layerUI = null) {
		base.Show(popup, data);

		if (m_countingUI) {
			m_countingUI.OnPlayLoopSound = popup.PlayLoopSound;
			m_countingUI.OnStopLoopSound = popup.StopLoopSound;
			m_countingUI.SetShopPopup(popup);
		}
	}

	protected override void _SetLayout() {
		base._SetLayout();
		if (Data) {
			if (m_button && m_countingUI) {
				// Max keeps a count of 0 from showing a price of 0: with a price of 50 and a count
				// of 0, the button shows 50.
				m_button.SetValue(string.Format("{0}", Data.Price * Mathf.Max(1, m_countingUI.Count)));
			}
			if (m_tagObject) {
				m_tagObject.SetActive(0 < Data.TagText.Length);
			}
			if (0 < Data.TagText.Length && m_tagLabel) {
				m_tagLabel.text = Data.TagText;
			}
		}
	}

	public override void onClick() {
		base.onClick();
		// With no data, no counter or a count of 0, the click does nothing beyond the base
		// handler.
		if (Data && m_countingUI && 0 < m_countingUI.Count) {
			int count = m_countingUI.Count;
			CommonConfirmGoldPopupData confirmData = new CommonConfirmGoldPopupData(string.Format(LangPack.Get("PurchaseConfirmDesc"), Data.name, count), LangPack.Get("Confirm"), count * Data.Price, PriceType.Diamond);
			PopupUI.ShowPopup(PopupType.CommonConfirmGoldPopup, confirmData, () => {
				if (SMUser.Instance.PurchaseShop(Data, count)) {
					SoundManager.instance.PlaySound(SoundManager.SoundType.effect, "get_gold");
				}
				else {
					ShopInducePopupData data = new ShopInducePopupData("WARNING", LangPack.Get("LackDia"));
					PopupUI.ShowPopup(PopupType.ShopInducePopup, data, () => {
						if (SMUser.Instance.ShopPopup) {
							SMUser.Instance.ShopPopup.SetTabMenu(ShopPopup.ShopTabMenu.Dia);
						}
					});
				}
			});
		}
	}
}

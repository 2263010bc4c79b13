/*
 * Shop cell for a real-money package, priced and bought through OneStore or through the billing
 * manager depending on Config.store. Packages with more than one reward type open an info popup
 * instead of buying directly. The no-ads and unlimited-attack-speed packages show a purchase count
 * of 0 or 1 and disable the button once owned. After a successful purchase the cell refreshes
 * itself and every cell in the layer passed to Show.
 */
using UnityEngine;

public class ShopPackageCell : AbstractShopCell
{
	public GameObject m_tagObject;
	public GameObject m_infoObject;
	public GameObject m_countObject;
	public UILabel m_tagLabel;
	public UILabel m_valueLabel;

	/// <summary>
	/// Set by Show. When it is null, purchases and info-popup closes refresh only this cell.
	/// </summary>
	private ShopLayerUI m_layerUI = null;

	public override void Refresh() {
		base.Refresh();
		_SetLayout();
	}

	public override void Show(ShopPopup popup, ShopData data, ShopLayerUI layerUI = null) {
		base.Show(popup, data);
		m_layerUI = layerUI;
	}

	protected override void _SetLayout() {
		base._SetLayout();
		if (Data) {
			if (m_infoObject) {
				m_infoObject.SetActive(Data.rewardTypes != null && 1 < Data.rewardTypes.Length);
			}
			if (m_countObject) {
				m_countObject.SetActive(Data.extraType != ShopData.ExtraType.None);
			}
			if (m_tagObject) {
				m_tagObject.SetActive(0 < Data.TagText.Length);
			}
			if (0 < Data.TagText.Length && m_tagLabel) {
				m_tagLabel.text = Data.TagText;
			}
			// Only the Noads and AttackSpeed extras are tracked. Every other package keeps a count
			// of 0, so its button stays enabled.
			int purchaseCount = 0;
			if (Data.extraType == ShopData.ExtraType.Noads) {
				purchaseCount = SMUser.Instance.Noads ? 1 : 0;
			}
			else if(Data.extraType == ShopData.ExtraType.AttackSpeed) {
				purchaseCount = SMUser.Instance.UnlimitedAttackSpeed ? 1 : 0;
			}
			if (m_valueLabel) {
				m_valueLabel.text = string.Format(LangPack.Get("PurchaseCount"), purchaseCount);
			}
			if (Config.store == Config.Store.oneStore) {
				OneStore.ProductDetail pd = OneStoreIapManger.Instance.GetProductDetail(Data.oneInappID);
				// Without a OneStore product detail, the button keeps its previous text and
				// enabled state.
				if (pd != null) {
					m_button.SetValue(string.Format("KRW {0}", pd.price));
					m_button.Enabled = 1 > purchaseCount;
				}
			}
			else {
				BillingManager.ProductDetailInfo pd = BillingManager.GetProductDetailInfo(Data.inappID);
				if (m_button) {
					m_button.SetValue(string.Format("{0} {1}", pd.priceCurrencyCode, System.Math.Round(pd.price, 2)));
					m_button.Enabled = 1 > purchaseCount;
				}
			}
		}
	}

	public void onClickInfo() {
		SoundManager.instance.PlaySound(SoundManager.SoundType.effect, SoundManager.effectSoundName.btn_main.ToString());

		if (Data) {
			ShopInfoPopupData data = new ShopInfoPopupData(Data, () =>
				{
					if (m_layerUI) {
						m_layerUI.RefreshAllCells();
					}
				});
			PopupUI.ShowPopup(PopupType.ShopInfoPopup, data);
		}
	}

	public override void onClick() {
		base.onClick();

		Debug.Log("Shop Package Cell Click");
		if (Data) {
			// The same reward-count test that shows the info button here replaces buying with the
			// info popup.
			if (Data.rewardTypes != null && 1 < Data.rewardTypes.Length) {
				ShopInfoPopupData data = new ShopInfoPopupData(Data, ()=>
					{
						if(m_layerUI){
							m_layerUI.RefreshAllCells();
						}
					});
				PopupUI.ShowPopup(PopupType.ShopInfoPopup, data);
			}
			else if (Config.store == Config.Store.oneStore) {
				CommonIndicatorManager.Show();
				OneStoreIapManger.Instance.BuyProduct(Data, (success) => {
					CommonIndicatorManager.Hide();
					if (success) {
						Refresh();
						if(m_layerUI){
							m_layerUI.RefreshAllCells();
						}
					}
				});
			}
			else {
				// On this path the purchase token is first sent to the server as a receipt. The
				// package is granted through PurchaseShopCash only if the server reports success.
				// A failed store purchase is only logged.
				BillingManager.Purchase(Data.inappID, (result) => {
					if (result.isSuccess) {
						CommonIndicatorManager.Show();
						SMWWW.instance.SendReceipt(Data.inappID, result.Google_PurchaseInfo.Token, (success, data) => {
							CommonIndicatorManager.Hide();
							if (success) {
								SMUser.Instance.PurchaseShopCash(Data);
								SMUser.Instance.CheckRestore();
 								Refresh();
								if(m_layerUI){
									m_layerUI.RefreshAllCells();
								}
								Debug.Log("Purchase Success");

								if (Application.platform == RuntimePlatform.Android) {
									IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.purchase(result.Google_PurchaseInfo.OrderId, Data.inappID, Data.inappID, (double)Data.Price, 1, IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.Currency.KR_KRW, string.Empty);
								}
							}
						});
					}
					else {
						Debug.Log("Purchase Fail");
					}
				});
			}
		}
	}
}

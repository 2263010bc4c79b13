/*
 * Shop cell for a gold offer that is either bought for diamonds or earned by watching a rewarded
 * ad. For ad offers, _SetLayout gates the button on a usage limit and on a cooldown measured
 * against server time. During the cooldown it runs the countdown timer, whose finish callback
 * calls Refresh to re-evaluate the button. onClick either plays the ad and grants the offer on
 * success, or asks for confirmation before buying.
 */
using UnityEngine;

public class ShopGoldCell : AbstractShopCell
{
	public GameObject m_tagObject;
	public UILabel m_tagLabel;
	public UILabel m_valueLabel;
	public TimerUI m_timerUI;

	public override void Refresh() {
		_SetLayout();
	}

	public override void Show(ShopPopup popup, ShopData data, ShopLayerUI layerUI = null) {
		base.Show(popup, data);

		if (m_timerUI) {
			m_timerUI.SetMode(TimerUI.Mode.Real);
			m_timerUI.setTextType(TimerUI.TextType.MMSS);

			m_timerUI.setFinishedCallback(() => {
				Refresh();
			});
		}
	}

	protected override void _SetLayout() {
		base._SetLayout();
		if (Data) {
			if (m_valueLabel) {
				m_valueLabel.text = Data.RewardText;
			}
			if (m_tagObject) {
				m_tagObject.SetActive(0 < Data.TagText.Length);
			}
			if (0 < Data.TagText.Length && m_tagLabel) {
				m_tagLabel.text = Data.TagText;
			}
			if (m_button) {
				m_button.m_iconSprite.cachedGameObject.SetActive(Data.priceType != PriceType.AD);
				if (Data.priceType == PriceType.AD) {
					bool enabled = false;
					// The button is enabled only when the ad count is below the limit, the server
					// time is available and the cooldown has passed. The other branches just show
					// the used/limit count.
					if (SMUser.Instance.AdGoldCount < Data.Limit) {
						System.DateTime serverTime = SMWWW.instance.GetServerTime();
						if (serverTime != System.DateTime.MinValue) {
							if (m_timerUI) {
								m_timerUI.stopTimer();
							}

							System.TimeSpan ts = serverTime - AdvertisementManager.LastShopGoldTime;
							// Example: with a delay of 300 seconds and 120 seconds since the last
							// ad, the button text is left as it was and the timer counts down the
							// remaining 180 seconds.
							if(Config.REWARD_AD_DELAY_SEC <= ts.TotalSeconds) {
								m_button.SetValue(string.Format("{0}/{1}", SMUser.Instance.AdGoldCount, Data.Limit));
							}
							else {
								if (m_timerUI) {
									m_timerUI.Reset();
									m_timerUI.startTimer((float)(Config.REWARD_AD_DELAY_SEC - ts.TotalSeconds));
								}
							}
							enabled = SMUser.Instance.AdGoldCount < Data.Limit && Config.REWARD_AD_DELAY_SEC <= ts.TotalSeconds;
						}
						else {
							// A server time of DateTime.MinValue means the cooldown can't be
							// measured, so the count is shown and the button stays disabled.
							m_button.SetValue(string.Format("{0}/{1}", SMUser.Instance.AdGoldCount, Data.Limit));
						}
					}
					else {
						m_button.SetValue(string.Format("{0}/{1}", SMUser.Instance.AdGoldCount, Data.Limit));
					}
					m_button.Enabled = enabled;
				}
				else {
					m_button.Enabled = true;
					m_button.SetValue(string.Format("{0}", Data.Price));
				}
			}
		}
	}

	public override void onClick() {
		base.onClick();
		Debug.Log("Shop Dia Cell Click");
		if (Data.priceType == PriceType.AD) {
			// 광고 보여주기
			AdvertisementManager.Instance.ShowRewardBasedVideo((success) => {
				if (success) {
					// The grant happens only when the video reports success. The ad view is
					// recorded before the purchase, so Refresh redraws the new count and the
					// cooldown.
					SMUser.Instance.ShowAdGold();
					SMUser.Instance.PurchaseShopCash(Data);
					Refresh();
				}
			});
		}
		else {
			CommonConfirmGoldPopupData confirmData = new CommonConfirmGoldPopupData(string.Format(LangPack.Get("PurchaseConfirmSingleDesc"), Data.name), LangPack.Get("Confirm"), Data.Price, PriceType.Diamond);
			PopupUI.ShowPopup(PopupType.CommonConfirmGoldPopup, confirmData, () => {
				SMUser.Instance.PurchaseShopCash(Data);
				SoundManager.instance.PlaySound(SoundManager.SoundType.effect, "get_gold");

				CommonMessagePopupData messageData = new CommonMessagePopupData("Notice", LangPack.Get("PurchaseCompleteDesc"), UIWidget.Pivot.Center);
				PopupUI.ShowPopup(PopupType.CommonMessagePopup, messageData);
			});
		}
	}
}

/*
 * Shows gold, cash and tower tickets, and counts the gold and cash labels toward a new value over
 * time. Start records the shown totals and subscribes to Wealth's change events. Each event
 * colours the label by the direction of the change and starts the count. Update moves the label
 * from the recorded total toward the current one, then snaps it to the exact value and resets its
 * colour and scale. Tower tickets change only through UpdateTowerTicketLabel, and the plus buttons
 * open the shop on a given tab.
 */
using UnityEngine;

public class WealthUI : UI_Singleton<WealthUI>
{
	public UILabel m_goldValueLabel;
	public UILabel m_cashValueLabel;
	public UILabel m_towerTicketLabel;

	private bool isPlayEffectGold;
	private bool isPlayEffectCash;
	private float m_incrementGold;
	private float m_incrementCash;
	/// <summary>
	/// Total the count starts from; it moves to the real total only when a count ends.
	/// </summary>
	private long m_preGold;
	private long m_preCash;
	private void Start()
	{

		m_preGold = Wealth.Instance.Gold;
		m_preCash = Wealth.Instance.Cash;
		
		UpdateGoldLabel();
		UpdateCashLabel();
		UpdateTowerTicketLabel();

		Wealth.Instance.ChangeGold += () => {
			if (Wealth.Instance.Gold - m_preGold != 0)
			{
				if (m_goldValueLabel)
				{
					// Green for a gain and light red for a loss, measured against the recorded
					// total.
					m_goldValueLabel.color = ((0 < Wealth.Instance.Gold - m_preGold) ? new Color(0, 1f, 0) : new Color(1f, 0.36862745098039215f, 0.36862745098039215f));
				}

				// A change that arrives mid-count keeps the running offset, so the label carries
				// on from where it is instead of jumping back.
				if (!isPlayEffectGold)
				{
					m_incrementGold = 0f;
				}

				isPlayEffectGold = true;
			}
		};

		Wealth.Instance.ChangeCash += () => {
			if (Wealth.Instance.Cash - m_preCash != 0)
			{
				if (m_cashValueLabel)
				{
					m_cashValueLabel.color = ((0 < Wealth.Instance.Cash - m_preCash) ? new Color(0, 1f, 0) : new Color(1f, 0.36862745098039215f, 0.36862745098039215f));
				}
				
				if (!isPlayEffectCash)
				{
					m_incrementCash = 0f;
				}
				
				isPlayEffectCash = true;
			}
		};
	}

	private void Update()
	{
		if (isPlayEffectGold)
		{
			float diffGold = Wealth.Instance.Gold - m_preGold;
			// The step is 75% of the whole gap per second, so a count lasts about 1.33 s whatever
			// its size. From 1000 to 1300 the offset gains 225 per second and reaches 300 after
			// about 1.33 s. The gap is recomputed each frame, so a later change alters the speed.
			m_incrementGold += (diffGold * 0.75f) * Time.deltaTime;
			
			// The check works for both gains and losses. It ends once the offset reaches the
			// difference, or once the difference is back to zero.
			if ((0 < diffGold) ? (0 < (diffGold - m_incrementGold)) : (diffGold < 0 && diffGold < m_incrementGold))
			{
				// The shown value is floored, so 1000 + 112.5 displays as 1112.
				if (m_goldValueLabel)	m_goldValueLabel.text = string.Format("{0}", Mathf.FloorToInt(m_preGold + m_incrementGold));
			}
			else
			{
				isPlayEffectGold = false;
				m_incrementGold = 0f;
				// Taking the current total as the base means later events are measured from it.
				m_preGold = Wealth.Instance.Gold;
				
				if (m_goldValueLabel)
				{
					m_goldValueLabel.text = string.Format("{0}", Wealth.Instance.Gold);
					m_goldValueLabel.color = Color.white;
					m_goldValueLabel.cachedTransform.localScale = Vector3.one;
				}
			}
		}
		
		if (isPlayEffectCash)
		{
			float diffCash = Wealth.Instance.Cash - m_preCash;
			m_incrementCash += (diffCash * 0.75f) * Time.deltaTime;
			
			if ((0 < diffCash) ? (0 < (diffCash - m_incrementCash)) : (diffCash < 0 && diffCash < m_incrementCash))
			{
				if (m_cashValueLabel)	m_cashValueLabel.text = string.Format("{0}", Mathf.FloorToInt(m_preCash + m_incrementCash));
			}
			else
			{
				isPlayEffectCash = false;
				m_incrementCash = 0f;
				m_preCash = Wealth.Instance.Cash;

				if (m_cashValueLabel)
				{
					m_cashValueLabel.text = string.Format("{0}", Wealth.Instance.Cash);
					m_cashValueLabel.color = Color.white;
					m_cashValueLabel.cachedTransform.localScale = Vector3.one;
				}
			}
		}
	}

	public void UpdateGoldLabel()
	{
		if (m_goldValueLabel)	m_goldValueLabel.text = string.Format("{0}", Wealth.Instance.Gold);
	}

	public void UpdateCashLabel()
	{
		if (m_cashValueLabel)	m_cashValueLabel.text = string.Format("{0}", Wealth.Instance.Cash);
	}

	public void UpdateTowerTicketLabel()
	{
		if (m_towerTicketLabel)	m_towerTicketLabel.text = string.Format("{0}", Wealth.Instance.TowerTicket);
	}

	public void onClickTowerTicket()
	{
		SoundManager.instance.PlaySound (SoundManager.SoundType.effect, SoundManager.effectSoundName.btn_main.ToString (), false);
		Debug.Log("TowerTicketInfoDesc");
		// Opens the shop with no tab data, unlike the plus buttons.
		SMUser.Instance.ShowShopPopup(null);
	}
	
	public void onClickGoldPlus()
	{
		SoundManager.instance.PlaySound (SoundManager.SoundType.effect, SoundManager.effectSoundName.btn_main.ToString (), false);

		ShopPopupData data = new ShopPopupData(ShopPopup.ShopTabMenu.Gold);
		SMUser.Instance.ShowShopPopup(data);
	}
	
	public void onClickDiaPlus()
	{
		SoundManager.instance.PlaySound (SoundManager.SoundType.effect, SoundManager.effectSoundName.btn_main.ToString (), false);

		ShopPopupData data = new ShopPopupData(ShopPopup.ShopTabMenu.Dia);
		SMUser.Instance.ShowShopPopup(data);
	}
	
	public void onClickTowerPlus()
	{
		SoundManager.instance.PlaySound (SoundManager.SoundType.effect, SoundManager.effectSoundName.btn_main.ToString (), false);

		ShopPopupData data = new ShopPopupData(ShopPopup.ShopTabMenu.Item);
		SMUser.Instance.ShowShopPopup(data);
	}
}

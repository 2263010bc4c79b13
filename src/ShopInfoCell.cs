/*
 * Fills one reward row with an icon, a name and an amount. Box, material, item and potion rewards
 * are looked up by id in their own tables. Every other reward type ignores the id and uses a
 * generic icon plus the localized type name.
 */
using UnityEngine;

public class ShopInfoCell : RHMonoBehaviour
{
	public UISprite m_iconSprite;
	public UILabel m_nameLabel;
	public UILabel m_valueLabel;

	private static Vector3[] m_iconScales = new Vector3[] {
		new Vector3(1.8f, 1.8f),
		new Vector3(1.8f, 1.8f),
		Vector3.one,
		Vector3.one, new Vector3(0.8f, 0.8f),
		Vector3.one, new Vector3(1.2f, 1.2f), Vector3.one, Vector3.one
	};

	public void Show(RewardType type, int id, int value) {
		string iconName = string.Empty;
		string nameLabel = string.Empty;
		switch (type) {
		case RewardType.Box:
			BoxData boxData = BoxTable.GetData(id);
			iconName = boxData.IconFileName;
			nameLabel = boxData.name;
			break;
		case RewardType.Material:
			MaterialData matData = MaterialTable.GetData(id);
			iconName = matData.IconFileName;
			nameLabel = matData.name;
			break;
		case RewardType.Item:
			ItemData itemData = ItemTable.GetData(id);
			iconName = itemData.IconFileName;
			nameLabel = itemData.name;
			break;
		case RewardType.Potion:
			PotionData potionData = PotionTable.GetData(id);
			iconName = potionData.IconFileName;
			nameLabel = potionData.name;
			break;
		default:
			iconName = Util.GetRewardTypeIconFileName(type);
			nameLabel = LangPack.Get(type.ToString());
			break;
		}

		if (m_iconSprite) {
			Util.SetUISpriteFileName(m_iconSprite, iconName);
			// The scale is chosen by the enum's integer value, so the array needs an entry at
			// every RewardType value that can reach this cell.
			m_iconSprite.cachedTransform.localScale = m_iconScales[(int)type];
		}
		if (m_nameLabel) {
			m_nameLabel.text = nameLabel;
		}
		if (m_valueLabel) {
			m_valueLabel.text = string.Format("{0}", value);
		}
	}
}

using UnityEngine;

/// <summary>
/// Red-dot badges of the lobby menus: the achievement badge is on while an achievement reward
/// waits to be taken, the awaken badge while the gold covers the equipped character's next
/// awakening.
/// </summary>
public class BadgeManager : MonoBehaviour
{
    public GameObject m_achievementBadge = null;
    public GameObject m_awakenBadge = null;

    private void Start()
    {
        UpdateAchievement();
        UpdateAwaken();
    }

    public void UpdateAchievement()
    {
        if (m_achievementBadge)
        {
            m_achievementBadge.SetActive(DH_Singleton<AchievementManager>.Instance.HasReward);
        }
    }

    public void UpdateAwaken()
    {
        if (m_awakenBadge)
        {
            bool affordable = false;
            Character character = SMUser.Instance.EquipCharacter;
            if (character && character.AwakenData)
            {
                AwakenData next = AwakenTable.GetData(character.AwakenData.CharacterID, character.AwakenData.Level + 1);
                affordable = next && next.Price <= Wealth.Instance.Gold;
            }
            m_awakenBadge.SetActive(affordable);
        }
    }
}

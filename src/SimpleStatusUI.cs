/*
 * Fills up to five labels with a unit's name, HP, attack, defence and skill, and skips any label
 * that is not assigned. The UnitData overload truncates HP to an int, always passes 0 for defence
 * and looks up the skill name through LangPack.
 */
using UnityEngine;

public class SimpleStatusUI : MonoBehaviour
{
    public UILabel m_nameValueLabel = null;
    public UILabel m_hpValueLabel = null;
    public UILabel m_attackValueLabel = null;
    public UILabel m_defenceValueLabel = null;
    public UILabel m_skillValueLabel = null;

    public void Show(UnitData unitData)
    {
        Show(unitData.name, (int)unitData.HP, unitData.Attack, 0, LangPack.Get(unitData.SkillName));
    }

    public void Show(string name, int hp, int attack, int defence, string skill)
    {
        if (m_nameValueLabel)
            m_nameValueLabel.text = name;
        if (m_hpValueLabel)
            m_hpValueLabel.text = string.Format("{0}", hp);
        if (m_attackValueLabel)
            m_attackValueLabel.text = string.Format("{0}", attack);
        if (m_defenceValueLabel)
            m_defenceValueLabel.text = string.Format("{0}", defence);
        if (m_skillValueLabel)
            m_skillValueLabel.text = skill;
    }

}

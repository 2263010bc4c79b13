using UnityEngine;
using Spine.Unity;

/// <summary>
/// Effects over a unit: a skill plays the animation named after its skill type on the skill
/// spine, a critical hit plays the critical spine; each spine hides when its animation ends.
/// </summary>
public class UnitEffectManager : MonoBehaviour
{
    public SkeletonAnimation m_skillSpine = null;
    public SkeletonAnimation m_criticalSpine = null;

    public void Show(Skill skill)
    {
        play(m_skillSpine, skill.SkillData.skillType.ToString().ToLower());
    }

    public void ShowCriticalEffect()
    {
        play(m_criticalSpine, "critical");
    }

    private void play(SkeletonAnimation spine, string animationName)
    {
        if (spine)
        {
            spine.gameObject.SetActive(true);
            // Initialize builds a fresh state, so the Complete handler below is the only one.
            spine.Initialize(true);
            spine.state.Complete += delegate (Spine.TrackEntry trackEntry)
            {
                spine.gameObject.SetActive(false);
            };
            spine.state.SetAnimation(0, animationName, false);
        }
    }
}

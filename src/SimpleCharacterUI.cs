/*
 * Shows a character preview by loading the Spine skeleton named by its AwakenData Model, applying
 * the skin and looping idle. Name and description labels and an optional aura are filled too.
 * SetDepth draws the character one step above its aura. SetWeapon swaps the sprite on the
 * skeleton's "weapon" slot by replacing the SpriteAttacher component, and AttackAnimation plays
 * one attack and then returns to idle.
 */
using UnityEngine;
using Spine.Unity;
using Spine.Unity.Modules;

public class SimpleCharacterUI : MonoBehaviour
{
    public SkeletonAnimation m_spine = null;
    public SkeletonAnimation m_auraSpine = null;
    public UILabel m_nameLabel = null;
    public UILabel m_descLabel = null;

    public SpriteAttacher m_spriteAttacher = null;

    public void SetDepth(int depth)
    {
        Util.SetSpineDepth(m_auraSpine, depth);
        Util.SetSpineDepth(m_spine, depth + 1);
    }

    public void Show(Character character)
    {
        Show(character.AwakenData);
    }
    public void Show(AwakenData awakenData, bool blackColor = false)
    {
        if (awakenData)
        {
            if (m_spine)
            {
                // Model "hero" loads "Character/hero/skeleton_SkeletonData", and Initialize(true)
                // rebuilds the skeleton from it.
                m_spine.skeletonDataAsset = ResourcesManager.LoadAsset<SkeletonDataAsset>(AssetManager.AssetBundleType.None, string.Format("Character/{0}/skeleton_SkeletonData", awakenData.Model));
                m_spine.initialSkinName = awakenData.Skin;
                m_spine.Initialize(true);
                // Clears tracks so an animation from the previous character does not carry over.
                m_spine.state.ClearTracks();
                m_spine.state.SetAnimation(0, "idle", true);
                if (blackColor)
                {
                    // Tints the skeleton to 20% of each colour channel.
                    m_spine.skeleton.SetColor(new Color(0.2f, 0.2f, 0.2f));
                }
            }
            if (m_auraSpine)
            {
                // The aura shows only for a name longer than one character; an empty or
                // one-character name hides it.
                m_auraSpine.gameObject.SetActive(1 < awakenData.Aura.Length);
                if (1 < awakenData.Aura.Length)
                {
                    m_auraSpine.initialSkinName = awakenData.Aura;
                    m_auraSpine.Initialize(true);
                    m_auraSpine.state.SetAnimation(0, "animation", true);
                }
            }

            if (m_nameLabel)
            {
                m_nameLabel.text = awakenData.name;
            }
            if (m_descLabel)
            {
                m_descLabel.text = awakenData.descript;
            }
        }
    }

    public void SetName(string s)
    {
        if (m_nameLabel)
        {
            m_nameLabel.text = s;
        }
    }

    public void SetDesc(string s)
    {
        if (m_descLabel)
        {
            m_descLabel.text = s;
        }
    }

    public void SetWeapon(int weaponID)
    {
        if (m_spriteAttacher)
        {
            // Destroy takes effect at the end of the frame, and the reference is replaced right
            // below.
            Destroy(m_spriteAttacher);
        }
        if (m_spine)
        {
            m_spriteAttacher = m_spine.gameObject.AddComponent<SpriteAttacher>();
            m_spriteAttacher.slot = "weapon";
        }

        if (m_spriteAttacher)
        {
            // Weapon id 12 loads "UITexture/sword/sword_12".
            var sprite = Resources.Load<Sprite>(string.Format("UITexture/sword/sword_{0}", weaponID));
            m_spriteAttacher.sprite = sprite;
            m_spriteAttacher.Initialize(true);
            m_spriteAttacher.enabled = true;
        }
    }

    public void AttackAnimation()
    {
        if (m_spine)
        {
            m_spine.state.SetAnimation(0, "attack_1", false);
            // Delay 0 queues idle to start when attack_1 ends.
            m_spine.state.AddAnimation(0, "idle", true, 0.0f);
        }
    }
}

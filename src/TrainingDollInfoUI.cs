/*
 * Shows one unit's Spine model looping its idle animation, along with its name, sorted at the
 * given depth; null unit data leaves both untouched.
 */
using UnityEngine;
using Spine.Unity;

public class TrainingDollInfoUI : MonoBehaviour
{
	public SkeletonAnimation m_spine;
	public UILabel m_nameLabel;

	public void Show(UnitData data, int depth)
	{
		if (data)
		{
			Util.SetSpineDepth(m_spine, depth);

			if (m_spine)
			{
				m_spine.skeletonDataAsset = ResourcesManager.LoadAsset<SkeletonDataAsset>(AssetManager.AssetBundleType.None, string.Format("Unit/{0}/skeleton_SkeletonData", data.Model));
				m_spine.initialSkinName = data.Skin;
				m_spine.Initialize(true);
				m_spine.state.SetAnimation(0, "idle", true);
			}

			if (m_nameLabel)
			{
				m_nameLabel.text = data.name;
			}
		}
	}
}

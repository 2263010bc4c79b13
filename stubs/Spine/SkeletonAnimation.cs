// Stand-in for spine-unity's SkeletonAnimation: a SkeletonRenderer with an AnimationState that each frame moves on by Time.deltaTime times its timeScale.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : SkeletonRenderer
    {
        [System.NonSerialized] public Spine.AnimationState state;
        public float timeScale = 1f;

        /// <summary>
        /// As spine-unity: a fresh skeleton and a fresh state (so handlers of the old state are dropped).
        /// </summary>
        public override void Initialize(bool overwrite)
        {
            if (valid && !overwrite)
            {
                return;
            }

            base.Initialize(overwrite);
            if (!valid)
            {
                return;
            }

            state = new Spine.AnimationState(skeletonDataAsset.GetSkeletonData(false));
        }

        public virtual void Update()
        {
            if (!valid)
            {
                return;
            }

            state.Update(Time.deltaTime * timeScale);
        }
    }
}

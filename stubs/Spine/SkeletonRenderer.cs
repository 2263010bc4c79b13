// Stand-in for spine-unity's SkeletonRenderer: builds the skeleton of its data asset (skins are not modelled, so initialSkinName is only kept); draws nothing (its MeshRenderer only carries the sorting order and bounds).
using UnityEngine;

namespace Spine.Unity
{
    [RequireComponent(typeof(MeshRenderer))]
    public class SkeletonRenderer : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string initialSkinName;

        [System.NonSerialized] public bool valid;
        [System.NonSerialized] public Skeleton skeleton;

        public virtual void Awake()
        {
            Initialize(false);
        }

        /// <summary>
        /// Builds a fresh skeleton from the asset, unless one is built and overwrite is false. Without
        /// an asset the renderer is left invalid, with no skeleton.
        /// </summary>
        public virtual void Initialize(bool overwrite)
        {
            if (valid && !overwrite)
            {
                return;
            }

            skeleton = null;
            valid = false;
            if (!skeletonDataAsset)
            {
                return;
            }

            valid = true;
            skeleton = new Skeleton(skeletonDataAsset.GetSkeletonData(false));
        }
    }
}

// Stand-in for spine-unity's SkeletonExtensions: SetColor, which keeps no tint (nothing is drawn).
using UnityEngine;

namespace Spine.Unity
{
    public static class SkeletonExtensions
    {
        public static void SetColor(this Skeleton skeleton, Color color)
        {
        }
    }
}

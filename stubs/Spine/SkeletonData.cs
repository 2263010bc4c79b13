// Stand-in for spine-csharp's SkeletonData: the animations of a skeleton; no bones, slots or skins.
using System.Collections.Generic;

namespace Spine
{
    public class SkeletonData
    {
        readonly List<Animation> m_animations = new List<Animation>();

        public List<Animation> Animations
        {
            get { return m_animations; }
        }

        /// <summary>
        /// The animation of that name, or null when the skeleton has none.
        /// </summary>
        public Animation FindAnimation(string animationName)
        {
            for (int i = 0; i < m_animations.Count; i++)
            {
                if (m_animations[i].Name == animationName)
                {
                    return m_animations[i];
                }
            }
            return null;
        }
    }
}

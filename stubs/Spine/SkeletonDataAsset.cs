// Stand-in for spine-unity's SkeletonDataAsset: holds the skeleton's animations with their durations and timed events. A blank asset has none.
using System.Collections.Generic;
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject
    {
        SkeletonData m_skeletonData;

        public SkeletonData GetSkeletonData(bool quiet)
        {
            if (m_skeletonData == null)
            {
                m_skeletonData = new SkeletonData();
            }
            return m_skeletonData;
        }

        /// <summary>
        /// Stands in for the exported skeleton file: adds an animation lasting duration seconds
        /// with events at their times.
        /// </summary>
        public void AddAnimation(string animationName, float duration, params (string name, float time)[] events)
        {
            List<Event> list = new List<Event>();
            for (int i = 0; i < events.Length; i++)
            {
                list.Add(new Event(events[i].time, events[i].name));
            }
            list.Sort((x, y) => x.Time.CompareTo(y.Time));
            GetSkeletonData(true).Animations.Add(new Animation(animationName, list, duration));
        }
    }
}

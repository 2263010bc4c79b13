// Stand-in for spine-csharp's Animation: a name, a duration and the events keyed in it; no timelines.
using System.Collections.Generic;

namespace Spine
{
    public class Animation
    {
        public float duration;
        internal readonly List<Event> events;

        public Animation(string name, List<Event> events, float duration)
        {
            Name = name;
            this.events = events;
            this.duration = duration;
        }

        public string Name { get; private set; }
    }
}

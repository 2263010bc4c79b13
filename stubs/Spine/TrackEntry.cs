// Stand-in for spine-csharp's TrackEntry: one animation played on a track, with its time and delay.
namespace Spine
{
    public class TrackEntry
    {
        internal TrackEntry next;
        internal bool applied = false;

        internal TrackEntry(int trackIndex, Animation animation, bool loop)
        {
            TrackIndex = trackIndex;
            Animation = animation;
            Loop = loop;
        }

        public int TrackIndex { get; private set; }
        public Animation Animation { get; private set; }
        public bool Loop { get; set; }
        /// <summary>
        /// Seconds before it starts: for a queued entry, counted on the track time of the entry before it.
        /// </summary>
        public float Delay { get; set; }
        public float TrackTime { get; set; }
    }
}

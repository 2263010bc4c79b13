// Stand-in for spine-csharp's AnimationState: plays animations on tracks over time and fires Start, End, Complete and the keyed events as it goes; no posing.
using System.Collections.Generic;

namespace Spine
{
    public delegate void TrackEntryDelegate(TrackEntry trackEntry);
    public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

    public class AnimationState
    {
        readonly SkeletonData m_data;
        readonly List<TrackEntry> m_tracks = new List<TrackEntry>();

        public event TrackEntryDelegate Start;
        public event TrackEntryDelegate End;
        public event TrackEntryDelegate Complete;
        public event TrackEntryEventDelegate Event;

        public AnimationState(SkeletonData data)
        {
            m_data = data;
        }

        /// <summary>
        /// Plays the animation at once on the track, ending what it played and dropping what was queued.
        /// An animation the skeleton lacks lasts zero seconds.
        /// </summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry current = ExpandToIndex(trackIndex);
            TrackEntry entry = new TrackEntry(trackIndex, FindOrEmpty(animationName), loop);
            m_tracks[trackIndex] = entry;
            if (current != null)
            {
                current.next = null;
                if (End != null)
                {
                    End(current);
                }
            }
            if (Start != null)
            {
                Start(entry);
            }
            return entry;
        }

        /// <summary>
        /// Queues the animation after the last entry of the track. A delay of zero or less counts from
        /// the end of that entry (the end of its current loop when it loops); a positive delay from its start.
        /// </summary>
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            TrackEntry last = ExpandToIndex(trackIndex);
            TrackEntry entry = new TrackEntry(trackIndex, FindOrEmpty(animationName), loop);
            if (last == null)
            {
                m_tracks[trackIndex] = entry;
                if (Start != null)
                {
                    Start(entry);
                }
            }
            else
            {
                while (last.next != null)
                {
                    last = last.next;
                }
                last.next = entry;

                if (delay <= 0f)
                {
                    float duration = last.Animation.duration;
                    if (duration != 0f)
                    {
                        if (last.Loop)
                        {
                            delay += duration * (1 + (int)(last.TrackTime / duration));
                        }
                        else
                        {
                            delay += System.Math.Max(duration, last.TrackTime);
                        }
                    }
                    else
                    {
                        delay = last.TrackTime;
                    }
                }
            }
            entry.Delay = delay;
            return entry;
        }

        /// <summary>
        /// Ends the entry of every track and drops what was queued.
        /// </summary>
        public void ClearTracks()
        {
            List<TrackEntry> ended = new List<TrackEntry>();
            for (int i = 0; i < m_tracks.Count; i++)
            {
                if (m_tracks[i] != null)
                {
                    m_tracks[i].next = null;
                    ended.Add(m_tracks[i]);
                }
            }
            m_tracks.Clear();

            for (int i = 0; i < ended.Count; i++)
            {
                if (End != null)
                {
                    End(ended[i]);
                }
            }
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return (trackIndex < m_tracks.Count) ? m_tracks[trackIndex] : null;
        }

        /// <summary>
        /// Moves every track on by delta seconds, firing what the time passed over.
        /// </summary>
        public void Update(float delta)
        {
            for (int i = 0; i < m_tracks.Count; i++)
            {
                if (m_tracks[i] != null)
                {
                    UpdateEntry(m_tracks[i], delta);
                }
            }
        }

        void UpdateEntry(TrackEntry entry, float delta)
        {
            if (entry.Delay > 0f)
            {
                entry.Delay -= delta;
                if (entry.Delay > 0f)
                {
                    return;
                }
                delta = -entry.Delay;
                entry.Delay = 0f;
            }

            // Events keyed at time 0 fire on the first update.
            float from = entry.applied ? entry.TrackTime : -1f;
            entry.applied = true;
            entry.TrackTime += delta;

            TrackEntry next = entry.next;
            bool switchToNext = next != null && entry.TrackTime >= next.Delay;
            FireEvents(entry, from, switchToNext ? next.Delay : entry.TrackTime);

            // A handler may have replaced the entry or its queue meanwhile.
            if (switchToNext && entry.next == next && GetCurrent(entry.TrackIndex) == entry)
            {
                float leftover = entry.TrackTime - next.Delay;
                entry.next = null;
                next.Delay = 0f;
                m_tracks[entry.TrackIndex] = next;
                if (End != null)
                {
                    End(entry);
                }
                if (Start != null)
                {
                    Start(next);
                }
                if (GetCurrent(next.TrackIndex) == next)
                {
                    UpdateEntry(next, leftover);
                }
            }
        }

        /// <summary>
        /// Fires the events keyed in (from, to] of the entry's track time, and Complete at the end of
        /// each loop, or once at the end of an animation that does not loop.
        /// </summary>
        void FireEvents(TrackEntry entry, float from, float to)
        {
            List<Spine.Event> events = entry.Animation.events;
            float duration = entry.Animation.duration;

            if (!entry.Loop)
            {
                for (int i = 0; i < events.Count; i++)
                {
                    float time = events[i].Time;
                    if (time > from && time <= to && time <= duration)
                    {
                        FireEvent(entry, events[i]);
                    }
                }
                if (to >= duration && from < duration)
                {
                    FireComplete(entry);
                }
            }
            else if (duration == 0f)
            {
                FireComplete(entry);
            }
            else
            {
                for (int loop = (from < 0f) ? 0 : (int)(from / duration); loop * duration <= to; loop++)
                {
                    float loopStart = loop * duration;
                    for (int i = 0; i < events.Count; i++)
                    {
                        float time = loopStart + events[i].Time;
                        if (time > from && time <= to)
                        {
                            FireEvent(entry, events[i]);
                        }
                    }
                    if (loopStart + duration > from && loopStart + duration <= to)
                    {
                        FireComplete(entry);
                    }
                }
            }
        }

        void FireEvent(TrackEntry entry, Spine.Event e)
        {
            if (Event != null)
            {
                Event(entry, e);
            }
        }

        void FireComplete(TrackEntry entry)
        {
            if (Complete != null)
            {
                Complete(entry);
            }
        }

        TrackEntry ExpandToIndex(int index)
        {
            while (m_tracks.Count <= index)
            {
                m_tracks.Add(null);
            }
            return m_tracks[index];
        }

        Animation FindOrEmpty(string animationName)
        {
            Animation animation = m_data.FindAnimation(animationName);
            if (animation == null)
            {
                animation = new Animation(animationName, new List<Spine.Event>(), 0f);
            }
            return animation;
        }
    }
}

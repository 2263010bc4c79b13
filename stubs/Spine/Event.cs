// Stand-in for spine-csharp's Event: a named event keyed at a time of its animation.
namespace Spine
{
    public class Event
    {
        readonly string m_name;

        public Event(float time, string name)
        {
            Time = time;
            m_name = name;
        }

        public float Time { get; private set; }

        public override string ToString()
        {
            return m_name;
        }
    }
}

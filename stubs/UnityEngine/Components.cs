// Stand-in for Unity's built-in components: camera, colliders, renderers and audio source, holding their settings (no rendering, physics or sound).
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField]
        private Rect m_rect = new Rect(0f, 0f, 1f, 1f);

        /// <summary>
        /// The part of the screen drawn, from 0 to 1.
        /// </summary>
        public Rect rect
        {
            get { return m_rect; }
            set { m_rect = value; }
        }
    }

    /// <summary>
    /// A collider without a shape of its own: its bounds are a point at its position.
    /// </summary>
    public class Collider : Component
    {
        [SerializeField]
        private bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; }
        }

        public Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }

    public class Collider2D : Behaviour
    {
        [SerializeField]
        private bool m_isTrigger;
        [SerializeField]
        private Vector2 m_offset;

        public bool isTrigger
        {
            get { return m_isTrigger; }
            set { m_isTrigger = value; }
        }

        public Vector2 offset
        {
            get { return m_offset; }
            set { m_offset = value; }
        }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        [SerializeField]
        private Vector2 m_size = new Vector2(1f, 1f);

        public Vector2 size
        {
            get { return m_size; }
            set { m_size = value; }
        }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        [SerializeField]
        private float m_radius = 0.5f;

        public float radius
        {
            get { return m_radius; }
            set { m_radius = value; }
        }
    }

    public class Renderer : Component
    {
        [SerializeField]
        private int m_sortingOrder;
        [SerializeField]
        private bool m_hasBounds;
        [SerializeField]
        private Bounds m_bounds;

        /// <summary>
        /// The world box of what it draws: a point at its position until set (by the component that
        /// makes its mesh, as Unity's settable bounds).
        /// </summary>
        public Bounds bounds
        {
            get { return m_hasBounds ? m_bounds : new Bounds(transform.position, Vector3.zero); }
            set
            {
                m_bounds = value;
                m_hasBounds = true;
            }
        }

        public int sortingOrder
        {
            get { return m_sortingOrder; }
            set { m_sortingOrder = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public sealed class SpriteRenderer : Renderer
    {
        [SerializeField]
        private Sprite m_sprite;
        [SerializeField]
        private Color m_color = Color.white;

        public Color color
        {
            get { return m_color; }
            set { m_color = value; }
        }

        public Sprite sprite
        {
            get { return m_sprite; }
            set { m_sprite = value; }
        }
    }

    /// <summary>
    /// Keeps what it is told to play; no sound comes out. It plays from Play until Stop.
    /// </summary>
    public sealed class AudioSource : Behaviour
    {
        [SerializeField]
        private AudioClip m_clip;
        [SerializeField]
        private float m_volume = 1f;
        [SerializeField]
        private bool m_loop;
        private bool m_playing;

        public AudioClip clip
        {
            get { return m_clip; }
            set { m_clip = value; }
        }

        public float volume
        {
            get { return m_volume; }
            set { m_volume = value; }
        }

        public bool loop
        {
            get { return m_loop; }
            set { m_loop = value; }
        }

        public bool isPlaying
        {
            get { return m_playing; }
        }

        public void Play()
        {
            m_playing = m_clip != null;
        }

        public void Stop()
        {
            m_playing = false;
        }
    }
}

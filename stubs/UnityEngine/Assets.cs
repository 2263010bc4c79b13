// Stand-in for Unity's asset types: blank textures, sprites, materials, audio clips and text assets (no image or sound data).
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public sealed class Texture2D : Texture
    {
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture
        {
            get { return null; }
        }
    }

    public class Material : Object
    {
    }

    public sealed class AudioClip : Object
    {
    }

    public class TextAsset : Object
    {
        private readonly string m_text;

        public TextAsset()
        {
            m_text = "";
        }

        public TextAsset(string text)
        {
            m_text = text;
        }

        public string text
        {
            get { return m_text; }
        }
    }
}

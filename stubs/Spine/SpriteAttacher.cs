// Stand-in for spine-unity's SpriteAttacher: hands its sprite, by name, to a slot of the skeleton on its object (the skeleton stand-in keeps no attachments).
using UnityEngine;

namespace Spine.Unity.Modules
{
    public class SpriteAttacher : MonoBehaviour
    {
        public bool attachOnStart = true;
        public Sprite sprite;
        public string slot;

        Skeleton m_skeleton;
        string m_attachmentName;

        void Start()
        {
            Initialize(false);
            if (attachOnStart)
            {
                Attach();
            }
        }

        /// <summary>
        /// Takes the sprite as the attachment for the skeleton now on its SkeletonRenderer.
        /// </summary>
        public void Initialize(bool overwrite = true)
        {
            if (overwrite || m_attachmentName == null)
            {
                m_skeleton = GetComponent<SkeletonRenderer>().skeleton;
                m_attachmentName = sprite.name;
            }
        }

        public void Attach()
        {
            m_skeleton.SetAttachment(slot, m_attachmentName);
        }
    }
}

// Stand-in for spine-csharp's Skeleton: its data, skin, tint colour and slot attachments; no bones or meshes.
using System.Collections.Generic;

namespace Spine
{
    public class Skeleton
    {
        public SkeletonData data;

        readonly Dictionary<string, string> m_attachments = new Dictionary<string, string>();

        public Skeleton(SkeletonData data)
        {
            this.data = data;
            R = 1f;
            G = 1f;
            B = 1f;
            A = 1f;
        }

        public float R { get; set; }
        public float G { get; set; }
        public float B { get; set; }
        public float A { get; set; }

        public string SkinName { get; private set; }

        public void SetSkin(string skinName)
        {
            SkinName = skinName;
        }

        public void SetAttachment(string slotName, string attachmentName)
        {
            m_attachments[slotName] = attachmentName;
        }

        /// <summary>
        /// The name of what the slot shows, or null when nothing was attached to it.
        /// </summary>
        public string GetAttachmentName(string slotName)
        {
            string attachmentName;
            m_attachments.TryGetValue(slotName, out attachmentName);
            return attachmentName;
        }
    }
}

// Stand-in for spine-csharp's Skeleton: its data; no bones or meshes.
namespace Spine
{
    public class Skeleton
    {
        public SkeletonData data;

        public Skeleton(SkeletonData data)
        {
            this.data = data;
        }

        public void SetSkin(string skinName)
        {
        }

        public void SetAttachment(string slotName, string attachmentName)
        {
        }
    }
}

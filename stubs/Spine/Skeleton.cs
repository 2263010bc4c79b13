// Stand-in for spine-csharp's Skeleton: its data; no bones, slots, skins or meshes, so an attachment set on it changes nothing (nothing is drawn).
namespace Spine
{
    public class Skeleton
    {
        public SkeletonData data;

        public Skeleton(SkeletonData data)
        {
            this.data = data;
        }

        public void SetAttachment(string slotName, string attachmentName)
        {
        }
    }
}

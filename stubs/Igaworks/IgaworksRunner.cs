// Stand-in only (no IGAWorks counterpart): the object on which the IGAWorks stand-in runs its answers on a later frame.
using System.Collections;
using SA.Common.Pattern;

namespace IgaworksUnityAOS
{
    public class IgaworksRunner : Singleton<IgaworksRunner>
    {
        public void Later(System.Action action)
        {
            StartCoroutine(_Later(action));
        }

        private IEnumerator _Later(System.Action action)
        {
            yield return null;
            action();
        }
    }
}

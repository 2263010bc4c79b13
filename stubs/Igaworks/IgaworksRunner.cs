// Stand-in helper of the IGAWorks SDK: a hidden object that runs the SDK's answers on a later frame.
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

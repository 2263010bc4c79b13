// Stand-in for the IGAWorks Android SDK (Adbrix analytics, LiveOps): records its calls; the popup resource arrives on a later frame.
using System.Collections.Generic;

namespace IgaworksUnityAOS
{
    public class IgaworksUnityPluginAOS
    {
        /// <summary>
        /// Every call made to the SDK, in order, e.g. "Adbrix.retention purchase_potion".
        /// </summary>
        public static List<string> Calls = new List<string>();

        public static event System.Action<bool> OnRequestPopupResource;

        public static void InitPlugin()
        {
            Calls.Add("InitPlugin");
        }

        public static class Common
        {
            public static void startSession()
            {
                Calls.Add("Common.startSession");
            }

            public static void endSession()
            {
                Calls.Add("Common.endSession");
            }

            public static void setUserId(string userId)
            {
                Calls.Add("Common.setUserId " + userId);
            }
        }

        public static class Adbrix
        {
            public enum Currency
            {
                KR_KRW,
            }

            public static void retention(string activityName)
            {
                Calls.Add("Adbrix.retention " + activityName);
            }

            public static void purchase(string orderId, string productId, string productName, double price, int quantity, Currency currency, string category)
            {
                Calls.Add(string.Format("Adbrix.purchase {0} {1} {2} {3} {4} {5} {6}", orderId, productId, productName, price, quantity, currency, category));
            }
        }

        public static class LiveOps
        {
            public static void initialize()
            {
                Calls.Add("LiveOps.initialize");
            }

            /// <summary>
            /// The resource arrives on a later frame, so a handler added just after this call hears it.
            /// </summary>
            public static void requestPopupResource()
            {
                Calls.Add("LiveOps.requestPopupResource");
                IgaworksRunner.Instance.Later(() =>
                {
                    if (OnRequestPopupResource != null)
                    {
                        OnRequestPopupResource(true);
                    }
                });
            }

            public static void showPopUp(string spaceKey)
            {
                Calls.Add("LiveOps.showPopUp " + spaceKey);
            }
        }
    }
}

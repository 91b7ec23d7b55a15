/*
 * Reports whether the device has any network route, through one lazily made shared instance; a
 * route only means Unity's reachability is not NotReachable, not that a server answers.
 */
using UnityEngine;

namespace Assets.Scripts.Core.InternalControllers
{
    public class InternetController
    {
        private static InternetController _initiates = null;

        public static InternetController Initiates
        {
            get
            {
                if (_initiates == null)
                {
                    _initiates = new InternetController();
                }

                return _initiates;
            }
        }

        public bool InternetConnetionAvaliable()
        {
            // Wi-Fi, LAN and mobile data all count as available.
            return Application.internetReachability != NetworkReachability.NotReachable;
        }
    }
}

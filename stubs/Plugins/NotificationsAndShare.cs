// Stand-in for the notification and share plugin: local notifications, pop-ups and sharing are
// printed.
using System;

namespace UM
{
    public class UM_NotificationController
    {
        private int _lastId;

        public void CancelAllLocalNotifications()
        {
            Console.WriteLine("[notifications] all local notifications cancelled");
        }

        public int ScheduleLocalNotification(string title, string message, int seconds)
        {
            // Ids run 1, 2, 3 in call order for each instance; nothing is scheduled, so no
            // notification ever appears.
            _lastId++;
            Console.WriteLine("[notifications] #" + _lastId + " in " + seconds + " s: " + title + " " + message);
            return _lastId;
        }

        public void ShowNotificationPoup(string title, string message)
        {
            Console.WriteLine("[notifications] pop-up: " + (string.IsNullOrEmpty(title) ? string.Empty : title + " ") + message);
        }
    }

    public static class UM_ShareUtility
    {
        public static void ShareMedia(string title, string message, UnityEngine.Texture2D texture)
        {
            Console.WriteLine("[share] " + title + ": " + message + (texture == null ? string.Empty : " (with picture)"));
        }
    }
}

// Stand-in for the notification and share plugin: local notifications, pop-ups and sharing are
// printed; the scheduled notifications and the last pop-up are kept for tests to read.
using System;
using System.Collections.Generic;

namespace UM
{
    public class UM_NotificationController
    {
        public class Notification
        {
            public int Id;
            public string Title;
            public string Message;
            public int Seconds;
        }

        public readonly List<Notification> Scheduled = new List<Notification>();
        public string LastPopupTitle;
        public string LastPopupMessage;

        private int _lastId;

        public void CancelAllLocalNotifications()
        {
            Scheduled.Clear();
            Console.WriteLine("[notifications] all local notifications cancelled");
        }

        public int ScheduleLocalNotification(string title, string message, int seconds)
        {
            _lastId++;
            Scheduled.Add(new Notification { Id = _lastId, Title = title, Message = message, Seconds = seconds });
            Console.WriteLine("[notifications] #" + _lastId + " in " + seconds + " s: " + title + " " + message);
            return _lastId;
        }

        public void ShowNotificationPoup(string title, string message)
        {
            LastPopupTitle = title;
            LastPopupMessage = message;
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

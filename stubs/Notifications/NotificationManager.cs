// Stands in for the SimpleAndroidNotifications plugin: a device that records scheduled and cancelled notifications.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon { Message }

    public static class NotificationManager
    {
        public class Notification
        {
            public int Id;
            public TimeSpan Delay;
            public DateTime FireTime;
            public string Title, Message;
            public Color Color;
            public NotificationIcon Icon;
        }

        public static readonly List<Notification> Scheduled = new List<Notification>();
        public static readonly List<int> Cancelled = new List<int>();

        public static int SendWithAppIcon(TimeSpan delay, string title, string message, Color color, NotificationIcon icon)
        {
            var n = new Notification { Id = Scheduled.Count + 1, Delay = delay, FireTime = DateTime.UtcNow + delay, Title = title, Message = message, Color = color, Icon = icon };
            Scheduled.Add(n);
            return n.Id;
        }

        public static void Cancel(int id)
        {
            // Only records the id, and the entry stays in Scheduled; nothing is withdrawn from a
            // device, unlike the plugin.
            Cancelled.Add(id);
        }
    }
}

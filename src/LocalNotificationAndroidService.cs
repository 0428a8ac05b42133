/*
 * Android implementation of LocalNotificationService that forwards register and clear calls to a
 * Java helper object created once per instance. Times are sent as Unix epoch milliseconds.
 */
using UnityEngine;
using System;

public class LocalNotificationAndroidService : LocalNotificationService
{
    AndroidJavaObject notificationHelper;
    public LocalNotificationAndroidService()
    {
        this.notificationHelper = new AndroidJavaObject("com.dorbetor.unity.android.tools.localnotification.LocalNotificationHelper");
    }
    private static readonly DateTime Jan1st1970 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    public override void RegisterLocalNotification(DateTime when, string message)
    {
        this.notificationHelper.Call("registerLocalNotification", new object[] { CurrentTimeMillis(when), message });
    }

    public override void ClearAllLocalNotifications()
    {
        this.notificationHelper.Call("clearAllLocalNotification");
    }

    private static long CurrentTimeMillis(DateTime when)
    {
        // Converts to UTC first, so a Local time is shifted; for example, 1970-01-01 00:00:01 UTC
        // gives 1000.
        return (long)((when.ToUniversalTime() - Jan1st1970).TotalMilliseconds);
    }
}

// Stand-in for the device haptics plug-in: prints the feedback it would play.
using System;

public static class TapticManager
{
    public static void Impact(ImpactFeedback feedback) => Console.WriteLine("TapticManager: impact " + feedback);
    public static void Notification(NotificationFeedback feedback) => Console.WriteLine("TapticManager: notification " + feedback);
}

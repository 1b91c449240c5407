// Stand-in for the NativeAlert plug-in: prints the alert that the device would show.
using System;

namespace NativeAlert
{
    public static class AndroidNativeAlert
    {
        public static void ShowAlert(string title, string message, string button) =>
            Console.WriteLine("Alert: " + title + ": " + message + " [" + button + "]");
    }
}

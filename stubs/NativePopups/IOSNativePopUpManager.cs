// Stand-in for the iOS native pop-up plug-in: prints the pop-up's title and message.
using System;

public static class IOSNativePopUpManager
{
    public static void showMessage(string title, string message)
    {
        Console.WriteLine("[iOS pop-up] " + title + ": " + message);
    }
}

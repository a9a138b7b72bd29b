// Stand-in for the Android native message plug-in: prints the message's title and text.
using System;

public class AndroidMessage
{
    public static void Create(string title, string message)
    {
        Console.WriteLine("[Android message] " + title + ": " + message);
    }
}

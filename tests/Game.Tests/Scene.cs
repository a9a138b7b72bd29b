using System;
using System.IO;
using System.Linq;
using UnityEngine;

// Opens the host's main scene on a fresh data folder and runs host commands, as a player would.
public static class Scene
{
    // The game server the scene points at: this machine, never the fixed address in the code.
    public static string Server = "127.0.0.1:8080";

    public static string Open(string data = null)
    {
        // Resets the engine so nothing carries over from an earlier scene.
        Engine.Reset();
        // A new temp folder means a new island unless a caller passes a folder to reopen.
        data = data ?? Path.Combine(Path.GetTempPath(), "island-" + Guid.NewGuid().ToString("N"));
        MainScene.Open(data, Server);
        // Lets the scene run 5 s so it is loaded before the test acts.
        Engine.Step(5f);
        return data;
    }

    // Runs host command lines and returns what they printed (Debug.Log included).
    public static string Run(params string[] lines)
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            Commands commands = new Commands(output);
            foreach (string line in lines) commands.Run(line);
        }
        finally
        {
            // Restored in finally so a failing command doesn't leave the console redirected.
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public static bool Shown(Component c) { return c.gameObject.activeInHierarchy; }

    // The rows of the message box, half a second on.
    public static string[] Errors()
    {
        // Gives the message rows half a second to appear.
        Run("wait 0.5");
        return MainGame2DUI.Instance().errorMsgBox.tranMsgList.GetComponentsInChildren<MsgRowObj>().Select(r => r.txtMsg.GetText()).ToArray();
    }
}

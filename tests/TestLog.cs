using System;
using System.IO;

internal static class TestLog
{
    /// <summary>What the action writes to the console, Debug.Log included.</summary>
    public static string Logged(Action action)
    {
        var log = new StringWriter();
        var console = Console.Out;
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }
}

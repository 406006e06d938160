using System;
using System.IO;
using System.Threading.Tasks;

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

    /// <summary>Whether the action ends within five seconds. It runs on another thread, so a hang
    /// fails the test instead of stopping the run.</summary>
    public static bool EndsInTime(Action action) => Task.Run(action).Wait(5000);
}

using System;
using System.IO;
using Xunit;

// The engine stand-in holds one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the scene through the example's commands, keeping what the stand-ins print.
public class Play : IDisposable
{
    public readonly string prefs = Path.Combine(Path.GetTempPath(), "bowandarrow-" + Guid.NewGuid() + ".txt");
    public readonly StringWriter printed = new StringWriter();
    readonly TextWriter console = Console.Out;
    public Scene scene;

    public Play(bool online = true, bool introSeen = false)
    {
        Console.SetOut(printed);
        if (introSeen)
        {
            File.WriteAllText(prefs, "BedBirds=0\n");
        }
        Restart();
        scene.Run(online ? "network on" : "network off");
    }

    // A second run of the game on the same device.
    public void Restart() => scene = new Scene(prefs);

    public BowAndArrow bow => scene.bow;

    public string Run(params string[] commands)
    {
        string line = null;
        foreach (string command in commands)
        {
            line = scene.Run(command);
        }
        return line;
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
    }
}

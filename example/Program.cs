using System;

/// <summary>
/// Starts the game and reads one command a line until the input ends. The first argument, if
/// any, is the folder that stands for the device's data path.
/// </summary>
public static class Program
{
    public static void Main(string[] p_args)
    {
        Host.Start(p_args.Length > 0 ? p_args[0] : "save");
        NotificationSystem.Subscribe(new EventLog());
        Console.WriteLine("started: " + Host.Command("state"));
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Console.WriteLine(Host.Command(line));
            }
            catch (NullReferenceException)
            {
                Console.WriteLine("not in this scene: " + line);
            }
        }
    }
}

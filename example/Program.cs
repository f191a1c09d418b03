/*
 * Starts the game through Player with the options, then reads standard input line by line and
 * passes each line's words to Run, printing whatever text it returns. Run turns the words into one
 * Player call or partner action and replies with a newline-ended line or an empty string.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: does the Unity player's part. It loads the menu and turns typed lines into head
/// turns, controller presses and time. Options: --seed N, --bluetooth.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // Without --seed the tick count at start is the seed, so runs differ.
        int seed = Environment.TickCount;
        bool bluetooth = false;
        for (int i = 0; i < args.Length; i++)
        {
            // A --seed with no word after it fails this test and, like any unknown word, ends at
            // the usage line without starting the game.
            if (args[i] == "--seed" && i + 1 < args.Length) seed = int.Parse(args[++i], CultureInfo.InvariantCulture);
            else if (args[i] == "--bluetooth") bluetooth = true;
            else { Console.WriteLine("usage: [--seed N] [--bluetooth]"); return; }
        }

        Player.Start(seed, bluetooth);
        Console.WriteLine("In the menu. Commands: look NAME | look X Y Z | wait SECONDS | click | app | esc | show | partner join | partner leave | partner CALL VALUES | quit");
        string line;
        // Application.Quit sets QuitRequested, so a quit from inside the game ends the loop after
        // the command that caused it; a null line means input has ended.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // Dropping empty entries makes runs of spaces count as one, so look followed by
            // several spaces and Launcher still gives two words.
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (words[0] == "quit") break;
            Console.Write(Run(words));
        }
    }

    static string Run(string[] words)
    {
        float[] numbers = new float[words.Length - 1];
        // numeric stays true only if every word after the command parses as a float, and with no
        // arguments it stays true; for look 0 1 5, numbers is {0, 1, 5}.
        bool numeric = true;
        for (int i = 1; i < words.Length; i++)
            numeric &= float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i - 1]);

        switch (words[0])
        {
            case "look" when words.Length == 4 && numeric:
                Player.Look(new Vector3(numbers[0], numbers[1], numbers[2]));
                return "";
            // With these guards, look 1 2 matches neither look case and falls to unknown, while
            // look 5 takes this case and searches for an object named 5.
            case "look" when words.Length == 2:
                return Player.Look(words[1]) ? "" : "nothing called " + words[1] + " is here\n";
            case "wait" when words.Length == 2 && numeric && numbers[0] >= 0:
                Player.Wait(numbers[0]);
                return "";
            case "click":
                Player.Click();
                return "";
            case "app":
                Player.App();
                return "";
            case "esc":
                Player.Escape();
                return "";
            case "show":
                return Player.Show();
            // join and leave are matched before the general partner case, so those two words alone
            // are never sent as calls.
            case "partner" when words.Length == 2 && words[1] == "join":
                return Player.partner.Join() ? "partner joined\n" : "partner found no host to join\n";
            case "partner" when words.Length == 2 && words[1] == "leave":
                Player.partner.Leave();
                return "partner left\n";
            case "partner" when words.Length > 1:
                if (!Player.partner.joined) return "partner has not joined\n";
                // These are the exceptions that int.Parse and indexing past the words raise, as
                // NetworkCallReceiver.Call does on a call whose values are not whole numbers or
                // are too few; either is reported instead of ending the loop.
                try { Player.partner.Send(string.Join(' ', words, 1, words.Length - 1)); }
                catch (FormatException) { return "the game could not read that call\n"; }
                catch (IndexOutOfRangeException) { return "the game could not read that call\n"; }
                return "";
        }
        return "unknown: " + string.Join(' ', words) + "\n";
    }
}

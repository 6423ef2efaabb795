// The start: runs Ronda's MainActivity on the stand-in Phone, prints its log as it comes, and passes the commands typed
// on standard input to it: screen, tap N, pick N P, back, pause, resume, wait MS, quit.
using System;
using System.Threading;
using StandIn;

var phone = new Phone(args.Length > 0 ? args[0] : "en-US", Console.Out);
try
{
    phone.Launch<Ronda.MainActivity>();
    string ligne;
    while ((ligne = Console.ReadLine()) != null && ligne.Trim() != "quit")
    {
        string[] mots = ligne.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (mots.Length == 0 ? "" : mots[0])
            {
                case "": break;
                case "screen": Console.Write(phone.Screen()); break;
                case "tap": phone.Tap(int.Parse(mots[1])); break;
                case "pick": phone.Pick(int.Parse(mots[1]), int.Parse(mots[2])); break;
                case "back": phone.Back(); break;
                case "pause": phone.Pause(); break;
                case "resume": phone.Resume(); break;
                case "wait": Thread.Sleep(int.Parse(mots[1])); break;
                default: Console.WriteLine("? commands: screen, tap N, pick N P, back, pause, resume, wait MS, quit"); break;
            }
        }
        catch (Exception e) when (e is Refus || e is FormatException || e is IndexOutOfRangeException)
        {
            Console.WriteLine("? " + e.Message);
        }
    }
}
catch (InvalidOperationException) when (phone.Crash != null) { }
phone.Dispose();
return phone.Crash == null ? 0 : 1;

using System;

namespace Example
{
    /// <summary>
    /// Starts the game at scene 0 and plays the actions read from standard input, one a line,
    /// until the input ends, "quit", or the game quits. Progress is kept in wizard.prefs in the
    /// working directory, or in the file named by the first argument.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            Player.Start(args.Length > 0 ? args[0] : "wizard.prefs");
            string line;
            while ((line = Console.ReadLine()) != null && Player.Do(line))
            {
            }
        }
    }
}

using System;

/// <summary>
/// Starts the game at scene 0 and plays the actions read from standard input, one a line.
/// The saved progress is kept in the file named by the first argument (playerprefs.txt if none);
/// a second argument picks the time attack star (StarSmartSurv, StarSurv or Frenzy).
/// </summary>
static class Program {

	static int Main(string[] args) {
		Session.Start(args.Length > 0 ? args[0] : "playerprefs.txt", args.Length > 1 ? args[1] : "StarSmartSurv");
		Console.WriteLine(Session.Screen());
		string line;
		while ((line = Console.ReadLine()) != null) {
			line = line.Trim();
			if (line == "" || line.StartsWith("#"))
				continue;
			Console.WriteLine("> " + line);
			try {
				Console.WriteLine(Session.Do(line));
			} catch (Exception e) {
				Console.WriteLine("error: " + e.Message);
			}
			if (UnityEngine.Host.Quitting)
				break;
		}
		return 0;
	}
}

// The host example: dotnet run --project Host -- [PREFS_FILE] [STATS_URL], then commands on stdin.
using System;

public static class Program
{
	public static void Main(string[] args)
	{
		Game.Start(args.Length > 0 ? args[0] : "playerprefs.txt",
			args.Length > 1 ? args[1] : "http://127.0.0.1:8080/FC-Correo/Tarita_send.php");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			int comment = line.IndexOf('#');
			line = (comment < 0 ? line : line.Substring(0, comment)).Trim();
			if (line.Length == 0) continue;
			Console.WriteLine("> " + line);
			if (!Game.Run(line)) return;
		}
	}
}

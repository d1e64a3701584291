using System;

// Starts the game at the logo scene and runs the typed commands (see README.md).
// Options: --prefs FILE (the saved data, default playerprefs.txt), --touch (touch support on).
public static class Program {
	public static void Main(string[] args){
		string prefs = "playerprefs.txt";
		bool touch = false;
		for(int i = 0; i < args.Length; i++){
			if(args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
			else if(args[i] == "--touch") touch = true;
		}
		Console.Write(Host.Boot(prefs, touch));
		string line;
		while((line = Console.ReadLine()) != null){
			if(line.Trim() == "quit") break;
			Console.Write(Host.Run(line));
		}
		Host.Quit();
	}
}

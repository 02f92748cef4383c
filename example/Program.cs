// The program's start: a fresh game, then one command a line from the file named as the argument
// or from standard input.
using System;
using System.Collections.Generic;
using System.IO;

public static class Program
{
	public static void Main(string[] args)
	{
		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		Host host = new Host();
		string line;
		while ((line = input.ReadLine()) != null) host.Exec(line);
	}
}

// Runs a command script through the example's host, as `dotnet run --project example` does.
using System.Collections.Generic;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	// From the start into stage 1, its tutorial page closed and its opening pan over.
	public const string ToStage = "wait 3\ntap 640 400\nwait 1\ntap 110 240\nwait 1\ntap 640 500\nwait 5\n";

	// A fresh game fed these commands (one a line); what it printed, the echoed commands included.
	public static Host Run(string script, Host host = null)
	{
		host = host ?? new Host();
		host.Run(script.Split('\n'));
		return host;
	}

	// What the last run of the command printed, up to the next command.
	public static List<string> After(this Host host, string command)
	{
		int i = host.Output.LastIndexOf("> " + command);
		return host.Output.Skip(i + 1).TakeWhile(l => !l.StartsWith("> ")).ToList();
	}

	// Everything printed since the last run of the command.
	public static List<string> Since(this Host host, string command)
	{
		return host.Output.Skip(host.Output.LastIndexOf("> " + command) + 1).ToList();
	}

	// The lines of the last `screen`.
	public static List<string> Screen(this Host host) { return host.After("screen"); }
}

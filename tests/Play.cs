// Runs a command script through the example's host, as `dotnet run --project example` does.
using System.Collections.Generic;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	// A fresh game fed these commands (one a line); what it printed, the echoed commands included.
	public static Host Run(string script, Host host = null)
	{
		host = host ?? new Host();
		host.Run(script.Split('\n'));
		return host;
	}

	// The lines printed after the last echo of the command.
	public static List<string> After(this Host host, string command)
	{
		int i = host.Output.LastIndexOf("> " + command);
		return host.Output.Skip(i + 1).ToList();
	}

	// The lines of the last `screen`.
	public static List<string> Screen(this Host host)
	{
		return host.After("screen").TakeWhile(l => !l.StartsWith("> ")).ToList();
	}
}

using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// One test a job of JOBS.md, through the scenes and typed lines of the console start.
public class JobTests {
	StringWriter output = new StringWriter ();

	public JobTests () {
		Console.SetOut (output);
		Console.SetError (output);
		Preferences.Instance.RateUs = 1;
		Preferences.Instance.LevelUnlock = 1;
		Program.Start ();
	}

	static void Run (params string[] lines) {
		foreach (string line in lines) Program.Run (line);
	}
	static bool Sees (string name) { return Program.Screen ().Split (' ').Contains (name); }
	bool Printed (string text) { return output.ToString ().Contains (text); }

	[Fact]
	public void Job01_OpeningTheMenu () {
		Preferences.Instance.Score = 9;
		Preferences.Instance.RateUs = 3;
		Program.Start ();
		Run ("wait 1");
		Assert.Equal (0, Preferences.Instance.Score);
		Assert.Equal (4, Preferences.Instance.RateUs);
		Assert.True (Sees ("rateUsDialog") && Sees ("dialogBg"));
		Assert.False (Sees ("play") || Sees ("reset") || Sees ("moreGames"));
		Assert.True (Printed ("[banner shows]") && Printed ("[ad 0 shows]"));
	}
}

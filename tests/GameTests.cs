/*
 * Runs the built example as its own process for each test, writes a newline-joined command script
 * to its standard input and reads back every output line. Every command but exit prints one status
 * line, and log lines come before it, so each assertion picks a command's line by index, counting
 * the four commands inside Start and inside each Throw.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// Each test plays one game: the built example as its own process, fed a command script.
/// </summary>
public class GameTests
{
	/// <summary>
	/// The first play opens the names panel, and the second starts the game once both names are
	/// set.
	/// </summary>
	private const string Start = "play\nname 1 Ann\nname 2 Bob\nplay";

	/// <summary>
	/// Each throw is four commands and so four lines; the 4 s wait outlasts the border delays the
	/// tests expect.
	/// </summary>
	private static string Throw(int pins, string border = "End") => $"release\nknock {pins}\nenter {border}\nwait 4";

	private static string[] Play(params string[] commands)
	{
		var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true
		};
		using var process = Process.Start(start);
		process.StandardInput.Write(string.Join("\n", commands) + "\n");
		// Closing input makes ReadLine return null, which ends the read loop; output is read to
		// the end before waiting, so a full pipe cannot stall both processes.
		process.StandardInput.Close();
		var lines = process.StandardOutput.ReadToEnd().Split('\n', StringSplitOptions.RemoveEmptyEntries);
		process.WaitForExit();
		return lines;
	}

	[Fact]
	public void MenuOpensNamesThenHidesAndShowsNames()
	{
		var lines = Play(Start);
		Assert.Contains("| names panel |", lines[0]);
		Assert.StartsWith("*Ann : 0 | Bob : 0 | tour 1 |  | hidden |", lines[3]);
	}

	[Fact]
	public void ExitEndsTheProgram()
	{
		Assert.Empty(Play("exit", "play"));
	}

	[Fact]
	public void ThrowLiftsDragsAndCameraFollowsUntilStopBorder()
	{
		var lines = Play(Start, "grab", "drag 10 4", "release", "enter CameraStopFollow", "wait 5", "grab", "drag 0 4");
		Assert.EndsWith("camera (0.00, 1.00, -2.00) | ball (0.00, 2.00, 0.00)", lines[4]);
		Assert.EndsWith("camera (0.00, 1.00, -2.00) | ball (0.90, 2.00, 2.00)", lines[5]);
		Assert.Contains("| speed (20.00, 0.00, 20.00) |", lines[6]);
		Assert.EndsWith("camera (0.90, 1.00, 0.50) | ball (0.90, 2.00, 2.00)", lines[6]);
		Assert.Equal(lines[6], lines[8]);
		Assert.EndsWith("camera (0.90, 1.00, 0.50) | ball (0.90, 2.00, 4.00)", lines[10]);
	}

	[Fact]
	public void EachKnockedPinScoresOnceARack()
	{
		// A knock of 10 after a knock of 3 reaches only the 7 pins left, so the score is 10, not
		// 13.
		var lines = Play(Start, "release", "knock 3", "knock 10");
		Assert.StartsWith("*Ann : 3 |", lines[5]);
		Assert.StartsWith("*Ann : 10 |", lines[6]);
	}

	[Fact]
	public void BordersEndTheThrowAfterTheirDelay()
	{
		var lines = Play(Start, "grab", "drag 0 4", "release", "enter End", "wait 3.5", "wait 0.5",
			"release", "enter FailBoarder", "wait 1.5", "wait 0.5");
		Assert.EndsWith("ball (0.00, 2.00, 2.00)", lines[8]);
		Assert.EndsWith("camera (0.00, 1.00, -2.00) | ball (0.00, 0.00, 0.00)", lines[9]);
		Assert.StartsWith("*Ann", lines[12]);
		Assert.StartsWith("Ann : 0 | *Bob", lines[13]);
	}

	[Fact]
	public void FrameHidesKnockedPinsThenPassesTheTurnAndTheTour()
	{
		var lines = Play(Start, Throw(3), Throw(10), Throw(4), Throw(0), Throw(10));
		Assert.StartsWith("*Ann : 3 | Bob : 0 | tour 1 |", lines[7]);
		Assert.StartsWith("Ann : 10 | *Bob : 0 | tour 1 |", lines[11]);
		Assert.StartsWith("*Ann : 10 | Bob : 4 | tour 2 |", lines[19]);
		Assert.StartsWith("*Ann : 20 |", lines[21]);
	}

	[Fact]
	public void StrikeShowsForASecondAddsTenAndPassesTheTurn()
	{
		// Ten pins plus ten more give 20; the text is expected to last past 0.5 s and be gone by 1
		// s.
		var lines = Play(Start, Throw(10), "wait 0.5", "wait 0.5");
		Assert.StartsWith("Ann : 20 | *Bob : 0 | tour 1 | STRIKE!!! |", lines[7]);
		Assert.Contains("| STRIKE!!! |", lines[8]);
		Assert.Contains("| tour 1 |  |", lines[9]);
	}

	[Theory]
	[InlineData(1, "Ann : win !!!")]
	[InlineData(0, "Draw !!!")]
	public void GameEndsAfterTheTenthTour(int pins, string result)
	{
		// Ann throws twice and then Bob throws twice, so one pin per tour gives Ann 10 to 0.
		var tour = string.Join("\n", Throw(pins), Throw(0), Throw(0), Throw(0));
		var lines = Play(new[] { Start }.Concat(Enumerable.Repeat(tour, 10)).ToArray());
		Assert.Contains("| hidden |", lines[^2]);
		Assert.Contains($"| {result} |", lines[^1]);
	}

	[Fact]
	public void SpaceResetsBallCameraAndPinsButNotScoresAndALogs()
	{
		var lines = Play(Start, "grab", "drag 0 4", "release", "knock 3", "key space", "knock 10", "key a");
		Assert.StartsWith("*Ann : 3 |", lines[8]);
		Assert.EndsWith("camera (0.00, 1.00, -2.00) | ball (0.00, 0.00, 0.00)", lines[8]);
		Assert.StartsWith("*Ann : 13 |", lines[9]);
		Assert.Equal("Ann have : 13 points   >> 1", lines[10]);
	}

	[Fact]
	public void ResetSetsTheTourBackToOne()
	{
		var lines = Play(Start, Throw(0), Throw(0), Throw(0), Throw(0), "reset");
		Assert.Contains("| tour 2 |", lines[^2]);
		Assert.Contains("| tour 1 |", lines[^1]);
	}

	[Theory]
	[InlineData(3, 7, true)]
	[InlineData(3, 5, false)]
	[InlineData(0, 10, true)]
	public void SpareOnlyWhenTheRackIsCleared(int first, int second, bool spare)
	{
		var lines = Play(Start, Throw(first), Throw(second));
		Assert.Equal(spare, lines[^1].Contains("| SPARE!!! |"));
	}
}

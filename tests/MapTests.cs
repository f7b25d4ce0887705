/*
 * Runs the map entry point with map-variable arguments and checks the printed map and trigger
 * calls. Run swaps Console.Out for a StringWriter and restores it in finally, even if Main throws,
 * so each test reads only its own run's text. Effects print with their trigger's name as a prefix,
 * so an assertion also checks which trigger an effect was placed in.
 */
using System;
using System.IO;
using Xunit;

public class MapTests
{
	// The host's start with these map variables; returns what it printed.
	private static string Run(params string[] args) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { MapLib.RandomMap.Main(args); } finally { Console.SetOut(console); }
		return output.ToString();
	}

	// Map building
	[Fact]
	public void BuildsMapFromScenarioFile() {
		string output = Run("scenarioFile=quest.scn");
		foreach (string line in new[] { "Scenario quest.scn", "Terrain Roman Country", "Constraint quest target constraint: questTargets 30",
				"Constraint avoidNuggets: nuggets 5", "PlaceExternalObjects questTargets 0" }) {
			Assert.Contains(line, output);
		}
		// TrimEnd drops the newline that WriteLine adds, so this passes only if the final status
		// line is the last thing printed.
		Assert.EndsWith("Status 1: Done.", output.TrimEnd());
	}

	[Fact]
	public void RefusesToBuildWithoutScenarioFile() {
		// Nothing after the equals sign gives an empty scenarioFile, which must stop the build
		// before any scenario load or trigger.
		string output = Run("scenarioFile=");
		Assert.EndsWith("Status 1: Failed to load. Invalid scenarioFile.", output.TrimEnd());
		Assert.DoesNotContain("Scenario", output);
		Assert.DoesNotContain("Trigger", output);
	}

	// Training, ages and difficulty
	[Fact]
	public void CutsTrainTimeForMainAndCoopPlayers() {
		string output = Run("scenarioFile=quest.scn", "CoopPlayerID=2");
		foreach (int player in new[] { 1, 2 }) {
			// Player 1 and player 2 both get civ 1's units here: infantry and archery drop by 7,
			// while cavalry, special and siege drop by 12.
			foreach (string cut in new[] { "Hoplite, -7", "Pikeman, -7", "Archer, -7", "Horseman, -12", "Elephant, -12", "Catapult, -12" }) {
				Assert.Contains($"UtilsGT: ModifyTrainTime({player}, {cut})", output);
			}
		}
	}

	[Fact]
	public void ForcesMainPlayerToAge4() {
		string output = Run("scenarioFile=quest.scn");
		foreach (int tech in new[] { 1101, 1102, 1103, 1104 }) {
			Assert.Contains($"Force_Age_4_P1: SetTechStatus(1, {tech}, 2)", output);
		}
	}

	[Fact]
	public void EliteGivesOnlyComputerPlayersEliteTech() {
		string output = Run("scenarioFile=quest.scn", "bIsELITE=true");
		Assert.Contains("QuestDifficulty: SetTechStatus(3, 2002, 2)", output);
		// Players 1 and 2 are human and player 3 is a computer, so only player 3 gets tech 2002.
		Assert.DoesNotContain("QuestDifficulty: SetTechStatus(1,", output);
		Assert.DoesNotContain("QuestDifficulty: SetTechStatus(2,", output);
		Assert.DoesNotContain("2001", output);
		Assert.DoesNotContain("2003", output);
	}

	// Players of the triggers
	[Fact]
	public void ReduceTrainTimeGoesToMainPlayer() {
		Assert.Contains("ReduceTrainTime: SetTechStatus(2, 1387, 2)", Run("scenarioFile=quest.scn", "MainPlayerID=2"));
	}

	[Fact]
	public void ForcesCoopPartnerToAge4OnlyWhenHuman() {
		string output = Run("scenarioFile=quest.scn", "CoopPlayerID=2");
		// Player 2 plays civ 2, hence techs 1201 to 1204.
		foreach (int tech in new[] { 1201, 1202, 1203, 1204 }) {
			Assert.Contains($"Force_Age_4_P2: SetTechStatus(2, {tech}, 2)", output);
		}
		Assert.Contains("CoopPlayerID:[2]", output);
		// Player 3 is a computer, so with it as the coop partner neither its age trigger nor the
		// coop info line appears.
		output = Run("scenarioFile=quest.scn", "CoopPlayerID=3");
		Assert.DoesNotContain("Force_Age_4_P3", output);
		Assert.DoesNotContain("CoopPlayerID:", output);
	}
}

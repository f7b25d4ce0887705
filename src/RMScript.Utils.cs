/*
 * Holds per-civ tables of military unit names and age tech IDs, getters that read them, and
 * helpers that issue trigger effects through the map library. UtilsGT_PreInit must run before any
 * UtilsCH_ getter, because the tables stay null until it fills them. UtilsGT_Init opens the
 * UtilsGT trigger, so effects issued after it, such as train-time changes, are recorded under that
 * name. CommonMapSetup opens its own QuestDifficulty trigger for the difficulty techs.
 */
using MapLib;

public partial class RMScript
{
	private bool _bIsRepeat, _bIsElite, _bIsLegendary, _isMapCoop;
	private int _mainPlayerId, _coopPlayerId;

	// By civ: units of each military class, and age techs 1 to 4.
	private string[][][] _civUnits;
	private int[][] _civAgeTechs;

	// Quest difficulty techs, one per flag.
	private const int RepeatTechId = 2001, EliteTechId = 2002, LegendaryTechId = 2003;

	private void UtilsGT_PreInit() {
		// Index 0 is null so a civ ID indexes directly, and civ 0 or an unlisted civ fails. The
		// inner order is infantry, archery, cavalry, special, siege, which matches getter indices
		// 0 to 4.
		_civUnits = new[] { null,
			new[] { new[] { "Hoplite", "Pikeman" }, new[] { "Archer" }, new[] { "Horseman" }, new[] { "Elephant" }, new[] { "Catapult" } },
			new[] { new[] { "Swordsman" }, new[] { "Slinger" }, new[] { "Chariot" }, new[] { "Camel" }, new[] { "Ram" } } };
		_civAgeTechs = new[] { null, new[] { 1101, 1102, 1103, 1104 }, new[] { 1201, 1202, 1203, 1204 } };
	}
	private void UtilsGT_Init() {
		CreateTrigger("UtilsGT", true, true);
	}

	private string[] UtilsCH_GetInfantryMilitaryUnits(int civ) { return _civUnits[civ][0]; }
	private string[] UtilsCH_GetArcheryMilitaryUnits(int civ) { return _civUnits[civ][1]; }
	private string[] UtilsCH_GetCavalryMilitaryUnits(int civ) { return _civUnits[civ][2]; }
	private string[] UtilsCH_GetSpecialMilitaryUnits(int civ) { return _civUnits[civ][3]; }
	private string[] UtilsCH_GetSiegeMilitaryUnits(int civ) { return _civUnits[civ][4]; }
	/// <summary>
	/// Age is 1-based: for civ 2, age 4 reads index 3, giving 1204.
	/// </summary>
	private int UtilsCH_GetAgeTechID(int playerId, int age) {
		return _civAgeTechs[RandomMap.GetPlayerCiv(playerId)][age - 1];
	}

	private void UtilsCT_ModifyUnitTrainTime(int playerId, string[] units, float seconds) {
		foreach (string unit in units) {
			TriggerEffect_ModifyTrainTime(playerId, unit, seconds);
		}
	}

	// Each flag that is on gives every computer player its tech.
	private void CommonMapSetup(bool isRepeat, bool isElite, bool isLegendary) {
		CreateTrigger("QuestDifficulty", true, true);
		// Player IDs run from 1 up to GetNumberPlayers inclusive, and human players are skipped,
		// so every flag affects computer players only.
		for (int p = 1; p <= RandomMap.GetNumberPlayers(); p++) {
			if (RandomMap.IsPlayerHuman(p)) continue;
			if (isRepeat) TriggerEffect_SetTechStatus(p, RepeatTechId, 2);
			if (isElite) TriggerEffect_SetTechStatus(p, EliteTechId, 2);
			if (isLegendary) TriggerEffect_SetTechStatus(p, LegendaryTechId, 2);
		}
	}
}

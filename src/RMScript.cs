/*
 * Builds the map from a scenario file named in a map variable, then changes both players' unit
 * training times and per-player tech status through triggers. Main reads the repeat, elite and
 * legendary flags and the player IDs into fields that PostInitSetup later uses for logging,
 * CommonMapSetup and per-player setup. Order matters: the scenario is loaded before objects are
 * placed and utilities are initialized, and player setup runs last.
 */
using MapLib;
using RMS;

public partial class RMScript : MapLib.RandomMap
{
    public override void Main()
    {
		// Start Utils
		UtilsGT_PreInit();
		
		RandomMap.SetStatusText("", 0.01f);
		_bIsRepeat = RandomMap.VariableGet("IsREPEAT", false);
		_bIsElite  = RandomMap.VariableGet("bIsELITE", false);
		_bIsLegendary = RandomMap.VariableGet("IsLEGENDARY", false);
		string fileName = RandomMap.VariableGet("scenarioFile", "");
		// A null or empty scenario name ends Main before any terrain, trigger or player setup,
		// with a failure message at full status progress.
		if (fileName == null || fileName.Length == 0) {
			RandomMap.SetStatusText("Failed to load. Invalid scenarioFile.", 1f);
			return;
		}
		PreInitSetup();
		this.GetTerrain("Roman Country");

		RandomMap.InitializeFromScenario(fileName);
		RandomMap.SetSkipBeautify(true);
		Class protectClass = new Class("questTargets");
		Class avoidNuggets = new Class("nuggets");
		
        // -1 means the variable was not set, so the main player falls back to ID 1.
        _mainPlayerId = RandomMap.VariableGet("MainPlayerID", -1);
		if(_mainPlayerId == -1) {
			RandomMap.Info("No MainPlayerID specified, defaulting to 1");
			_mainPlayerId=1;
		}
		_coopPlayerId = RandomMap.VariableGet("CoopPlayerID", -1);
		// Co-op needs both a given ID and a human in that slot; for example, CoopPlayerID 2 held
		// by a computer player gives false, so PostInitSetup skips the co-op log fields and
		// SetupCoopPlayer.
		_isMapCoop=_coopPlayerId!=-1 && RandomMap.IsPlayerHuman(_coopPlayerId);

		CreateTrigger("ReduceTrainTime", true, true);
		TriggerEffect_SetTechStatus(_mainPlayerId, 1387, 2);

		CreateTrigger("ReduceTrainTime2", true, true);
		TriggerEffect_SetTechStatus(_coopPlayerId, 1387, 2);

		new ClassDistanceConstraint("quest target constraint", protectClass, 30f);
		new ClassDistanceConstraint("avoidNuggets", avoidNuggets, 5f);

		PlaceExternalObjects(protectClass, 0f);

		// Custom Etruscan Map settings		
		
		UtilsGT_Init();
		
		// Infantry and archery units get a -7 change, while cavalry, special and siege units get
		// -12.
		UtilsCT_ModifyUnitTrainTime(_mainPlayerId, UtilsCH_GetInfantryMilitaryUnits(1), -7f);
		UtilsCT_ModifyUnitTrainTime(_mainPlayerId, UtilsCH_GetArcheryMilitaryUnits(1), -7f);
		UtilsCT_ModifyUnitTrainTime(_mainPlayerId, UtilsCH_GetCavalryMilitaryUnits(1), -12f);
		UtilsCT_ModifyUnitTrainTime(_mainPlayerId, UtilsCH_GetSpecialMilitaryUnits(1), -12f);
		UtilsCT_ModifyUnitTrainTime(_mainPlayerId, UtilsCH_GetSiegeMilitaryUnits(1), -12f);
		
		UtilsCT_ModifyUnitTrainTime(_coopPlayerId, UtilsCH_GetInfantryMilitaryUnits(1), -7f);
		UtilsCT_ModifyUnitTrainTime(_coopPlayerId, UtilsCH_GetArcheryMilitaryUnits(1), -7f);
		UtilsCT_ModifyUnitTrainTime(_coopPlayerId, UtilsCH_GetCavalryMilitaryUnits(1), -12f);
		UtilsCT_ModifyUnitTrainTime(_coopPlayerId, UtilsCH_GetSpecialMilitaryUnits(1), -12f);
		UtilsCT_ModifyUnitTrainTime(_coopPlayerId, UtilsCH_GetSiegeMilitaryUnits(1), -12f);

		PostInitSetup();
				
		RandomMap.SetStatusText("Done.", 1f);
    }

	private void PreInitSetup() {
		
	}
	private void PostInitSetup() {

		if(_isMapCoop) {
			RandomMap.Info("MAP SETTINGS: bIsREPEAT:["+_bIsRepeat+"], bIsELITE:["+_bIsElite+"], bIsLEGENDARY:["+_bIsLegendary+"], region:["+region+"], MainPlayerID:["+_mainPlayerId+"], CoopPlayerID:["+_coopPlayerId+"]");
		} else {
			RandomMap.Info("MAP SETTINGS: bIsREPEAT:["+_bIsRepeat+"], bIsELITE:["+_bIsElite+"], bIsLEGENDARY:["+_bIsLegendary+"], region:["+region+"], MainPlayerID:["+_mainPlayerId+"]");
		}
		
		// Gets the flags Main read at start, so PostInitSetup must run after those reads.
		CommonMapSetup(_bIsRepeat, _bIsElite, _bIsLegendary);

		SetupHumanPlayer(_mainPlayerId);
		if(_isMapCoop) {
			SetupCoopPlayer(_coopPlayerId);
		}
	}
	
	private void SetupHumanPlayer(int playerId) {
		// The player ID is added to the trigger name so each player's trigger is distinct, for
		// example "Force_Age_4_P1" for player 1.
		CreateTrigger("Force_Age_4_P" + playerId, true, true, false, 4, false, false);
		TriggerEffect_SetTechStatus(playerId, UtilsCH_GetAgeTechID(playerId,1), 2);
		TriggerEffect_SetTechStatus(playerId, UtilsCH_GetAgeTechID(playerId,2), 2);
		TriggerEffect_SetTechStatus(playerId, UtilsCH_GetAgeTechID(playerId,3), 2);
		TriggerEffect_SetTechStatus(playerId, UtilsCH_GetAgeTechID(playerId,4), 2);
	}
	private void SetupCoopPlayer(int playerId) {
		// Same steps as SetupHumanPlayer, used only when _isMapCoop is true.
		CreateTrigger("Force_Age_4_P" + playerId, true, true, false, 4, false, false);
	
		TriggerEffect_SetTechStatus(playerId, UtilsCH_GetAgeTechID(playerId,1), 2);
		TriggerEffect_SetTechStatus(playerId, UtilsCH_GetAgeTechID(playerId,2), 2);
		TriggerEffect_SetTechStatus(playerId, UtilsCH_GetAgeTechID(playerId,3), 2);
		TriggerEffect_SetTechStatus(playerId, UtilsCH_GetAgeTechID(playerId,4), 2);
	}
}

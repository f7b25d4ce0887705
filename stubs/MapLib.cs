// Stand-in for the game's map library (MapLib, RMS), not rebuilt here: it keeps the map variables
// and a fixed lobby, and prints each call but the lobby and variable reads, so a run shows the map
// the script asked for.
using System;
using System.Collections.Generic;

namespace RMS {
	public class Class {
		public string Name;
		public Class(string name) { Name = name; }
	}
	public class ClassDistanceConstraint {
		// Creating one registers it with the map, here as a printed line.
		public ClassDistanceConstraint(string name, Class c, float distance) { Console.WriteLine($"Constraint {name}: {c.Name} {distance}"); }
	}
}

namespace MapLib {
	public abstract class RandomMap {
		private static Dictionary<string, string> _variables;
		// Lobby by player ID: 1 and 2 human, 3 a computer; civs 1, 2 and 1.
		private static readonly int[] _civs = { 0, 1, 2, 1 };
		private static readonly bool[] _humans = { false, true, true, false };
		private static string _trigger;
		protected string region;

		public abstract void Main();

		// The host's part: map variables in, RMScript created, Main() called.
		public static void Main(string[] args) {
			_variables = new Dictionary<string, string>();
			foreach (string arg in args) {
				int i = arg.IndexOf('=');
				_variables[arg.Substring(0, i)] = arg.Substring(i + 1);
			}
			new RMScript().Main();
		}

		public static T VariableGet<T>(string name, T defaultValue) {
			return _variables.TryGetValue(name, out string value) ? (T)Convert.ChangeType(value, typeof(T)) : defaultValue;
		}
		public static void SetStatusText(string text, float progress) { Console.WriteLine($"Status {progress}: {text}"); }
		public static void Info(string text) { Console.WriteLine("Info: " + text); }
		public static void InitializeFromScenario(string fileName) { Console.WriteLine("Scenario " + fileName); }
		public static void SetSkipBeautify(bool skip) { Console.WriteLine("SkipBeautify " + skip); }
		public static bool IsPlayerHuman(int playerId) { return _humans[playerId]; }
		public static int GetPlayerCiv(int playerId) { return _civs[playerId]; }
		public static int GetNumberPlayers() { return _civs.Length - 1; }

		public void GetTerrain(string regionName) {
			region = regionName;
			Console.WriteLine("Terrain " + regionName);
		}
		public void PlaceExternalObjects(RMS.Class c, float distance) { Console.WriteLine($"PlaceExternalObjects {c.Name} {distance}"); }

		// The new trigger is the current one; each effect goes into it and is printed with its name.
		public void CreateTrigger(string name, bool active, bool runImmediately, bool loop = false, int priority = 0, bool flagA = false, bool flagB = false) {
			_trigger = name;
			Console.WriteLine($"Trigger {name} ({active}, {runImmediately}, {loop}, {priority})");
		}
		public void TriggerEffect_SetTechStatus(int playerId, int techId, int status) { Effect($"SetTechStatus({playerId}, {techId}, {status})"); }
		public void TriggerEffect_ModifyTrainTime(int playerId, string protoUnit, float seconds) { Effect($"ModifyTrainTime({playerId}, {protoUnit}, {seconds})"); }
		private static void Effect(string text) { Console.WriteLine($"  {_trigger}: {text}"); }
	}
}

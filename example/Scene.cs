// The scene set-up and the input of the start, shared with the tests.
using System;
using System.IO;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Example
{
	public static class Scene
	{
		/// <summary>Sets the data folder and builds the scene's root objects (the start issue fills them in).</summary>
		public static void SetUp(string dataFolder)
		{
			Engine.Reset();
			Engine.SetDataFolder(Path.GetFullPath(dataFolder));
			Engine.Step(Engine.FrameSeconds);
		}

		/// <summary>
		/// Delivers one input line: `wait N` steps N seconds; `Target Method [argument]` sends the
		/// method to the target like a click (target: an active object's name or path, or
		/// `ComponentType#n`, the n-th active object carrying that component), then steps one second.
		/// Returns an error text, or null.
		/// </summary>
		public static string Deliver(string line)
		{
			string[] parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (parts[0] == "wait" && parts.Length > 1) {
				Engine.Step(float.Parse(parts[1], CultureInfo.InvariantCulture));
				return null;
			}
			if (parts.Length < 2) return "input: expected `Target Method [argument]`: " + line;
			GameObject target = FindTarget(parts[0]);
			if (target == null) return "input: no active object " + parts[0];
			string argument = parts.Length > 2 ? parts[2] : null;
			if (argument == null) target.SendMessage(parts[1], SendMessageOptions.RequireReceiver);
			else target.SendMessage(parts[1], Convert(target, parts[1], argument), SendMessageOptions.RequireReceiver);
			Engine.Step(1f);
			return null;
		}

		static GameObject FindTarget(string name)
		{
			int hash = name.LastIndexOf('#');
			if (hash < 0) return GameObject.Find(name);
			string typeName = name.Substring(0, hash);
			int n = int.Parse(name.Substring(hash + 1), CultureInfo.InvariantCulture);
			var carriers = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>()
				.Where(c => c.GetType().Name == typeName && c.gameObject.activeInHierarchy)
				.Select(c => c.gameObject).Distinct().ToList();
			return n >= 1 && n <= carriers.Count ? carriers[n - 1] : null;
		}

		// The argument converted to the type of the method's one parameter.
		static object Convert(GameObject target, string method, string argument)
		{
			foreach (var component in target.GetComponents<MonoBehaviour>()) {
				for (Type t = component.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
					MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == 1);
					if (m == null) continue;
					Type p = m.GetParameters()[0].ParameterType;
					return p.IsEnum ? Enum.Parse(p, argument) : System.Convert.ChangeType(argument, p, CultureInfo.InvariantCulture);
				}
			}
			return argument;
		}

		/// <summary>The end line, read through StaticDataManager: name, mission, wave, coins, diamonds, cubes.</summary>
		public static string Summary()
		{
			var profile = StaticDataManager.getInstance().GetGameProfile();
			if (profile == null) return "no profile";
			return string.Format(CultureInfo.InvariantCulture, "name={0} mission={1} wave={2} coins={3} diamonds={4} cubes={5}",
				profile.getUserDisplayName(), (double)profile.getUserCurrentMissionId(), (double)profile.getUserCurrentMissionWave(),
				(double)profile.getUserCoins(), (double)profile.getUserDiamond(), (double)profile.getUserCoinExpo());
		}
	}
}

// The scene set-up and the input of the start, shared with the tests.
using System;
using System.IO;
using System.Globalization;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Example
{
	public static class Scene
	{
		/// <summary>
		/// Sets the data folder and builds the scene: the root objects the code finds by name, the
		/// managers it reaches through GetInstance, the screen (the view Scene/BigUI, inactive), and
		/// Background3D with MissionManager last; then steps one frame, so MissionManager.Start
		/// begins the game (the saved game, else the welcome page), and sends OnApplicationFocus(true).
		/// </summary>
		public static void SetUp(string dataFolder)
		{
			Engine.Reset();
			Engine.SetDataFolder(Path.GetFullPath(dataFolder));
			// The URL shortener (CommunityManager) is this machine unless its setting says otherwise.
			if (Environment.GetEnvironmentVariable("URL_SHORTENER_HOST") == null) Environment.SetEnvironmentVariable("URL_SHORTENER_HOST", "127.0.0.1");
			// A fresh process starts with no listeners waiting for the game's start.
			MissionManager.startGameListener.Clear();
			MissionManager.postReadyListener.Clear();

			// Every object is built inactive with its components, the references that must be one
			// particular object are set, the other inspector references get their placeholders,
			// and then the roots wake in order: the scene's objects first, Background3D (with
			// MissionManager, whose Start begins the game) last. BigUI stays inactive until
			// MissionManager.StartMission2 turns it on.
			Engine.AutoFillReferences = false;
			var roots = new List<GameObject>();
			GameObject Root(string name, params Type[] components)
			{
				GameObject go = New(name, null, components);
				roots.Add(go);
				return go;
			}

			GameObject mainCamera = Root("Main Camera", typeof(Camera), typeof(AssemblyCSharp.BattleManager), typeof(Colorful.RadialBlur), typeof(AdsManager));
			mainCamera.tag = "MainCamera";
			Root("Menu Camera", typeof(Camera), typeof(TouchScreenHandler));
			Root("ParticleCamera", typeof(Camera), typeof(TouchScreenHandler));
			Root("CameraGroup");
			GameObject scene3D = Root("3DScene");
			New("HeroPlaceHolder", scene3D);
			// The two hero models (BattleManager keeps the profile's one): the animated body is the
			// model's ladyWarrior; WarriorOrLady is 1 for the girl.
			var heroes = new[] { Hero(Root("Blade_Warrior_Main"), 0), Hero(Root("Akane_phoenix"), 1) };
			// The tap area's long press: the guesturer reports to BattleManager, the ring charges.
			Root("TapAttackLongPress", typeof(AssemblyCSharp.LongPressGuesturer), typeof(LongPressMovingBar))
				.GetComponent<AssemblyCSharp.LongPressGuesturer>().listener = mainCamera;
			Root("IconSenor");
			Helpers(Root("CharacterHelpers", typeof(AssemblyCSharp.HeroHelperManager)));
			// The combo effects (KillNowEffect plays the eighth).
			GameObject comboEffects = Root("ComboEffectPlacement", typeof(ComboEffectPlacement));
			comboEffects.GetComponent<ComboEffectPlacement>().attackEffect = Pool<ParticleSystem>(comboEffects, "AttackEffect", 8);

			Root("SaveDataManager", typeof(AssemblyCSharp.SaveDataManager));
			GameObject sound = Root("SoundFXManager", typeof(AssemblyCSharp.SoundFXManager));
			// The sound banks: five blank clips in each clip list (the code picks some by index, the
			// attack voices from the first five) and two sources in each source pool.
			foreach (FieldInfo f in typeof(AssemblyCSharp.SoundFXManager).GetFields()) {
				if (f.FieldType == typeof(AudioClip[]))
					f.SetValue(sound.GetComponent<AssemblyCSharp.SoundFXManager>(), Enumerable.Range(1, 5).Select(i => new AudioClip { name = f.Name + i }).ToArray());
				else if (f.FieldType == typeof(AudioSource[]))
					f.SetValue(sound.GetComponent<AssemblyCSharp.SoundFXManager>(), Pool<AudioSource>(sound, f.Name, 2));
			}
			Root("MissionBoard", typeof(MissionBoard));
			Root("PopUpBoard", typeof(PopUpBoardScript));
			// One object each: a click reaches every component of its object, and all three have showLeaderBoard.
			Root("LeaderBoardManager", typeof(LeaderBoardManager));
			Root("LeaderBoard_An", typeof(LeaderBoard_An));
			Root("LeaderBoard_IOS", typeof(LeaderBoard_IOS));
			Root("CloudSaveManager", typeof(CloudSaveManager));

			// The boss's entrance in the devil challenge (BattleManager.StartNextWave): the camera show with
			// its effects to pick from, and the danger banner.
			GameObject bossAppear = Root("EnemyBossAppearEffect", typeof(EnemyBossAppearEffect));
			bossAppear.GetComponent<EnemyBossAppearEffect>().BossAppearEffect = Pool<ParticleSystem>(bossAppear, "BossAppearEffect", 3);
			Root("EnemyBossAppearNotification", typeof(EnemyBossAppearNotification));
			// The flying treasure angel (src/Resources/Battle/FlyingAngelCarrier.prefab): its chest waits
			// inactive for the first flight.
			var angelView = (GameObject)Resources.Load("Battle/FlyingAngelCarrier");
			angelView.SetActive(false);
			GameObject angelCarrier = (GameObject)UnityEngine.Object.Instantiate(angelView);
			angelCarrier.name = "FlyingAngelCarrier";
			angelCarrier.GetComponent<FlyingAngelCarrier>().angel.gameObject.SetActive(false);
			roots.Add(angelCarrier);

			GameObject background = Root("Background3D", typeof(AssemblyCSharp.BackgroundManager), typeof(MissionManager));
			var backgroundManager = background.GetComponent<AssemblyCSharp.BackgroundManager>();
			backgroundManager.environmentNames = Enumerable.Range(1, AssemblyCSharp.BackgroundManager.totalScene).Select(i => "Region" + i).ToArray();

			// The screen is a view (src/Resources/Scene/BigUI.prefab), kept inactive like the scene's.
			var bigUIView = (GameObject)Resources.Load("Scene/BigUI");
			bigUIView.SetActive(false);
			GameObject bigUI = (GameObject)UnityEngine.Object.Instantiate(bigUIView);
			bigUI.name = "BigUI";
			// The treasure room waits inactive for BigUIScript.OnClickBase, which calls its intro before
			// it shows it: as a scene object, the room wakes once (with BigUI) and then hides. Its
			// backgrounds are the views sprites/TreasureRoom1..4 that SpriteResourceChooser loads by name.
			var bigUIScript = bigUI.GetComponent<BigUIScript>();
			Action hideRoom = null;
			hideRoom = () => {
				if (!bigUIScript.treasureRoom.activeInHierarchy) return;
				bigUIScript.treasureRoom.SetActive(false);
				Engine.RemoveFrameHook(hideRoom);
			};
			Engine.AddFrameHook(hideRoom);
			bigUIScript.treasureRoomUI.SetActive(false);
			// The theater button waits hidden for BigUIScript.OnEnableMovieClip.
			bigUIScript.movieClipButton.SetActive(false);
			bigUIScript.treasureRoom.GetComponent<AssemblyCSharp.SpriteResourceChooser>().item = Enumerable.Range(1, 4).Select(i => "TreasureRoom" + i).ToArray();
			// The flying diamond, star and cube that the emitters copy are templates, kept inactive.
			foreach (string template in new[] { "BigUI_Canvas/DiamondEmitter2D/FlyingDiamond", "BigUI_Canvas/StarEmitter2D/FlyingStar", "BigUI_Canvas/CubeEmitter2D/FlyingCube" })
				bigUI.transform.Find(template).gameObject.SetActive(false);
			// The older loot room (src/Resources/Scene/LootRoom.prefab) under BigUI: it wakes with BigUI
			// and its lists hear the game's start.
			var lootRoomView = (GameObject)Resources.Load("Scene/LootRoom");
			lootRoomView.SetActive(false);
			GameObject lootRoom = (GameObject)UnityEngine.Object.Instantiate(lootRoomView);
			lootRoom.name = "LootRoom";
			lootRoom.transform.SetParent(bigUI.transform, false);
			lootRoom.SetActive(true);

			// The references that must be one particular object.
			background.GetComponent<MissionManager>().bigUI = bigUI.GetComponent<BigUIScript>();
			var battle = mainCamera.GetComponent<AssemblyCSharp.BattleManager>();
			battle.adsm = mainCamera.GetComponent<AdsManager>();
			// The particle pools a tap and a hit take turns on (never empty).
			battle.ClickParticles = Pool<ParticleSystem>(mainCamera, "ClickParticle", 3);
			battle.DamageParticles = Pool<ParticleSystem>(mainCamera, "DamageParticle", 3);
			battle.HitCountParticles = Pool<ParticleSystem>(mainCamera, "HitCountParticle", 3);
			// The main hero's level-up effect (LevelUpMainEffect copies it).
			battle.levelUpParticle_ref = New("LevelUpParticle", mainCamera, typeof(ParticleSystem));
			// The camera spots a helper's first appearance looks from (PlayComboCamera), by character id minus one.
			battle.heroComboCameraPosition = Enumerable.Range(1, StaticDataManager.HERO_COUNT).Select(i => New("HeroComboCamera" + i, mainCamera)).ToArray();
			// The damage number PlayDamageWord copies (src/Resources/Battle/DamageWord.prefab).
			battle.damageWord_normal_ref = (GameObject)Resources.Load("Battle/DamageWord");
			// The coin chest the shop's first item brings out (TriggerBoxComeOutWithCoins): the box
			// under the part that it hides again when its coins are out.
			battle.ChestBoxAllPart = New("ChestBoxAllPart", scene3D);
			battle.treasureBox = New("TreasureBox", battle.ChestBoxAllPart, typeof(AssemblyCSharp.OnScreenTreasureBox)).GetComponent<AssemblyCSharp.OnScreenTreasureBox>();
			battle.ChestBoxAllPart.SetActive(false);
			// The tools bar's bomb and gun (OnScreenManager), hidden until a charge launches them, each
			// with the long press that holds it (LongPressGuesturer_OnScreen, which TouchScreenHandler feeds).
			battle.onScreenBomb = OnScreenTool("OnScreenBomb", scene3D, false);
			battle.onScreenGun = OnScreenTool("OnScreenGun", scene3D, true);

			Engine.AutoFillReferences = true;
			foreach (GameObject root in roots)
				foreach (Component c in root.GetComponentsInChildren<Component>(true))
					Engine.FillReferences(c);
			// Fields the scene leaves empty: a placeholder there would be one more hero model.
			foreach (var hero in heroes) {
				UnityEngine.Object.DestroyImmediate(hero.helperHero.gameObject);
				hero.helperHero = null;
			}
			foreach (GameObject root in roots) root.SetActive(true);
			// The hero models are built: their loader tells them, so the profile's costume is put on.
			foreach (var hero in heroes) hero.gameObject.SendMessage("OnMeshReady");
			Engine.Step(Engine.FrameSeconds);
			// The app has the focus at launch: Unity sends OnApplicationFocus(true).
			Engine.SendToAll("OnApplicationFocus", true);
		}

		/// <summary>
		/// The developer screens (the start's argument `developer`): the log viewer (Reporter with its
		/// ReporterGUI, shown) and the balance simulator (DifficultyManager) on BigUI's canvas beside the
		/// ShortNoticeWordManager it reads, so its Start runs when the game's screen wakes. Returns the Reporter.
		/// </summary>
		public static Reporter AddDeveloperScreens()
		{
			var reporter = new GameObject("Reporter").AddComponent<Reporter>();
			reporter.gameObject.AddComponent<ReporterGUI>();
			reporter.show = true;
			var simulator = new GameObject("DifficultyManager");
			simulator.transform.SetParent(GameObject.Find("Background3D").GetComponent<MissionManager>().bigUI.transform.Find("BigUI_Canvas"), false);
			simulator.AddComponent<AssemblyCSharp.DifficultyManager>();
			return reporter;
		}

		// The helper heroes, by character id minus one: each HeroHelper with its model as a child (a
		// killed helper's model hides, its HeroHelper stays), the gravestone a death copies
		// (src/Resources/Battle/GraveStone.prefab) and the three revive effects it takes turns on.
		static void Helpers(GameObject root)
		{
			var manager = root.GetComponent<AssemblyCSharp.HeroHelperManager>();
			manager.helperModels = Enumerable.Range(1, StaticDataManager.HERO_COUNT)
				.Select(i => New("Helper" + i, root, typeof(HeroHelper)).GetComponent<HeroHelper>()).ToArray();
			manager.heroGameObjects = manager.helperModels.Select(h => New("Model", h.gameObject)).ToArray();
			// A model shows when its hero comes on (ShowUpHero, LevelUpToAppearHero).
			foreach (GameObject model in manager.heroGameObjects) model.SetActive(false);
			manager.graveStone_ref = (GameObject)Resources.Load("Battle/GraveStone");
			manager.appearParticles = Pool<ParticleSystem>(root, "AppearParticle", 3);
			manager.levelUpParticle_ref = New("LevelUpParticle", root, typeof(ParticleSystem));
		}

		static AssemblyCSharp.WarriorManager Hero(GameObject model, int warriorOrLady)
		{
			var hero = model.AddComponent<AssemblyCSharp.WarriorManager>();
			// The model's own animator runs the super combo: its state calls combo 1 on entering.
			var superCall = ScriptableObject.CreateInstance<AssemblyCSharp.WarriorSuperCall>();
			superCall.SuperComboId = 1;
			model.AddComponent<Animator>().AddStateBehaviour("BW_SuperCombo2", superCall);
			hero.ladyWarrior = New("Body", model, typeof(Animator), typeof(CapsuleCollider), typeof(Rigidbody));
			hero.WarriorOrLady = warriorOrLady;
			// The attack animations it cycles through (five at least).
			hero.attackClips = Enumerable.Range(1, 5).Select(i => new AnimationClip { name = "Attack" + i }).ToArray();
			// The effect of each main combo (ids 1 to 5).
			hero.megaCombo_ref = Pool<ParticleSystem>(model, "MegaCombo", 5);
			// The costume pieces TrySwitchWeapon turns on, one per item of each slot (ids n = 0..):
			// swords and hair by n, hats and auras by n - 1 (0 is none), trails by n.
			hero.weaponSystem = Enumerable.Range(0, 16).Select(i => New("Weapon" + i, hero.ladyWarrior)).ToArray();
			hero.hairSystem = Enumerable.Range(0, 16).Select(i => New("Hair" + i, hero.ladyWarrior)).ToArray();
			hero.hatsSystem = Enumerable.Range(1, 16).Select(i => New("Hat" + i, hero.ladyWarrior, typeof(MeshRenderer))).ToArray();
			foreach (GameObject piece in hero.weaponSystem.Concat(hero.hairSystem).Concat(hero.hatsSystem)) piece.SetActive(false);
			hero.mainPowerSystems = Pool<ParticleSystem>(hero.ladyWarrior, "Aura", 16);
			hero.weaponTrailStyles = Enumerable.Range(0, 16).Select(i => new Material { name = "Trail" + i }).ToArray();
			return hero;
		}

		// A hidden on-screen tool whose long press (and its Renderer, which the touch handler's hit needs) is on itself.
		static OnScreenBomb OnScreenTool(string name, GameObject parent, bool isGun)
		{
			GameObject tool = New(name, parent, typeof(OnScreenBomb), typeof(AssemblyCSharp.LongPressGuesturer_OnScreen), typeof(SpriteRenderer));
			tool.GetComponent<AssemblyCSharp.LongPressGuesturer_OnScreen>().listener = tool;
			tool.GetComponent<OnScreenBomb>().isGun = isGun;
			tool.SetActive(false);
			return tool.GetComponent<OnScreenBomb>();
		}

		static T[] Pool<T>(GameObject parent, string name, int count) where T : Component =>
			Enumerable.Range(0, count).Select(i => New(name + i, parent, typeof(T)).GetComponent<T>()).ToArray();

		// An inactive object (when it has no parent) carrying the given components.
		static GameObject New(string name, GameObject parent, params Type[] components)
		{
			var go = new GameObject(name);
			if (parent == null) go.SetActive(false);
			else go.transform.SetParent(parent.transform, false);
			foreach (Type t in components) go.AddComponent(t);
			return go;
		}

		/// <summary>
		/// Delivers one input line: `wait N` steps N seconds (in real time while the game is on the
		/// network, see Step); `key K` presses the key K (a KeyCode
		/// name, e.g. Escape) and steps one second; `Target Method [argument]` sends the
		/// method to the target like a click (target: an active object's name or path, or
		/// `ComponentType#n`, the n-th active object carrying that component), then steps one second.
		/// Returns an error text (a line that can't be delivered), or null.
		/// </summary>
		public static string Deliver(string line)
		{
			try {
				return DeliverLine(line);
			} catch (Exception e) when (e is FormatException || e is InvalidCastException || e is ArgumentException || e is OverflowException) {
				return "input: " + line + ": " + e.Message;
			}
		}

		static string DeliverLine(string line)
		{
			string[] parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (parts[0] == "wait" && parts.Length > 1) {
				Step(float.Parse(parts[1], CultureInfo.InvariantCulture));
				return null;
			}
			if (parts[0] == "key" && parts.Length > 1) {
				// A hardware key (Escape is Android's Back button), pressed for the next frame.
				Input.SetKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), parts[1]));
				Step(1f);
				return null;
			}
			if (parts.Length < 2) return "input: expected `Target Method [argument]`: " + line;
			GameObject target = FindTarget(parts[0]);
			if (target == null) return "input: no active object " + parts[0];
			string argument = parts.Length > 2 ? parts[2] : null;
			if (argument == null) target.SendMessage(parts[1], SendMessageOptions.RequireReceiver);
			else target.SendMessage(parts[1], Convert(target, parts[1], argument), SendMessageOptions.RequireReceiver);
			Step(1f);
			return null;
		}

		/// <summary>
		/// Steps the engine frame by frame: at once, but in real time while a server runs or a
		/// connection is open, so that two games on this machine meet.
		/// </summary>
		static void Step(float seconds)
		{
			var clock = System.Diagnostics.Stopwatch.StartNew();
			double due = 0;
			for (int i = (int)Math.Ceiling(seconds / Engine.FrameSeconds - 1e-4); i > 0; i--) {
				Engine.Step(Engine.FrameSeconds);
				due = Network.peerType == NetworkPeerType.Disconnected ? clock.ElapsedMilliseconds : due + Engine.FrameSeconds * 1000;
				if (due > clock.ElapsedMilliseconds) System.Threading.Thread.Sleep((int)(due - clock.ElapsedMilliseconds));
			}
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

		// The argument converted to the type of the method's one parameter; for a GameObject it names
		// the object, as a button's inspector argument does (a path under the target, or a name).
		static object Convert(GameObject target, string method, string argument)
		{
			foreach (var component in target.GetComponents<MonoBehaviour>()) {
				for (Type t = component.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
					MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == 1);
					if (m == null) continue;
					Type p = m.GetParameters()[0].ParameterType;
					if (p == typeof(GameObject))
						return target.transform.Find(argument)?.gameObject ?? GameObject.Find(argument) ?? throw new ArgumentException("no object " + argument);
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

using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The engine stand-in's core: messages, timers, coroutines, Destroy, views and inspector placeholders.
	[Collection("Engine")]
	public class EngineCoreTests
	{
		public class CoreTestRecorder : MonoBehaviour
		{
			public static List<string> Calls = new List<string>();
			public int pings;
			void Awake() { Calls.Add("Awake"); }
			void OnEnable() { Calls.Add("OnEnable"); }
			void Start() { Calls.Add("Start"); }
			void Update() { if (!Calls.Contains("Update")) Calls.Add("Update"); }
			void OnDisable() { Calls.Add("OnDisable"); }
			void OnDestroy() { Calls.Add("OnDestroy"); }
			void Ping() { pings++; }
			void Hit(int damage) { Calls.Add("Hit " + damage); }
		}

		public class CoreTestWaiter : MonoBehaviour
		{
			public bool done;
			public IEnumerator Wait(float seconds) { yield return new WaitForSeconds(seconds); done = true; }
		}

		public class CoreTestLabel : MonoBehaviour
		{
			public string text;
			public GameObject icon;
		}

		public interface ICoreTestThing { }

		public class CoreTestPanel : MonoBehaviour
		{
			public static int Awakes;
			public CoreTestLabel title;
			public CoreTestLabel[] rows;
			public List<CoreTestLabel> extras;
			public GameObject closeButton;
			[SerializeField] Transform body;
			public ICoreTestThing thing;
			public Transform Body => body;
			void Awake() { Awakes++; }
		}

		[Fact]
		public void MessagesRunInUnityOrderAndDestroyWaitsForTheFrameEnd()
		{
			Engine.Reset();
			CoreTestRecorder.Calls.Clear();
			var go = new GameObject("Hero");
			var rec = go.AddComponent<CoreTestRecorder>();
			Assert.Equal(new[] { "Awake", "OnEnable" }, CoreTestRecorder.Calls);
			Engine.Step(Engine.FrameSeconds);
			Assert.Equal(new[] { "Awake", "OnEnable", "Start", "Update" }, CoreTestRecorder.Calls);

			go.SendMessage("Hit", "7");
			Assert.Equal("Hit 7", CoreTestRecorder.Calls[4]);
			go.SendMessage("Nobody", SendMessageOptions.RequireReceiver);
			Assert.Contains("Error: SendMessage Nobody has no receiver!", Engine.Log);

			go.SetActive(false);
			Assert.Equal("OnDisable", CoreTestRecorder.Calls[5]);
			go.SetActive(true);
			Assert.Same(go, GameObject.Find("Hero"));

			Object.Destroy(go);
			Assert.True(go != null);
			Engine.Step(Engine.FrameSeconds);
			Assert.Equal(new[] { "OnDisable", "OnDestroy" }, CoreTestRecorder.Calls.GetRange(CoreTestRecorder.Calls.Count - 2, 2).ToArray());
			Assert.True(go == null);
			Assert.False(rec);
			Assert.Null(GameObject.Find("Hero"));
		}

		[Fact]
		public void InvokeAndWaitForSecondsFollowGameTime()
		{
			Engine.Reset();
			var go = new GameObject("Timer");
			var rec = go.AddComponent<CoreTestRecorder>();
			var waiter = go.AddComponent<CoreTestWaiter>();
			rec.Invoke("Ping", 1f);
			waiter.StartCoroutine(waiter.Wait(0.5f));
			Engine.Step(0.4f);
			Assert.Equal(0, rec.pings);
			Assert.False(waiter.done);
			Engine.Step(0.2f);
			Assert.True(waiter.done);
			Engine.Step(0.5f);
			Assert.Equal(1, rec.pings);
			Assert.False(rec.IsInvoking("Ping"));

			rec.InvokeRepeating("Ping", 0f, 1f);
			Time.timeScale = 0.5f;
			Engine.Step(4f);
			Assert.Equal(4, rec.pings);   // 2 game seconds: at 0, 1 and 2
			rec.CancelInvoke("Ping");
			Engine.Step(2f);
			Assert.Equal(4, rec.pings);

			waiter.done = false;
			waiter.StartCoroutine(waiter.Wait(0.5f));
			go.SetActive(false);   // an inactive object's coroutines stop
			go.SetActive(true);
			Engine.Step(2f);
			Assert.False(waiter.done);
		}

		[Fact]
		public void InspectorReferencesGetOneLevelOfPlaceholders()
		{
			Engine.Reset();
			CoreTestPanel.Awakes = 0;
			var panel = new GameObject("Panel").AddComponent<CoreTestPanel>();
			Assert.Equal("title", panel.title.name);
			Assert.Same(panel.transform, panel.title.transform.parent);
			Assert.Null(panel.title.icon);          // one level deep
			Assert.Equal("closeButton", panel.closeButton.name);
			Assert.Equal("body", panel.Body.name);
			Assert.Empty(panel.rows);
			Assert.Empty(panel.extras);
			Assert.Null(panel.thing);

			Engine.AutoFillReferences = false;
			var bare = new GameObject("Bare").AddComponent<CoreTestPanel>();
			Assert.Null(bare.title);
			Assert.Null(bare.rows);

			var copy = Object.Instantiate(panel);
			Assert.Equal("Panel(Clone)", copy.name);
			Assert.Same(copy.transform.Find("title").GetComponent<CoreTestLabel>(), copy.title);
			Assert.NotSame(panel.title, copy.title);
			Assert.Equal(3, CoreTestPanel.Awakes);
		}

		[Fact]
		public void ViewFilesBecomePrefabsWithTheirWiring()
		{
			Engine.Reset();
			CoreTestPanel.Awakes = 0;
			string folder = Path.Combine(Path.GetTempPath(), "enginecore-" + System.Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(folder, "Views"));
			File.WriteAllText(Path.Combine(folder, "Views", "Panel.prefab"),
				"# a test view\n" +
				"Panel: CoreTestPanel\n" +
				"  Header\n" +
				"    Title: CoreTestLabel\n" +
				"      CoreTestLabel.text = Hello world\n" +
				"  Close\n" +
				"  CoreTestPanel.title -> Header/Title\n" +
				"  CoreTestPanel.closeButton -> Close\n" +
				"  CoreTestPanel.rows = 3\n" +
				"  CoreTestPanel.extras -> Header/Title, .\n");
			File.WriteAllText(Path.Combine(folder, "Views", "Notes.txt"), "some text");
			Engine.ResourcesFolder = folder;
			try
			{
				Assert.Equal("some text", Resources.Load<TextAsset>("views/notes").text);
				Assert.Null(Resources.Load<TextAsset>("Views/Missing"));

				var prefab = (GameObject)Resources.Load("Views/Panel");
				Assert.Same(prefab, Resources.Load("Views/Panel", typeof(GameObject)));
				Assert.Equal(0, CoreTestPanel.Awakes);
				Assert.False(prefab.activeInHierarchy);
				Assert.Null(GameObject.Find("Panel"));

				var view = Object.Instantiate(prefab);
				var panel = view.GetComponent<CoreTestPanel>();
				Assert.Equal(1, CoreTestPanel.Awakes);
				Assert.Same(GameObject.Find("Panel(Clone)/Header/Title").GetComponent<CoreTestLabel>(), panel.title);
				Assert.Equal("Hello world", panel.title.text);
				Assert.Same(view.transform.Find("Close").gameObject, panel.closeButton);
				Assert.Equal(3, panel.rows.Length);
				Assert.Same(view.transform.Find("rows[2]").GetComponent<CoreTestLabel>(), panel.rows[2]);
				Assert.Equal(2, panel.extras.Count);
				Assert.Null(panel.extras[1]);   // the root has no CoreTestLabel
				Assert.Equal("body", panel.Body.name);   // not wired: a placeholder

				var sprite = Resources.Load<TextAsset>("Views/Panel");   // a view is not text
				Assert.Null(sprite);
			}
			finally { Directory.Delete(folder, true); }
		}
	}
}

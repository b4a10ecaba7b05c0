using AssemblyCSharp;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// PopUpBoardScript opens the notice box view (Popup/NoticeBox) under BigUI, its script shows the
	/// texts and runs the callbacks, and the Kill* call removes it at the end of the frame.
	/// </summary>
	[Collection("Engine")]
	public class PopUpBoardTests : GameTestBase
	{
		readonly GameObject bigUI;

		public PopUpBoardTests() : base("popup-")
		{
			UseDataFolder();
			bigUI = new GameObject("BigUI");
			new GameObject("SoundFX").AddComponent<SoundFXManager>();   // the buttons play a sound
		}

		static NoticeBoxScript OpenBox()
		{
			NoticeBoxScript[] boxes = UnityEngine.Object.FindObjectsOfType<NoticeBoxScript>();
			return Assert.Single(boxes);
		}

		static string Label(GameObject button) => button.transform.Find("Text").GetComponent<Text>().text;

		[Fact]
		public void KillNoticeBoxRemovesItAtTheEndOfTheFrameAndANewBoxReplacesTheOpenOne()
		{
			PopUpBoardScript.CallNoticeBox("First", "one", null);
			PopUpBoardScript.KillNoticeBox();
			Assert.Equal("First", OpenBox().Topic.text);   // destroyed at the frame's end
			Engine.Step(Engine.FrameSeconds);
			Assert.Empty(UnityEngine.Object.FindObjectsOfType<NoticeBoxScript>());

			PopUpBoardScript.CallNoticeBox("Old", "one", null);
			PopUpBoardScript.CallNoticeBox("New", "two", null);
			Engine.Step(Engine.FrameSeconds);
			Assert.Equal("New", OpenBox().Topic.text);
		}

		[Fact]
		public void YesNoBoxesShowBothButtonsAndRunTheChosenCallback()
		{
			int yes = 0, no = 0;
			PopUpBoardScript.CallYesNoBox("Sure?", "Really", delegate { yes++; }, delegate { no++; });
			NoticeBoxScript box = OpenBox();
			Assert.True(box.cancel_Btn.activeSelf);
			Assert.Equal(140f, box.confirm_Btn.GetComponent<RectTransform>().localPosition.x);
			Assert.Equal(-140f, box.cancel_Btn.GetComponent<RectTransform>().localPosition.x);
			box.Cancel();
			Assert.Equal((0, 1), (yes, no));
			Engine.Step(Engine.FrameSeconds);
			Assert.Empty(UnityEngine.Object.FindObjectsOfType<NoticeBoxScript>());

			// The two-word box puts its button labels on after a tenth of a second.
			PopUpBoardScript.CallTwoWordBox("Go?", "Now", delegate { yes++; }, "Go", delegate { no++; }, "Stay");
			box = OpenBox();
			Engine.Step(0.2f);
			Assert.Equal("Go", Label(box.confirm_Btn));
			Assert.Equal("Stay", Label(box.cancel_Btn));
			box.Confirm();
			Assert.Equal((1, 1), (yes, no));

			// The ad offer shows the prize and only its icon.
			PopUpBoardScript.CallYesNoBoxForAds("Watch", "An ad", "x50", 2, null, null);
			Engine.Step(Engine.FrameSeconds);
			box = OpenBox();
			Assert.Equal("x50", box.ItemValue.text);
			Assert.True(box.diamondIcon.gameObject.activeSelf);
			Assert.False(box.coinIcon.gameObject.activeSelf);
			Assert.False(box.elementBoxIcon.gameObject.activeSelf);
		}
	}
}

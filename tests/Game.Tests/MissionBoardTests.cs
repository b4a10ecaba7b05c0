using DataObject;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// MissionBoard's progression in the start's scene: the On* hooks count toward the current
	/// mission when it is of their type, a reached regular mission is collected to the next id, a
	/// boss is collected as soon as it falls, and a failed challenge falls back.
	/// </summary>
	[Collection("Engine")]
	public class MissionBoardTests : GameTestBase
	{
		readonly MissionBoard board;

		public MissionBoardTests() : base("missionboard-")
		{
			// A saved game, so that the start resumes it rather than asking for a name.
			ResumeSaved(null, 3f, gender: 0);
			board = MissionBoard.GetInstance();
		}
		static double MissionId() => Profile().getUserCurrentMissionId();
		static double Wave() => Profile().getUserCurrentMissionWave();

		void StartMission(int id, double wave = 0)
		{
			Profile().setUserCurrentMissionId(id);
			Profile().setUserCurrentMissionWave(wave);
			board.RunNextMission(false);
			Engine.Step(1f);
		}

		bool CompleteButtonShown => board.missionCompleteButton.gameObject.activeSelf;

		[Fact]
		public void HooksCountTowardTheMissionOfTheirTypeAndCollectingMovesOn()
		{
			// Mission 1: 50 taps. Kills do not count.
			Assert.Equal(1d, MissionId());
			Assert.Equal((int)MissionBoard.ConditionType.TapAction, board.GetCurrentMissionType());
			double start = Wave();
			board.OnKOEnemy();
			Assert.Equal(start, Wave());
			for (int i = 0; i < 60 && Wave() < 49; i++) board.OnTapAction();
			Assert.Equal(49d, Wave());
			Assert.False(CompleteButtonShown);
			board.OnCollectMission();   // not reached yet: nothing happens
			Assert.Equal(1d, MissionId());
			board.OnTapAction();
			Assert.True(CompleteButtonShown);
			Assert.Equal("50/50", board.progressText.text);

			board.OnCollectMission();
			Assert.Equal(2d, MissionId());
			Assert.Equal(0d, Wave());
			Assert.False(CompleteButtonShown);
			Assert.Equal((int)MissionBoard.ConditionType.LevelUpMainHero, board.GetCurrentMissionType());
			// Mission 2: a main hero level; a helper's level does not count.
			board.OnLevelUp(1, 1, 1);
			Assert.Equal(0d, Wave());
			board.OnLevelUp(0, 1, 2);
			Assert.True(CompleteButtonShown);

			// A plain mission: ten kills.
			StartMission(6);
			Assert.Equal(10d, (double)board.GetCurrentMissionReqValue());
			for (int i = 0; i < 10; i++) board.OnKOEnemy();
			Assert.True(CompleteButtonShown);
			board.OnCollectMission();
			Assert.Equal(7d, MissionId());
			Assert.Equal((int)MissionBoard.ConditionType.UnlockSkill, board.GetCurrentMissionType());
			Engine.Step(1f);
			Assert.DoesNotContain(Engine.Log, line => line.StartsWith("Error: "));
		}

		[Fact]
		public void ABossIsCollectedWhenItFallsAndAFailedFightIsRetried()
		{
			StartMission(20);
			Assert.Equal((int)MissionBoard.ConditionType.KOBoss, board.GetCurrentMissionType());
			Assert.Equal(MissionManager.GameMode_Boss, (int)MissionManager.GetInstance().GetGameMode());

			// Lost: back to plain enemies, the boss does not count until the fight is started again.
			board.OnFailedChallenge();
			Engine.Step(1f);
			Assert.Equal(0d, Wave());
			Assert.True(CompleteButtonShown);
			Assert.Equal(MissionManager.GameMode_normal, (int)MissionManager.GetInstance().GetGameMode());
			board.OnKOBoss();
			Assert.Equal(0d, Wave());
			board.OnCollectMission();   // the button now restarts the boss
			Engine.Step(1f);
			Assert.Equal(20d, MissionId());
			Assert.Equal(MissionManager.GameMode_Boss, (int)MissionManager.GetInstance().GetGameMode());

			board.OnKOBoss();
			Assert.Equal(21d, MissionId());
			Assert.Equal(0d, Wave());
			Assert.Equal((int)MissionBoard.ConditionType.KillEnemy, board.GetCurrentMissionType());
		}

		[Fact]
		public void ASpecialMissionReturnsToTheRegularOneWhenFailedOrDone()
		{
			StartMission(6, 4);
			board.RunElementMission(1, null);
			Assert.Equal((int)MissionBoard.ConditionType.ElementMission, board.GetCurrentMissionType());
			Assert.Equal(0d, Wave());
			board.OnKOEnemy();
			Assert.Equal(1d, Wave());

			board.OnFailedChallenge();
			Engine.Step(1f);
			Assert.Equal(6d, MissionId());
			Assert.Equal(4d, Wave());
			Assert.Equal((int)MissionBoard.ConditionType.KillEnemy, board.GetCurrentMissionType());

			// Done: the ten kills of the event, then the regular mission's own progress again.
			board.RunElementMission(1, null);
			for (int i = 0; i < 10; i++) board.OnKOEnemy();
			Engine.Step(1f);
			Assert.Equal(6d, MissionId());
			Assert.Equal(4d, Wave());
			Assert.Equal((int)MissionBoard.ConditionType.KillEnemy, board.GetCurrentMissionType());
		}
	}
}

using AssemblyCSharp;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
namespace Game.Tests {
[Collection("Engine")]
public class Scratch_h24crush : GameTestBase {
	readonly ITestOutputHelper output;
	public Scratch_h24crush(ITestOutputHelper o) : base("scr-") { output = o; }
	[Fact]
	public void Repro() {
		ResumeSaved(p => { p.setUserCurrentMissionId(25); p.setUserCurrentMissionWave(0); }, 3f);
		foreach (var l in Engine.Log) output.WriteLine(l);
		var enemy = EnemyDatabase.getInstance().getCrushItems()[1];
		try {
			EnemyModelManager.GetInstance().CreateEnemy(enemy.getCharacterId(), m => m.FillInData(enemy, 100, false, 10, null, 3, 20));
		} catch (System.Exception e) { output.WriteLine(e.ToString()); }
	}
}
}

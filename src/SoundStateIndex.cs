/// <summary>
/// Battle music states passed to SoundFXManager.SwitchBackToBattle (its currentBGM: 1 regular
/// battle music, 2 super boss).
/// </summary>
public static class SoundStateIndex {
	public const int IN_NORMAL_BATTLE = 1;
	public const int IN_DEVIL_BATTLE = 2;
}

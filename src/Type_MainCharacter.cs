/// <summary>
/// Key of the main hero in GameProfile's mainHeroMap.
/// </summary>
public enum Type_MainCharacter {
	MAIN_HERO_MELRANOR = 1
}

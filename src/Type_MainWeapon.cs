/// <summary>
/// Ids of main-hero weapons in the main hero's weapon map (and HeroCharacterDatabase's main
/// weapon table): the light sword of the welcome pack is 1011, the snow bottle 1012.
/// </summary>
public enum Type_MainWeapon {
	LIGHT_SWORD = 1011,
	SNOW_BOTTLE = 1012
}

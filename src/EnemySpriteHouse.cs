/*
 * Maps a numeric monster id and a color index to one sprite from arrays assigned in the Inspector.
 * GetSprite uses a switch to pick the array for the id, then indexes that array by color, so each
 * array's length is the number of color variants that monster can be shown in. MonCollObjectScript
 * calls it with a character id and the color it derives from its key.
 */
using UnityEngine;
using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;

public class EnemySpriteHouse : MonoBehaviour {

	/// <summary>
	/// These sizes are only field defaults; Inspector-serialized contents replace them, and the
	/// resulting length bounds the valid color indexes for that monster.
	/// </summary>
	public Sprite[] FireElement 		= new Sprite[1];
	public Sprite[] IceElement 			= new Sprite[1];

	public Sprite[] DarkDragon 			= new Sprite[1];
	public Sprite[] ChaosDragon 		= new Sprite[1];
	public Sprite[] UndeadDragon 		= new Sprite[1];
	public Sprite[] RockDragon 			= new Sprite[1];
	public Sprite[] Werewolf 			= new Sprite[1];
	/// <summary>
	/// Four slots by default, so colors 0 to 3 are valid for monster id 8.
	/// </summary>
	public Sprite[] ChestMonster		= new Sprite[4];
	public Sprite[] DarkTree			= new Sprite[3];
	public Sprite[] DemonWolf			= new Sprite[4];
	public Sprite[] Cobra				= new Sprite[3];
	public Sprite[] Ghost 				= new Sprite[3];
	public Sprite[] Lich 				= new Sprite[3];
	public Sprite[] OneEyedWizard 		= new Sprite[3];
	public Sprite[] OneEyedBats	 		= new Sprite[3];
	public Sprite[] OrcWarrior 			= new Sprite[3];
	public Sprite[] Scarecrow			= new Sprite[3];
	public Sprite[] SpiderVenom			= new Sprite[3];
	public Sprite[] SpiderlingVenom		= new Sprite[3];
	public Sprite[] WereratSoldier		= new Sprite[3];
	public Sprite[] WraithSpearman		= new Sprite[2];
	public Sprite[] WraithMage			= new Sprite[2];
	public Sprite[] WraithSwordman		= new Sprite[2];
	public Sprite[] CrawlingBug			= new Sprite[4];
	public Sprite[] FlowerMonster		= new Sprite[4];
	public Sprite[] MagmaDemon			= new Sprite[4];
	public Sprite[] MaskedOrc			= new Sprite[4];
	public Sprite[] MonsterCatBat		= new Sprite[4];
	public Sprite[] MonsterHornet		= new Sprite[4];
	public Sprite[] MushroomMonster		= new Sprite[4];
	public Sprite[] PlantMonster		= new Sprite[4];
	public Sprite[] FireDemon			= new Sprite[3];
	public Sprite[] GrimReaper			= new Sprite[1];
	public Sprite[] BoxerBunny			= new Sprite[3];
	public Sprite[] RoosterWarrior		= new Sprite[3];
	public Sprite[] FlyingDemon			= new Sprite[3];
	public Sprite[] MiniDarkBat			= new Sprite[4];
	public Sprite[] DevilBunny			= new Sprite[3];
	public Sprite[] NymphFairy			= new Sprite[2];
	public Sprite[] ForestTitan			= new Sprite[3];
	public Sprite[] RockTitan			= new Sprite[3];
	public Sprite[] TowerTitan			= new Sprite[1];
	public Sprite[] LavaTitan			= new Sprite[1];	
	public Sprite[] GreatLavaTitan		= new Sprite[1];	
	public Sprite[] PumpKin				= new Sprite[3];
	public Sprite[] PumpKinWarrior		= new Sprite[1];	
	public Sprite[] Mk1Ship				= new Sprite[1];
	public Sprite[] EmpireGunship		= new Sprite[1];	
	public Sprite[] EmpireSpyer			= new Sprite[1];	
	public Sprite[] SpaceMiner			= new Sprite[1];	
	public Sprite[] PrivateShip			= new Sprite[1];	
	/// <summary>
	/// Declared with five slots, the most of any field here, so colors 0 to 4 are valid for id 52.
	/// </summary>
	public Sprite[] RobotWarrior			= new Sprite[5];	
	

	/// <summary>
	/// MonterId 1 to 52 maps to the fields above in declaration order, and _color indexes the
	/// chosen array; for example, id 24 with color 3 returns CrawlingBug[3].
	/// </summary>
	public Sprite GetSprite(int MonterId, int _color){
		// Ids outside 1 to 52 match no case and keep this FireElement default, so they return a
		// FireElement sprite rather than failing.
		Sprite[] go = FireElement;
		switch(MonterId){
		case 1:
			go = FireElement;
			break;
		case 2:
			go = IceElement;
			break;
		case 3:
			go = DarkDragon;
			break;
		case 4:
			go = ChaosDragon;
			break;
		case 5:
			go = UndeadDragon;
			break;
		case 6:
			go = RockDragon;
			break;
		case 7:
			go = Werewolf;
			break;
		case 8:
			go = ChestMonster;
			break;
		case 9:
			go = DarkTree;
			break;
		case 10:
			go = DemonWolf;
			break;
		case 11:
			go = Cobra;
			break;
		case 12:
			go = Ghost;
			break;
		case 13:
			go = Lich;
			break;
		case 14:
			go = OneEyedWizard;
			break;
		case 15:
			go = OneEyedBats;
			break;
		case 16:
			go = OrcWarrior;
			break;
		case 17:
			go = Scarecrow;
			break;
		case 18:
			go = SpiderVenom;
			break;
		case 19:
			go = SpiderlingVenom;
			break;
		case 20:
			go = WereratSoldier;
			break;
		case 21:
			go = WraithSpearman;
			break;
		case 22:
			go = WraithMage;
			break;
		case 23:
			go = WraithSwordman;
			break;
		case 24:
			go = CrawlingBug;
			break;
		case 25:
			go = FlowerMonster;
			break;
		case 26:
			go = MagmaDemon;
			break;
		case 27:
			go = MaskedOrc;
			break;
		case 28:
			go = MonsterCatBat;
			break;
		case 29:
			go = MonsterHornet;
			break;
		case 30:
			go = MushroomMonster;
			break;
		case 31:
			go = PlantMonster;
			break;
		case 32:
			go = FireDemon;
			break;
		case 33:
			go = GrimReaper;
			break;
		case 34:
			go = BoxerBunny;
			break;
		case 35:
			go = RoosterWarrior;
			break;
		case 36:
			go = FlyingDemon;
			break;
		case 37:
			go = MiniDarkBat;
			break;
		case 38:
			go = DevilBunny;
			break;
		case 39:
			go = NymphFairy;
			break;
		case 40:
			go = ForestTitan;
			break;
		case 41:
			go = RockTitan;
			break;
		case 42:
			go = TowerTitan;
			break;
		case 43:
			go = LavaTitan;
			break;
		case 44:
			go = GreatLavaTitan;
			break;
		case 45:
			go = PumpKin;
			break;
		case 46:
			go = PumpKinWarrior;
			break;
		case 47:
			go = Mk1Ship;
			break;
		case 48:
			go = EmpireGunship;
			break;
		case 49:
			go = EmpireSpyer;
			break;
		case 50:
			go = SpaceMiner;
			break;
		case 51:
			go = PrivateShip;
			break;
		case 52:
			go = RobotWarrior;
			break;
		}
		// There is no bounds check here. A negative _color, or one at or past the array length,
		// throws IndexOutOfRangeException; for example, id 1 with color 1 throws, since
		// FireElement has one default slot.
		return go[_color];
	}
}

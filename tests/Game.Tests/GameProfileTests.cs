/*
 * Saves a GameProfile with serialize and reads it back with deserialize over an in-memory stream,
 * then checks the values come back. BuildProfile fills one entry of each nested kind: a main hero
 * with a skill and a weapon, a helper with a skill, a setting, mission stars, a friend and a mail.
 * Save writes the bytes with a BinaryWriter, and Load reads them into a new profile and asserts
 * the reader consumed every byte. The class does not derive from GameTestBase, so none of the
 * other tests' engine setup is involved.
 */
using System.IO;
using DataObject;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The profile's save record: written by GameProfile.serialize and read back by deserialize, as
	/// the local save does.
	/// </summary>
	[Collection("Engine")]
	public class GameProfileTests
	{
		static GameProfile BuildProfile()
		{
			var profile = new GameProfile();
			// The non-ASCII letter checks that strings survive the binary encoding, which
			// BinaryWriter writes as UTF-8 by default.
			profile.setUserDisplayName("Ann é");
			profile.setUserCoins(12345.5);
			profile.setUserDiamond(77);
			profile.setUserLv(9);
			profile.setUserCurrentMissionId(12);
			profile.setUserCurrentMissionWave(4);
			// A long past the int range, checking the field is written at full width.
			profile.setUserAdsLastPlayTime(1700000000L);

			var mainHero = new GameCharacter();
			mainHero.setCharacterId(1);
			mainHero.setCharacterDisplayName("Hero");
			mainHero.setLevel(25);
			// 1.5e12 is far beyond the int range, checking the attack keeps its full magnitude.
			mainHero.setFinalAttackValue(1.5e12);
			var ability = new GameCombo();
			ability.setGameComboId(100);
			ability.setGameComboType(3);
			ability.setGameComboLevel(2);
			ability.setGameComboEffect(0.25);
			mainHero.getSkillMap().Add(100, ability);
			var sword = new GameWeapon();
			sword.setGameWeaponId(1011);
			sword.setGameWeaponName("Sword");
			sword.setGameWeaponLevel(4);
			mainHero.getWeaponMap().Add(1, sword);
			profile.getMainHeroMap().Add(1, mainHero);

			var helper = new GameCharacter();
			helper.setCharacterId(2);
			helper.setLevel(10);
			helper.setCostOfNextLevel(640);
			var helperSkill = new GameCombo();
			helperSkill.setGameComboId(2);
			helperSkill.setGameComboLevel(1);
			helper.getSkillMap().Add(2, helperSkill);
			profile.getUserHeroMap().Add(2, helper);

			var setting = new UserSetting();
			setting.setItemId(5);
			setting.setItemValue(99);
			profile.getUserSettingMap().Add(5, setting);

			var stars = new GameMission();
			stars.setGameMissionId(3);
			stars.setGameMissionStar(2);
			profile.getMissionStars().Add(3, stars);

			var friend = new MiniUserProfile();
			friend.setUserName("Bob");
			friend.setUserIsOnline(true);
			profile.getUserFriendList().Add(friend);

			var mail = new MailReceived();
			mail.setMailSubject("Gift");
			mail.setGiftAmount(50);
			profile.getUserMailReceived().Add(mail);
			return profile;
		}

		static byte[] Save(GameProfile profile)
		{
			var stream = new MemoryStream();
			var writer = new BinaryWriter(stream);
			profile.serialize(writer);
			// Flushing ensures every written byte has reached the MemoryStream before ToArray
			// copies it.
			writer.Flush();
			return stream.ToArray();
		}

		static void Load(GameProfile profile, byte[] data)
		{
			var stream = new MemoryStream(data);
			profile.deserialize(new BinaryReader(stream));
			// Position equal to length means deserialize read exactly what serialize wrote; a
			// field written but not read, or read but not written, would leave them unequal.
			Assert.Equal(stream.Length, stream.Position);
		}

		[Fact]
		public void SavedProfileLoadsBackWithItsValues()
		{
			var loaded = new GameProfile();
			Load(loaded, Save(BuildProfile()));

			Assert.Equal("Ann é", loaded.getUserDisplayName());
			Assert.Equal(12345.5, (double)loaded.getUserCoins());
			Assert.Equal(77, (double)loaded.getUserDiamond());
			Assert.Equal(9, (int)loaded.getUserLv());
			Assert.Equal(12, (double)loaded.getUserCurrentMissionId());
			Assert.Equal(4, (double)loaded.getUserCurrentMissionWave());
			Assert.Equal(1700000000L, loaded.getUserAdsLastPlayTime());

			GameCharacter mainHero = loaded.getMainHeroMap()[1];
			Assert.Equal("Hero", mainHero.getCharacterDisplayName());
			Assert.Equal(25, (double)mainHero.getLevel());
			Assert.Equal(1.5e12, (double)mainHero.getFinalAttackValue());
			GameCombo ability = mainHero.getSkillMap()[100];
			Assert.Equal(3, ability.getGameComboType());
			Assert.Equal(2, (double)ability.getGameComboLevel());
			Assert.Equal(0.25, (double)ability.getGameComboEffect());
			GameWeapon sword = mainHero.getWeaponMap()[1];
			Assert.Equal(1011, sword.getGameWeaponId());
			Assert.Equal("Sword", sword.getGameWeaponName());
			Assert.Equal(4, (double)sword.getGameWeaponLevel());

			// Assert.Single shows the loaded helper map holds only the saved helper.
			GameCharacter helper = Assert.Single(loaded.getUserHeroMap()).Value;
			Assert.Equal(2, helper.getCharacterId());
			Assert.Equal(10, (double)helper.getLevel());
			Assert.Equal(640, (double)helper.getCostOfNextLevel());
			Assert.Equal(1, (double)helper.getSkillMap()[2].getGameComboLevel());

			Assert.Equal(99, (double)loaded.getUserSettingMap()[5].getItemValue());
			Assert.Equal(2, (int)loaded.getMissionStars()[3].getGameMissionStar());
			MiniUserProfile friend = Assert.Single(loaded.getUserFriendList());
			Assert.Equal("Bob", friend.getUserName());
			Assert.True(friend.getUserIsOnline());
			MailReceived mail = Assert.Single(loaded.getUserMailReceived());
			Assert.Equal("Gift", mail.getMailSubject());
			Assert.Equal(50, mail.getGiftAmount());
		}
	}
}

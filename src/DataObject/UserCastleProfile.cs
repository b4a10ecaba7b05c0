/*
 * Holds a castle profile for one game user ID. It has base and current inventory counts for wood,
 * soul and three rune-stone sizes, three maps keyed by number (UserCastleSetting,
 * UserCharacterWeapon, UserCastleTech) and a command string. serialize writes the base data, the
 * eleven scalars, each map as a 4-byte count followed by key/value pairs, and then the command
 * string. The two deserialize overloads read that layout back in the same order, clearing each map
 * before refilling it. copyFrom builds new map values through their own copyFrom; toString covers
 * only the scalars and the command.
 */
namespace DataObject{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Text;
	/// <summary>
	/// The attribute concerns .NET's own serializers; the byte layout for this class comes from
	/// serialize and the deserialize overloads.
	/// </summary>
	[Serializable]
	public class UserCastleProfile : AbstractContent{
		/// <summary>
		/// The only 64-bit scalar: it is written and read as 8 bytes, while the ten inventory
		/// fields after it take 4 bytes each.
		/// </summary>
		private long UserGameID;
		private int UserCastleWoodBaseInventroy;
		private int UserCastleWoodCurrentInventroy;
		private int UserCastleSoulBaseInventroy;
		private int UserCastleSoulCurrentInventroy;
		private int UserCastleRunesStoneSmallBaseInventroy;
		private int UserCastleRunesStoneSmallCurrentInventroy;
		private int UserCastleRunesStoneMiddleBaseInventroy;
		private int UserCastleRunesStoneMiddleCurrentInventroy;
		private int UserCastleRunesStoneLargeBaseInventroy;
		private int UserCastleRunesStoneLargeCurrentInventroy;
		/// <summary>
		/// The settings and tech maps use 4-byte int keys and the weapon map uses 8-byte long keys.
		/// The key widths on the wire follow these types, so changing a key type means changing
		/// both the write and the read.
		/// </summary>
		private Dictionary<int, UserCastleSetting> UserCastleSettingMap = new Dictionary<int, UserCastleSetting>();
		private Dictionary<long, UserCharacterWeapon> UserCharacterWeaponMap = new Dictionary<long, UserCharacterWeapon>();
		private Dictionary<int, UserCastleTech> UserCastleTechMap = new Dictionary<int, UserCastleTech>();
		private String UserCommand = string.Empty;

		public  UserCastleProfile(){
		}

		public long getUserGameID () {
			return this.UserGameID;
		}

		public void setUserGameID (long value) {
			this.UserGameID = value;
		}

		public int getUserCastleWoodBaseInventroy () {
			return this.UserCastleWoodBaseInventroy;
		}

		public void setUserCastleWoodBaseInventroy (int value) {
			this.UserCastleWoodBaseInventroy = value;
		}

		public int getUserCastleWoodCurrentInventroy () {
			return this.UserCastleWoodCurrentInventroy;
		}

		public void setUserCastleWoodCurrentInventroy (int value) {
			this.UserCastleWoodCurrentInventroy = value;
		}

		public int getUserCastleSoulBaseInventroy () {
			return this.UserCastleSoulBaseInventroy;
		}

		public void setUserCastleSoulBaseInventroy (int value) {
			this.UserCastleSoulBaseInventroy = value;
		}

		public int getUserCastleSoulCurrentInventroy () {
			return this.UserCastleSoulCurrentInventroy;
		}

		public void setUserCastleSoulCurrentInventroy (int value) {
			this.UserCastleSoulCurrentInventroy = value;
		}

		public int getUserCastleRunesStoneSmallBaseInventroy () {
			return this.UserCastleRunesStoneSmallBaseInventroy;
		}

		public void setUserCastleRunesStoneSmallBaseInventroy (int value) {
			this.UserCastleRunesStoneSmallBaseInventroy = value;
		}

		public int getUserCastleRunesStoneSmallCurrentInventroy () {
			return this.UserCastleRunesStoneSmallCurrentInventroy;
		}

		public void setUserCastleRunesStoneSmallCurrentInventroy (int value) {
			this.UserCastleRunesStoneSmallCurrentInventroy = value;
		}

		public int getUserCastleRunesStoneMiddleBaseInventroy () {
			return this.UserCastleRunesStoneMiddleBaseInventroy;
		}

		public void setUserCastleRunesStoneMiddleBaseInventroy (int value) {
			this.UserCastleRunesStoneMiddleBaseInventroy = value;
		}

		public int getUserCastleRunesStoneMiddleCurrentInventroy () {
			return this.UserCastleRunesStoneMiddleCurrentInventroy;
		}

		public void setUserCastleRunesStoneMiddleCurrentInventroy (int value) {
			this.UserCastleRunesStoneMiddleCurrentInventroy = value;
		}

		public int getUserCastleRunesStoneLargeBaseInventroy () {
			return this.UserCastleRunesStoneLargeBaseInventroy;
		}

		public void setUserCastleRunesStoneLargeBaseInventroy (int value) {
			this.UserCastleRunesStoneLargeBaseInventroy = value;
		}

		public int getUserCastleRunesStoneLargeCurrentInventroy () {
			return this.UserCastleRunesStoneLargeCurrentInventroy;
		}

		public void setUserCastleRunesStoneLargeCurrentInventroy (int value) {
			this.UserCastleRunesStoneLargeCurrentInventroy = value;
		}

		/// <summary>
		/// Returns the map object itself; entries added or removed through it change this profile.
		/// </summary>
		public Dictionary<int, UserCastleSetting> getUserCastleSettingMap () {
			return this.UserCastleSettingMap;
		}

		/// <summary>
		/// Keeps the given map without copying; serialize reads its Count, so it needs a non-null
		/// map.
		/// </summary>
		public void setUserCastleSettingMap (Dictionary<int, UserCastleSetting> value) {
			this.UserCastleSettingMap = value;
		}

		public Dictionary<long, UserCharacterWeapon> getUserCharacterWeaponMap () {
			return this.UserCharacterWeaponMap;
		}

		public void setUserCharacterWeaponMap (Dictionary<long, UserCharacterWeapon> value) {
			this.UserCharacterWeaponMap = value;
		}

		public Dictionary<int, UserCastleTech> getUserCastleTechMap () {
			return this.UserCastleTechMap;
		}

		public void setUserCastleTechMap (Dictionary<int, UserCastleTech> value) {
			this.UserCastleTechMap = value;
		}

		public String getUserCommand () {
			return this.UserCommand;
		}

		public void setUserCommand (String value) {
			this.UserCommand = value;
		}

		/// <summary>
		/// Scalars go first in declaration order: the game ID as 8 bytes, then ten 4-byte inventory
		/// values.
		/// </summary>
		public override void serialize (BinaryWriter writer) {
			base.serialize (writer);
			writer.Write (this.UserGameID);
			writer.Write (this.UserCastleWoodBaseInventroy);
			writer.Write (this.UserCastleWoodCurrentInventroy);
			writer.Write (this.UserCastleSoulBaseInventroy);
			writer.Write (this.UserCastleSoulCurrentInventroy);
			writer.Write (this.UserCastleRunesStoneSmallBaseInventroy);
			writer.Write (this.UserCastleRunesStoneSmallCurrentInventroy);
			writer.Write (this.UserCastleRunesStoneMiddleBaseInventroy);
			writer.Write (this.UserCastleRunesStoneMiddleCurrentInventroy);
			writer.Write (this.UserCastleRunesStoneLargeBaseInventroy);
			writer.Write (this.UserCastleRunesStoneLargeCurrentInventroy);
			// Each map is written as its Count, then, for each entry, the key followed by the
			// value's own serialize output. Dictionary enumeration order is not specified, but the
			// reader rebuilds the map by key, so the order of entries does not matter.
			int settingCount = this.UserCastleSettingMap.Count;
			writer.Write (settingCount);
			foreach( KeyValuePair<int, UserCastleSetting> settingEntry in this.UserCastleSettingMap){
				writer.Write(settingEntry.Key);
				settingEntry.Value.serialize(writer);
			}
			int weaponCount = this.UserCharacterWeaponMap.Count;
			writer.Write (weaponCount);
			// weaponEntry.Key is a long, so this Write emits 8 bytes, matching ReadInt64 on the
			// read side.
			foreach( KeyValuePair<long, UserCharacterWeapon> weaponEntry in this.UserCharacterWeaponMap){
				writer.Write(weaponEntry.Key);
				weaponEntry.Value.serialize(writer);
			}
			int techCount = this.UserCastleTechMap.Count;
			writer.Write (techCount);
			foreach( KeyValuePair<int, UserCastleTech> techEntry in this.UserCastleTechMap){
				writer.Write(techEntry.Key);
				techEntry.Value.serialize(writer);
			}
			// The command string is last; deserialize reads it as a 4-byte byte count followed by
			// UTF-8 bytes.
			putString(this.UserCommand,writer);
		}

		/// <summary>
		/// Reads the layout serialize writes. Each map is cleared before it is filled, so nothing
		/// from earlier contents survives. Example: a settings count of 2 reads key, setting, key,
		/// setting, then moves on to the weapon count.
		/// </summary>
		public override void deserialize (BinaryReader reader) {
			base.deserialize (reader);
			this.UserGameID = reader.ReadInt64();
			this.UserCastleWoodBaseInventroy = reader.ReadInt32();
			this.UserCastleWoodCurrentInventroy = reader.ReadInt32();
			this.UserCastleSoulBaseInventroy = reader.ReadInt32();
			this.UserCastleSoulCurrentInventroy = reader.ReadInt32();
			this.UserCastleRunesStoneSmallBaseInventroy = reader.ReadInt32();
			this.UserCastleRunesStoneSmallCurrentInventroy = reader.ReadInt32();
			this.UserCastleRunesStoneMiddleBaseInventroy = reader.ReadInt32();
			this.UserCastleRunesStoneMiddleCurrentInventroy = reader.ReadInt32();
			this.UserCastleRunesStoneLargeBaseInventroy = reader.ReadInt32();
			this.UserCastleRunesStoneLargeCurrentInventroy = reader.ReadInt32();
			// The count is read before Clear and before the loop; if it is 0 or negative the loop
			// does not run and the map ends up empty.
			int settingCount = reader.ReadInt32();
			this.UserCastleSettingMap.Clear ();
			for(int settingIndex = 0;settingIndex<settingCount;settingIndex++){
				int settingKey = reader.ReadInt32();
				UserCastleSetting setting = new UserCastleSetting();
				setting.deserialize(reader);
				// Dictionary.Add throws ArgumentException if the stream holds the same key twice,
				// so a duplicate key stops deserialization part way through.
				this.UserCastleSettingMap.Add(settingKey,setting);
			}
			int weaponCount = reader.ReadInt32();
			this.UserCharacterWeaponMap.Clear ();
			for(int weaponIndex = 0;weaponIndex<weaponCount;weaponIndex++){
				// Weapon keys are read as 8 bytes to match the long keys serialize writes; reading
				// 4 here would misalign every later value.
				long weaponKey = reader.ReadInt64();
				UserCharacterWeapon weapon = new UserCharacterWeapon();
				weapon.deserialize(reader);
				this.UserCharacterWeaponMap.Add(weaponKey,weapon);
			}
			int techCount = reader.ReadInt32();
			this.UserCastleTechMap.Clear ();
			for(int techIndex = 0;techIndex<techCount;techIndex++){
				int techKey = reader.ReadInt32();
				UserCastleTech tech = new UserCastleTech();
				tech.deserialize(reader);
				this.UserCastleTechMap.Add(techKey,tech);
			}
			// ReadBytes throws on a negative length. For a stream that ends early it returns fewer
			// bytes, which are decoded as they are.
			int commandLength = reader.ReadInt32 ();
			this.UserCommand =Encoding.UTF8.GetString (reader.ReadBytes(commandLength));
		}

		/// <summary>
		/// Mirrors the BinaryReader overload for BinaryReader2, handing the same reader to the base
		/// class and to each map value. Any layout change has to be made in both overloads and in
		/// serialize.
		/// </summary>
		public override void deserialize (BinaryReader2 reader) {
			base.deserialize (reader);
			this.UserGameID = reader.ReadInt64();
			this.UserCastleWoodBaseInventroy = reader.ReadInt32();
			this.UserCastleWoodCurrentInventroy = reader.ReadInt32();
			this.UserCastleSoulBaseInventroy = reader.ReadInt32();
			this.UserCastleSoulCurrentInventroy = reader.ReadInt32();
			this.UserCastleRunesStoneSmallBaseInventroy = reader.ReadInt32();
			this.UserCastleRunesStoneSmallCurrentInventroy = reader.ReadInt32();
			this.UserCastleRunesStoneMiddleBaseInventroy = reader.ReadInt32();
			this.UserCastleRunesStoneMiddleCurrentInventroy = reader.ReadInt32();
			this.UserCastleRunesStoneLargeBaseInventroy = reader.ReadInt32();
			this.UserCastleRunesStoneLargeCurrentInventroy = reader.ReadInt32();
			int settingCount = reader.ReadInt32();
			this.UserCastleSettingMap.Clear ();
			for(int settingIndex = 0;settingIndex<settingCount;settingIndex++){
				int settingKey = reader.ReadInt32();
				UserCastleSetting setting = new UserCastleSetting();
				setting.deserialize(reader);
				this.UserCastleSettingMap.Add(settingKey,setting);
			}
			int weaponCount = reader.ReadInt32();
			this.UserCharacterWeaponMap.Clear ();
			for(int weaponIndex = 0;weaponIndex<weaponCount;weaponIndex++){
				long weaponKey = reader.ReadInt64();
				UserCharacterWeapon weapon = new UserCharacterWeapon();
				weapon.deserialize(reader);
				this.UserCharacterWeaponMap.Add(weaponKey,weapon);
			}
			int techCount = reader.ReadInt32();
			this.UserCastleTechMap.Clear ();
			for(int techIndex = 0;techIndex<techCount;techIndex++){
				int techKey = reader.ReadInt32();
				UserCastleTech tech = new UserCastleTech();
				tech.deserialize(reader);
				this.UserCastleTechMap.Add(techKey,tech);
			}
			int commandLength = reader.ReadInt32 ();
			this.UserCommand =Encoding.UTF8.GetString (reader.ReadBytes(commandLength));
		}

		/// <summary>
		/// Returns a new default instance with empty maps, not a copy.
		/// </summary>
		public override IContent NewInstance () {
			return new UserCastleProfile();
		}

		/// <summary>
		/// Joins the eleven scalars and the command with no separators, so a game ID of 3 and a
		/// wood base of 40 begin the result with "340". Map contents are not included.
		/// </summary>
		public string toString() {
			String buffer = string.Empty;
			buffer+= UserGameID;
			buffer+= UserCastleWoodBaseInventroy;
			buffer+= UserCastleWoodCurrentInventroy;
			buffer+= UserCastleSoulBaseInventroy;
			buffer+= UserCastleSoulCurrentInventroy;
			buffer+= UserCastleRunesStoneSmallBaseInventroy;
			buffer+= UserCastleRunesStoneSmallCurrentInventroy;
			buffer+= UserCastleRunesStoneMiddleBaseInventroy;
			buffer+= UserCastleRunesStoneMiddleCurrentInventroy;
			buffer+= UserCastleRunesStoneLargeBaseInventroy;
			buffer+= UserCastleRunesStoneLargeCurrentInventroy ;
			buffer+= UserCommand;

			return buffer;
		}

		/// <summary>
		/// Like deserialize, each map is cleared before it is filled, so it ends up holding only
		/// the source's entries.
		/// </summary>
		public override void copyFrom(IContent copyTarget) {
			// When the argument is not a UserCastleProfile, including null, nothing changes.
			if (copyTarget is UserCastleProfile) {
				UserCastleProfile source = (UserCastleProfile)copyTarget;
				this.UserGameID = source.getUserGameID() ;
				this.UserCastleWoodBaseInventroy = source.getUserCastleWoodBaseInventroy();
				this.UserCastleWoodCurrentInventroy = source.getUserCastleWoodCurrentInventroy() ;
				this.UserCastleSoulBaseInventroy = source.getUserCastleSoulBaseInventroy() ;
				this.UserCastleSoulCurrentInventroy = source.getUserCastleSoulCurrentInventroy() ;
				this.UserCastleRunesStoneSmallBaseInventroy = source.getUserCastleRunesStoneSmallBaseInventroy() ;
				this.UserCastleRunesStoneSmallCurrentInventroy = source.getUserCastleRunesStoneSmallCurrentInventroy() ;
				this.UserCastleRunesStoneMiddleBaseInventroy = source.getUserCastleRunesStoneMiddleBaseInventroy() ;
				this.UserCastleRunesStoneMiddleCurrentInventroy = source.getUserCastleRunesStoneMiddleCurrentInventroy() ;
				this.UserCastleRunesStoneLargeBaseInventroy = source.getUserCastleRunesStoneLargeBaseInventroy() ;
				this.UserCastleRunesStoneLargeCurrentInventroy = source.getUserCastleRunesStoneLargeCurrentInventroy() ;
				this.UserCastleSettingMap.Clear ();
				// Each value is a new object filled by its own copyFrom, while keys are copied as
				// plain numbers, so no value object is shared with the source.
				foreach(KeyValuePair<int, UserCastleSetting> settingEntry in source.getUserCastleSettingMap()){
					UserCastleSetting settingCopy = new UserCastleSetting();
					settingCopy.copyFrom(settingEntry.Value);
					this.UserCastleSettingMap.Add(settingEntry.Key ,settingCopy);
				}
				this.UserCharacterWeaponMap.Clear ();
				foreach(KeyValuePair<long, UserCharacterWeapon> weaponEntry in source.getUserCharacterWeaponMap()){
					UserCharacterWeapon weaponCopy = new UserCharacterWeapon();
					weaponCopy.copyFrom(weaponEntry.Value);
					this.UserCharacterWeaponMap.Add(weaponEntry.Key,weaponCopy);
				}
				this.UserCastleTechMap.Clear ();
				foreach(KeyValuePair<int, UserCastleTech> techEntry in source.getUserCastleTechMap()){
					UserCastleTech techCopy = new UserCastleTech();
					techCopy.copyFrom(techEntry.Value);
					this.UserCastleTechMap.Add(techEntry.Key ,techCopy);
				}

				// Strings cannot be changed in .NET, so sharing the source's command string is
				// enough.
				this.UserCommand = source.getUserCommand() ;
			}
		}
	}
}

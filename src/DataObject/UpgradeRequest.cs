/*
 * Carries one upgrade request: upgradeTarget, upgradeCharacterId, evoCharacterId, six pre* and six
 * new* int values, upgradeType, a list of CharacterLite resources, a list of UserProfile entries
 * and a command string. serialize writes the base data, then the scalar fields, then each list as
 * a 4-byte count followed by its items, then the command string. Both deserialize overloads read
 * that layout back in the same order. copyFrom copies the values and builds new list items, while
 * toString covers only the scalars and the command.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace DataObject{
	/// <summary>
	/// The attribute only affects .NET's own serializers; the binary layout used here comes from
	/// serialize and deserialize.
	/// </summary>
	[System.Serializable]
	public class UpgradeRequest : AbstractContent
	{
		private long upgradeTarget;
		private int upgradeCharacterId ;
		private int evoCharacterId ;
		private int preLv;
		private int preHp;
		private int preAtk;
		private int preHeal;
		private int preDef;
		private int preExp;
		private int newLv;
		private int newHp;
		private int newAtk;
		private int newHeal;
		private int newDef;
		private int newExp;
		private int upgradeType ;

		/// <summary>
		/// Both lists start empty rather than null, so serialize can write a count of 0 for a fresh
		/// instance.
		/// </summary>
		private List<CharacterLite> resourceList = new List<CharacterLite>() ;
		private List<UserProfile> userProfile= new List<UserProfile>() ;

		private String userCommand = string.Empty;

		public UpgradeRequest ()
		{
		}

		public long getUpgradeTarget ()
		{
			return this.upgradeTarget;
		}

		public void setUpgradeTarget (long value)
		{
			this.upgradeTarget = value;
		}

		public int getUpgradeCharacterId ()
		{
			return this.upgradeCharacterId;
		}

		public void setUpgradeCharacterId (int value)
		{
			this.upgradeCharacterId = value;
		}

		public int getEvoCharacterId ()
		{
			return this.evoCharacterId;
		}

		public void setEvoCharacterId (int value)
		{
			this.evoCharacterId = value;
		}

		public int getPreLv ()
		{
			return this.preLv;
		}

		public void setPreLv (int value)
		{
			this.preLv = value;
		}

		public int getPreHp ()
		{
			return this.preHp;
		}

		public void setPreHp (int value)
		{
			this.preHp = value;
		}

		public int getPreAtk ()
		{
			return this.preAtk;
		}

		public void setPreAtk (int value)
		{
			this.preAtk = value;
		}

		public int getPreHeal ()
		{
			return this.preHeal;
		}

		public void setPreHeal (int value)
		{
			this.preHeal = value;
		}

		public int getPreDef ()
		{
			return this.preDef;
		}

		public void setPreDef (int value)
		{
			this.preDef = value;
		}

		public int getPreExp ()
		{
			return this.preExp;
		}

		public void setPreExp (int value)
		{
			this.preExp = value;
		}

		public int getNewLv ()
		{
			return this.newLv;
		}

		public void setNewLv (int value)
		{
			this.newLv = value;
		}

		public int getNewHp ()
		{
			return this.newHp;
		}

		public void setNewHp (int value)
		{
			this.newHp = value;
		}

		public int getNewAtk ()
		{
			return this.newAtk;
		}

		public void setNewAtk (int value)
		{
			this.newAtk = value;
		}

		public int getNewHeal ()
		{
			return this.newHeal;
		}

		public void setNewHeal (int value)
		{
			this.newHeal = value;
		}

		public int getNewDef ()
		{
			return this.newDef;
		}

		public void setNewDef (int value)
		{
			this.newDef = value;
		}

		public int getNewExp ()
		{
			return this.newExp;
		}

		public void setNewExp (int value)
		{
			this.newExp = value;
		}

		public int getUpgradeType ()
		{
			return this.upgradeType;
		}

		public void setUpgradeType (int value)
		{
			this.upgradeType = value;
		}

		/// <summary>
		/// Returns the list object itself, so adding or removing through it changes this request.
		/// </summary>
		public List<CharacterLite> getResourceList ()
		{
			return this.resourceList;
		}

		/// <summary>
		/// Stores the given list without copying; a null list makes serialize throw when it reads
		/// Count.
		/// </summary>
		public void setResourceList (List<CharacterLite> value)
		{
			this.resourceList = value;
		}

		public List<UserProfile> getUserProfile ()
		{
			return this.userProfile;
		}

		public void setUserProfile (List<UserProfile> value)
		{
			this.userProfile = value;
		}

		public String getUserCommand ()
		{
			return this.userCommand;
		}

		public void setUserCommand (String value)
		{
			this.userCommand = value;
		}

		/// <summary>
		/// Each list is written as its 4-byte Count followed by each item's own serialize output,
		/// with no per-item length. A reader can therefore find the profile count only after
		/// reading every CharacterLite exactly as it was written. Example: two resources and no
		/// profiles give count 2, two item blocks, then count 0.
		/// </summary>
		public override void serialize (BinaryWriter writer)
		{
			base.serialize (writer);
			writer.Write (this.upgradeTarget);
			writer.Write (this.upgradeCharacterId);
			writer.Write (this.evoCharacterId);
			writer.Write (this.preLv);
			writer.Write (this.preHp);
			writer.Write (this.preAtk);
			writer.Write (this.preHeal);
			writer.Write (this.preDef);
			writer.Write (this.preExp);
			writer.Write (this.newLv);
			writer.Write (this.newHp);
			writer.Write (this.newAtk);
			writer.Write (this.newHeal);
			writer.Write (this.newDef);
			writer.Write (this.newExp);
			writer.Write (this.upgradeType);
			writer.Write(this.resourceList.Count);
			foreach( CharacterLite character in this.resourceList)
			{
				character.serialize (writer);
			}
			writer.Write(this.userProfile.Count);
			foreach( UserProfile profile in this.userProfile)
			{
				profile.serialize (writer);
			}
			putString (this.userCommand,writer);
		}

		/// <summary>
		/// Reads the layout serialize writes. For each counted item a new object is created, fills
		/// itself from the stream, and is appended to the list. A count of 0 or less skips the
		/// loop.
		/// </summary>
		public override void deserialize (BinaryReader reader)
		{
			base.deserialize (reader);
			this.upgradeTarget = reader.ReadInt64 ();
			this.upgradeCharacterId = reader.ReadInt32 ();
			this.evoCharacterId = reader.ReadInt32 ();
			this.preLv = reader.ReadInt32 ();
			this.preHp = reader.ReadInt32 ();
			this.preAtk = reader.ReadInt32 ();
			this.preHeal = reader.ReadInt32 ();
			this.preDef = reader.ReadInt32 ();
			this.preExp = reader.ReadInt32 ();
			this.newLv = reader.ReadInt32 ();
			this.newHp = reader.ReadInt32 ();
			this.newAtk = reader.ReadInt32 ();
			this.newHeal = reader.ReadInt32 ();
			this.newDef = reader.ReadInt32 ();
			this.newExp = reader.ReadInt32 ();
			this.upgradeType = reader.ReadInt32 ();
			// The count must be read before the loop because it alone tells where the resource
			// items end and the profile count begins.
			int resourceCount = reader.ReadInt32 ();
			for(int i =0;i<resourceCount;i++){
				CharacterLite character = new CharacterLite ();
				character.deserialize (reader);
				this.resourceList.Add (character);
			}
			int profileCount = reader.ReadInt32 ();
			for(int j =0;j<profileCount;j++){
				UserProfile profile = new UserProfile ();
				profile.deserialize (reader);
				this.userProfile.Add (profile);
			}

			// The command string comes last, as a 4-byte byte count followed by that many UTF-8
			// bytes.
			int commandLength = reader.ReadInt32 ();
			this.userCommand =Encoding.UTF8.GetString (reader.ReadBytes(commandLength));
		}




		/// <summary>
		/// Same field order and list handling as the BinaryReader overload, but it reads from
		/// BinaryReader2 and passes that reader on to the base class and to each item's
		/// deserialize. Any layout change must be made in both overloads.
		/// </summary>
		public override void deserialize (BinaryReader2 reader)
		{
			base.deserialize (reader);
			this.upgradeTarget = reader.ReadInt64();
			this.upgradeCharacterId = reader.ReadInt32();
			this.evoCharacterId = reader.ReadInt32();
			this.preLv = reader.ReadInt32();
			this.preHp = reader.ReadInt32();
			this.preAtk = reader.ReadInt32();
			this.preHeal = reader.ReadInt32();
			this.preDef = reader.ReadInt32();
			this.preExp = reader.ReadInt32();
			this.newLv = reader.ReadInt32();
			this.newHp = reader.ReadInt32();
			this.newAtk = reader.ReadInt32();
			this.newHeal = reader.ReadInt32();
			this.newDef = reader.ReadInt32();
			this.newExp = reader.ReadInt32();
			this.upgradeType = reader.ReadInt32();
			int resourceCount = reader.ReadInt32 ();
			for(int i =0;i<resourceCount;i++){
				CharacterLite character = new CharacterLite ();
				character.deserialize(reader);
				this.resourceList.Add (character);
			}
			int profileCount = reader.ReadInt32 ();
			for(int j =0;j<profileCount;j++){
				UserProfile profile = new UserProfile ();
				profile.deserialize (reader);
				this.userProfile.Add (profile);
			}

			int commandLength = reader.ReadInt32 ();
			this.userCommand =Encoding.UTF8.GetString(reader.ReadBytes(commandLength));
		}


		/// <summary>
		/// Returns a new default instance, not a copy.
		/// </summary>
		public override IContent NewInstance(){	
			return new UpgradeRequest();
		}

		/// <summary>
		/// Concatenates the scalar fields and the command with no separators; the two lists are not
		/// included. For example, upgradeTarget 5 and upgradeCharacterId 12 begin the result with
		/// "512".
		/// </summary>
		public string toString() {
			String buffer = string.Empty;
			buffer+= upgradeTarget ;
			buffer+= upgradeCharacterId;
			buffer+= evoCharacterId;
			buffer+= preLv;
			buffer+= preHp;
			buffer+= preAtk;
			buffer+= preHeal;
			buffer+= preDef;
			buffer+= preExp;
			buffer+= newLv;
			buffer+= newHp;
			buffer+= newAtk;
			buffer+= newHeal;
			buffer+= newDef;
			buffer+= newExp;
			buffer+= upgradeType ;
			buffer+= userCommand;
			return buffer;
		}

		/// <summary>
		/// Does nothing unless the argument is an UpgradeRequest. Scalars and the command string
		/// are assigned directly.
		/// </summary>
		public override void copyFrom(IContent copyTarget) {
			if (copyTarget is UpgradeRequest) {
				UpgradeRequest source = (UpgradeRequest)copyTarget;
				this.upgradeTarget = source.getUpgradeTarget();
				this.upgradeCharacterId = source.getUpgradeCharacterId() ;
				this.evoCharacterId = source.getEvoCharacterId() ;
				this.preLv = source.getPreLv() ;
				this.preHp = source.getPreHp() ;
				this.preAtk = source.getPreAtk() ;
				this.preHeal = source.getPreHeal() ;
				this.preDef = source.getPreDef() ;
				this.preExp = source.getPreExp() ;
				this.newLv = source.getNewLv() ;
				this.newHp = source.getNewHp() ;
				this.newAtk = source.getNewAtk() ;
				this.newHeal = source.getNewHeal() ;
				this.newDef = source.getNewDef() ;
				this.newExp = source.getNewExp() ;
				this.upgradeType = source.getUpgradeType() ;
				// Each list item is copied into a new object so later edits to the source do not
				// show up here. Items this instance already holds are replaced.
				this.resourceList.Clear ();
				this.userProfile.Clear ();
				// The copyFrom of each new item decides how deeply that item is copied.
				foreach(CharacterLite character in source.getResourceList()){
					CharacterLite characterCopy = new CharacterLite();
					characterCopy.copyFrom (character);
					this.resourceList.Add (characterCopy);
				}
				foreach(UserProfile profile in source.getUserProfile()){
					UserProfile profileCopy = new UserProfile();
					profileCopy.copyFrom (profile);
					this.userProfile.Add (profileCopy);
				}
				this.userCommand = source.getUserCommand();

			}
		}
	}
}

/*
 * Describes one achievement, with an integer id and type plus text for an open condition, name,
 * gift and finish condition, and serializes it to a binary stream. The write order is id, open
 * condition, type, name, gift, finish condition, so the integer type sits between two strings.
 * deserialize reads the fields in exactly that order. copyFrom copies all six fields from another
 * GameAchievement, and toString joins them into one string.
 */
using System;
using System.IO;

namespace DataObject {
	[Serializable]
	public class GameAchievement: AbstractContent {
	
		private int gameAchievementId;
		
		
		///
		///<summary>
		///openCondition is featured by some model, so, it can't be an attribute.
		///add an interface for this solution.
		///</summary>
		private string gameAchievementOpenCondition = string.Empty;
		
		
		/// <summary>
		/// Stored as a plain int; nothing in this class limits its range.
		/// </summary>
		private int gameAchievementType;
		
		/// <summary>
		/// The string fields start as empty strings, so a new object holds no null text until a
		/// setter passes one in.
		/// </summary>
		private string gameAchievementName = string.Empty;
		private string gameAchievementGift = string.Empty;
		
		private string gameAchievementFinishCondition = string.Empty;
		
	
	
		public GameAchievement () {
		}
	
	
		public int getGameAchievementId () {
			return gameAchievementId;
		}
	
		public void setGameAchievementId (int value) {
			gameAchievementId = value;
		}
	
		public string getGameAchievementOpenCondition () {
			return gameAchievementOpenCondition;
		}
	
		public void setGameAchievementOpenCondition (string value) {
			gameAchievementOpenCondition = value;
		}
	
		public int getGameAchievementType () {
			return gameAchievementType;
		}
	
		public void setGameAchievementType (int value) {
			gameAchievementType = value;
		}
	
		public string getGameAchievementName () {
			return gameAchievementName;
		}
	
		public void setGameAchievementName (string value) {
			gameAchievementName = value;
		}
	
		public string getGameAchievementGift () {
			return gameAchievementGift;
		}
	
		public void setGameAchievementGift (string value) {
			gameAchievementGift = value;
		}
	
		public string getGameAchievementFinishCondition () {
			return gameAchievementFinishCondition;
		}
	
		public void setGameAchievementFinishCondition (string value) {
			gameAchievementFinishCondition = value;
		}
	
		/// <summary>
		/// Type is written between two strings. Reading it before the open condition would take the
		/// condition's length prefix as the type and misread every later field.
		/// </summary>
		public override void serialize (BinaryWriter writer) {
			base.serialize(writer);
			writer.Write(gameAchievementId);
			
			putString(this.gameAchievementOpenCondition, writer);
			 		writer.Write(gameAchievementType);
		 		putString(this.gameAchievementName, writer);
			putString(this.gameAchievementGift, writer);
			
			putString(this.gameAchievementFinishCondition, writer);
		}
	
	
		public override void deserialize (BinaryReader reader) {
			base.deserialize(reader);
			gameAchievementId = reader.ReadInt32();
			// The open condition arrives as a 32-bit byte count followed by that many UTF-8 bytes;
			// a count of 0 gives an empty string.
			int gameAchievementOpenConditionsize = reader.ReadInt32();
			gameAchievementOpenCondition = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(gameAchievementOpenConditionsize));
			
			 		gameAchievementType = reader.ReadInt32();
		 		int gameAchievementNamesize = reader.ReadInt32();
			gameAchievementName = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(gameAchievementNamesize));
			int gameAchievementGiftsize = reader.ReadInt32();
			gameAchievementGift = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(gameAchievementGiftsize));
			
			int gameAchievementFinishConditionsize = reader.ReadInt32();
			gameAchievementFinishCondition = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(gameAchievementFinishConditionsize));
		}
		
		public override IContent NewInstance () {
			return new GameAchievement();
		}
	
		/// <summary>
		/// Id 5, condition "c", type 2, name "n", gift "g" and finish "f" produce "5c2ngf", since
		/// the fields are not separated.
		/// </summary>
		public string toString () {
			string ret = string.Empty;
			ret += this.gameAchievementId;
			 		 ret += this.gameAchievementOpenCondition;
		 		ret += this.gameAchievementType;
		 		ret += this.gameAchievementName;
		    ret += this.gameAchievementGift;
		     ret += this.gameAchievementFinishCondition;
		
			return ret;
		}
	
		/// <summary>
		/// Passing any other type leaves the object unchanged. Strings are assigned directly, and
		/// because they are immutable, the two objects can share them.
		/// </summary>
		public override void copyFrom (IContent copyTarget) {
			if (copyTarget is GameAchievement) {
				GameAchievement copyFromVar = (GameAchievement)copyTarget;
				gameAchievementId = copyFromVar.getGameAchievementId();
				gameAchievementOpenCondition = copyFromVar.getGameAchievementOpenCondition();
				gameAchievementType = copyFromVar.getGameAchievementType();
				gameAchievementName = copyFromVar.getGameAchievementName();
				gameAchievementGift = copyFromVar.getGameAchievementGift();
				gameAchievementFinishCondition = copyFromVar.getGameAchievementFinishCondition();
			}
		}
	
	}
}

/*
 * Payload for an achievement definition, made of six fields with accessors, a binary form and a
 * field-by-field copy. serialize writes the base compressed flag, the three ints, the name as a
 * length-prefixed UTF-8 string, the gift int and then the finish-condition string. deserialize
 * reads the same sequence, so the two methods must change together.
 */
using System.IO;
using UnityEngine;
using System.Text;

namespace DataObject {
	public class AchievementDetail : AbstractContent {
		private int achiID = 0;
		private int achiOpenCondition = 0;
		private int achiType = 0;
		private string achiName = string.Empty;
		private int achiGiftDiamond = 0;
		private string achiFinishCondition = string.Empty;

		public int getAchiID() {
			return this.achiID;
		}
		
		public void setAchiID(int value) {
			this.achiID = value;			
		}
		
		public int getAchiOpenCondition() {
			return this.achiOpenCondition;
		}
		
		public void setAchiOpenCondition(int value) {
			this.achiOpenCondition = value;			
		}
		
		public int getAchiType() {
			return this.achiType;
		}
		
		public void setAchiType(int value) {
			this.achiType = value;			
		}

		public string getAchiName() {
			return this.achiName;
		}
		public void setAchiName(string value) {
			this.achiName = value;			
		}

		public int getAchiGiftDiamond() {
			return this.achiGiftDiamond;
		}
		
		public void setAchiGiftDiamond(int value) {
			this.achiGiftDiamond = value;			
		}

		public string getAchiFinishCondition() {
			return this.achiFinishCondition;
		}
		public void setAchiFinishCondition(string value) {
			this.achiFinishCondition = value;			
		}

		public override void serialize(BinaryWriter writer) {
			base.serialize(writer);
			writer.Write(achiID);
			writer.Write(achiOpenCondition);
			writer.Write(achiType);
			base.putString(achiName, writer);
			writer.Write(achiGiftDiamond);
			base.putString(achiFinishCondition, writer);
		}
		/// <summary>
		/// Mirrors serialize's order exactly, because reading any field out of order shifts every
		/// later value. Each string is read as a 4-byte byte count followed by that many bytes.
		/// </summary>
		public override void deserialize(BinaryReader reader) {
			base.deserialize(reader);
			achiID = reader.ReadInt32();
			achiOpenCondition = reader.ReadInt32();
			achiType = reader.ReadInt32();
		int lenachiName = reader.ReadInt32();
		 achiName = Encoding.UTF8.GetString(reader.ReadBytes(lenachiName));
			achiGiftDiamond = reader.ReadInt32();
		int lenachiFinishCondition = reader.ReadInt32();
		 achiFinishCondition = Encoding.UTF8.GetString(reader.ReadBytes(lenachiFinishCondition));
		}

		/// <summary>
		/// Returns a fresh instance with default fields, ready to be filled by deserialize.
		/// </summary>
		public override IContent NewInstance () {
			AchievementDetail newObject = new AchievementDetail();
			return newObject;
		}

		/// <summary>
		/// Concatenates the fields with no separator, so achiID 12 followed by achiOpenCondition 3
		/// starts the result as "123".
		/// </summary>
		public string toString () {
			string returnValue = string.Empty;
			returnValue = returnValue + achiID;
			returnValue = returnValue + achiOpenCondition;
			returnValue = returnValue + achiType;
			returnValue = returnValue + achiName;
			returnValue = returnValue + achiGiftDiamond;
			returnValue = returnValue + achiFinishCondition;
			return returnValue;
		}

		/// <summary>
		/// Copies only from an AchievementDetail source; any other IContent leaves this object
		/// unchanged. Routing fields and the password are not copied here.
		/// </summary>
		public override void copyFrom(IContent copyTarget) {
			if (copyTarget is AchievementDetail) {
				AchievementDetail copyObject = (AchievementDetail)copyTarget;
				this.achiID = copyObject.getAchiID();
				this.achiOpenCondition = copyObject.getAchiOpenCondition();
				this.achiType = copyObject.getAchiType();
				this.achiName = copyObject.getAchiName();
				this.achiGiftDiamond = copyObject.getAchiGiftDiamond();
				this.achiFinishCondition = copyObject.getAchiFinishCondition();
			}
		}
	}
}

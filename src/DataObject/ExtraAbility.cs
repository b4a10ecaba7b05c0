/*
 * Describes one ability record with an id, name, description, type and effect value, and converts
 * it to and from a binary stream. After whatever the base class writes, the wire order is id,
 * name, description, type, effect. serialize and both deserialize overloads must keep that order
 * in step. NewInstance returns a fresh default object, and copyFrom takes every field from another
 * ExtraAbility.
 */
using System;
using System.IO;

namespace DataObject {
	[Serializable]
	public class ExtraAbility: AbstractContent {
	
		private int abilityId;
		/// <summary>
		/// The two text fields start as empty strings rather than null, so a freshly constructed
		/// object never holds null text.
		/// </summary>
		private string abilityName = string.Empty;
		private string abilityDesc = string.Empty;
		private int abilityType;
		private int valueEffect;
	
	
		public ExtraAbility () {
		}
	
	
		public int getAbilityId () {
			return abilityId;
		}
	
		public void setAbilityId (int value) {
			abilityId = value;
		}
	
		public string getAbilityName () {
			return abilityName;
		}
	
		public void setAbilityName (string value) {
			abilityName = value;
		}
	
		public string getAbilityDesc () {
			return abilityDesc;
		}
	
		public void setAbilityDesc (string value) {
			abilityDesc = value;
		}
	
		public int getAbilityType () {
			return abilityType;
		}
	
		public void setAbilityType (int value) {
			abilityType = value;
		}
	
		public int getValueEffect () {
			return valueEffect;
		}
	
		public void setValueEffect (int value) {
			valueEffect = value;
		}
	
		public override void serialize (BinaryWriter writer) {
			base.serialize(writer);
			writer.Write(abilityId);
			
			putString(this.abilityName, writer);
			putString(this.abilityDesc, writer);
			 		writer.Write(abilityType);
		 		writer.Write(valueEffect);
		}
	
	
		public override void deserialize (BinaryReader reader) {
			base.deserialize(reader);
			abilityId = reader.ReadInt32();
			// Each string is a 32-bit length followed by that many UTF-8 bytes. If the stream ends
			// early, BinaryReader.ReadBytes returns fewer bytes, so a truncated name decodes short
			// rather than failing at this point.
			int abilityNamesize = reader.ReadInt32();
			abilityName = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(abilityNamesize));
			int abilityDescsize = reader.ReadInt32();
			abilityDesc = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(abilityDescsize));
			
			 		abilityType = reader.ReadInt32();
		 		valueEffect = reader.ReadInt32();
		}
	
		public override void deserialize (BinaryReader2 reader) {
			base.deserialize(reader);
			abilityId = reader.ReadInt32();
			int abilityNamesize = reader.ReadInt32();
			abilityName = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(abilityNamesize));
			int abilityDescsize = reader.ReadInt32();
			abilityDesc = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(abilityDescsize));
			
			 		abilityType = reader.ReadInt32();
		 		valueEffect = reader.ReadInt32();
		}
		
		public override IContent NewInstance () {
			return new ExtraAbility();
		}
	
		/// <summary>
		/// With no separator, id 3, name "Fire", description "Hot", type 1 and effect 20 produce
		/// "3FireHot120".
		/// </summary>
		public string toString () {
			string ret = string.Empty;
			ret += this.abilityId;
			 		ret += this.abilityName;
		 		ret += this.abilityDesc;
		 		ret += this.abilityType;
		 		ret += this.valueEffect;
			return ret;
		}
	
		/// <summary>
		/// Strings are assigned by reference, but because strings are immutable, later changes to
		/// the source can't alter this copy. A non-ExtraAbility argument changes nothing.
		/// </summary>
		public override void copyFrom (IContent copyTarget) {
			if (copyTarget is ExtraAbility) {
				ExtraAbility copyFromVar = (ExtraAbility)copyTarget;
				abilityId = copyFromVar.getAbilityId();
				abilityName = copyFromVar.getAbilityName();
				abilityDesc = copyFromVar.getAbilityDesc();
				abilityType = copyFromVar.getAbilityType();
				valueEffect = copyFromVar.getValueEffect();
			}
		}
	
	}
}

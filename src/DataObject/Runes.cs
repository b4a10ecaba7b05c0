/*
 * Holds one rune record as thirty-five integer fields and a name, each reached through a plain
 * get/set pair that stores the value with no check. serialize writes the inherited content first
 * and then every field in one fixed order, and the two deserialize overloads read that exact order
 * back. A field added, removed or moved in one of these three must be changed the same way in the
 * other two. NewInstance hands out a blank Runes, and copyFrom fills an existing one from another
 * Runes while ignoring any other content type. toString runs the values together into one string
 * with nothing between them.
 */
using System;
using System.IO;
using System.Text;

namespace DataObject{
	[System.Serializable]
	public class Runes : AbstractContent {
		/// <summary>
		/// Declaration order here matches the write order in serialize and the read order in both
		/// deserialize overloads, field for field.
		/// </summary>
		private int runesUniKey;
		private int runesRandAbilityKey;
		private int runesLevel;
		private int runesExp;
		/// <summary>
		/// Starts as an empty string rather than null, so a fresh Runes hands putString an empty
		/// name and toString adds nothing for it.
		/// </summary>
		private string runesName = string.Empty;
		private int runesGrade;
		private int runesPosition;
		private int runesFamilyID;
		/// <summary>
		/// The four numbered type/value pairs are separate fields, not an array; every method below
		/// lists them as type then value, 1 through 4, and that interleaved order is part of the
		/// binary layout.
		/// </summary>
		private int runesType1;
		private int runesValues1;
		private int runesType2;
		private int runesValues2;
		private int runesType3;
		private int runesValues3;
		private int runesType4;
		private int runesValues4;
		/// <summary>
		/// Five more type/value pairs follow the same pattern; these ten fields are written and
		/// read between the fourth value and the first family pair.
		/// </summary>
		private int runesAdditionalAbilityType1;
		private int runesAdditionalAbilityValue1;
		private int runesAdditionalAbilityType2;
		private int runesAdditionalAbilityValue2;
		private int runesAdditionalAbilityType3;
		private int runesAdditionalAbilityValue3;
		private int runesAdditionalAbilityType4;
		private int runesAdditionalAbilityValue4;
		private int runesAdditionalAbilityType5;
		private int runesAdditionalAbilityValue5;
		/// <summary>
		/// The five family pairs close the record: they are the last ten integers serialize writes
		/// and deserialize reads.
		/// </summary>
		private int runesAdditionalFamilyType1;
		private int runesAdditionalFamilyValue1;
		private int runesAdditionalFamilyType2;
		private int runesAdditionalFamilyValue2;
		private int runesAdditionalFamilyType3;
		private int runesAdditionalFamilyValue3;
		private int runesAdditionalFamilyType4;
		private int runesAdditionalFamilyValue4;
		private int runesAdditionalFamilyType5;
		private int runesAdditionalFamilyValue5;

		/// <summary>
		/// A new instance has every integer at zero and an empty name, which is the state
		/// NewInstance returns.
		/// </summary>
		public Runes(){}

		public int getRunesUniKey() {
			return this.runesUniKey;
		}
		/// <summary>
		/// Like every setter here, this stores the value unchanged: there is no range, sign or
		/// duplicate check, so any int, negative ones included, is kept and later serialized as is.
		/// </summary>
		public void setRunesUniKey(int value) {
			this.runesUniKey=value;
		}
		public int getRunesRandAbilityKey() {
			return this.runesRandAbilityKey;
		}
		public void setRunesRandAbilityKey(int value) {
			this.runesRandAbilityKey=value;
		}
		public int getRunesLevel() {
			return this.runesLevel;
		}
		public void setRunesLevel(int value) {
			this.runesLevel=value;
		}
		public int getRunesExp() {
			return this.runesExp;
		}
		public void setRunesExp(int value) {
			this.runesExp=value;
		}
		public string getRunesName() {
			return this.runesName;
		}
		/// <summary>
		/// A null value is stored as given; toString then contributes nothing for it, since C#
		/// string concatenation treats null as empty.
		/// </summary>
		public void setRunesName(string value) {
			this.runesName=value;
		}
		public int getRunesGrade() {
			return this.runesGrade;
		}
		public void setRunesGrade(int value) {
			this.runesGrade=value;
		}
		public int getRunesPosition() {
			return this.runesPosition;
		}
		public void setRunesPosition(int value) {
			this.runesPosition=value;
		}
		public int getRunesFamilyID() {
			return this.runesFamilyID;
		}
		public void setRunesFamilyID(int value) {
			this.runesFamilyID=value;
		}
		public int getRunesType1() {
			return this.runesType1;
		}
		public void setRunesType1(int value) {
			this.runesType1=value;
		}
		public int getRunesValues1() {
			return this.runesValues1;
		}
		public void setRunesValues1(int value) {
			this.runesValues1=value;
		}
		public int getRunesType2() {
			return this.runesType2;
		}
		public void setRunesType2(int value) {
			this.runesType2=value;
		}
		public int getRunesValues2() {
			return this.runesValues2;
		}
		public void setRunesValues2(int value) {
			this.runesValues2=value;
		}
		public int getRunesType3() {
			return this.runesType3;
		}
		public void setRunesType3(int value) {
			this.runesType3=value;
		}
		public int getRunesValues3() {
			return this.runesValues3;
		}
		public void setRunesValues3(int value) {
			this.runesValues3=value;
		}
		public int getRunesType4() {
			return this.runesType4;
		}
		public void setRunesType4(int value) {
			this.runesType4=value;
		}
		public int getRunesValues4() {
			return this.runesValues4;
		}
		public void setRunesValues4(int value) {
			this.runesValues4=value;
		}
		public int getRunesAdditionalAbilityType1() {
			return this.runesAdditionalAbilityType1;
		}
		public void setRunesAdditionalAbilityType1(int value) {
			this.runesAdditionalAbilityType1=value;
		}
		public int getRunesAdditionalAbilityValue1() {
			return this.runesAdditionalAbilityValue1;
		}
		public void setRunesAdditionalAbilityValue1(int value) {
			this.runesAdditionalAbilityValue1=value;
		}
		public int getRunesAdditionalAbilityType2() {
			return this.runesAdditionalAbilityType2;
		}
		public void setRunesAdditionalAbilityType2(int value) {
			this.runesAdditionalAbilityType2=value;
		}
		public int getRunesAdditionalAbilityValue2() {
			return this.runesAdditionalAbilityValue2;
		}
		public void setRunesAdditionalAbilityValue2(int value) {
			this.runesAdditionalAbilityValue2=value;
		}
		public int getRunesAdditionalAbilityType3() {
			return this.runesAdditionalAbilityType3;
		}
		public void setRunesAdditionalAbilityType3(int value) {
			this.runesAdditionalAbilityType3=value;
		}
		public int getRunesAdditionalAbilityValue3() {
			return this.runesAdditionalAbilityValue3;
		}
		public void setRunesAdditionalAbilityValue3(int value) {
			this.runesAdditionalAbilityValue3=value;
		}
		public int getRunesAdditionalAbilityType4() {
			return this.runesAdditionalAbilityType4;
		}
		public void setRunesAdditionalAbilityType4(int value) {
			this.runesAdditionalAbilityType4=value;
		}
		public int getRunesAdditionalAbilityValue4() {
			return this.runesAdditionalAbilityValue4;
		}
		public void setRunesAdditionalAbilityValue4(int value) {
			this.runesAdditionalAbilityValue4=value;
		}
		public int getRunesAdditionalAbilityType5() {
			return this.runesAdditionalAbilityType5;
		}
		public void setRunesAdditionalAbilityType5(int value) {
			this.runesAdditionalAbilityType5=value;
		}
		public int getRunesAdditionalAbilityValue5() {
			return this.runesAdditionalAbilityValue5;
		}
		public void setRunesAdditionalAbilityValue5(int value) {
			this.runesAdditionalAbilityValue5=value;
		}
		public int getRunesAdditionalFamilyType1() {
			return this.runesAdditionalFamilyType1;
		}
		public void setRunesAdditionalFamilyType1(int value) {
			this.runesAdditionalFamilyType1=value;
		}
		public int getRunesAdditionalFamilyValue1() {
			return this.runesAdditionalFamilyValue1;
		}
		public void setRunesAdditionalFamilyValue1(int value) {
			this.runesAdditionalFamilyValue1=value;
		}
		public int getRunesAdditionalFamilyType2() {
			return this.runesAdditionalFamilyType2;
		}
		public void setRunesAdditionalFamilyType2(int value) {
			this.runesAdditionalFamilyType2=value;
		}
		public int getRunesAdditionalFamilyValue2() {
			return this.runesAdditionalFamilyValue2;
		}
		public void setRunesAdditionalFamilyValue2(int value) {
			this.runesAdditionalFamilyValue2=value;
		}
		public int getRunesAdditionalFamilyType3() {
			return this.runesAdditionalFamilyType3;
		}
		public void setRunesAdditionalFamilyType3(int value) {
			this.runesAdditionalFamilyType3=value;
		}
		public int getRunesAdditionalFamilyValue3() {
			return this.runesAdditionalFamilyValue3;
		}
		public void setRunesAdditionalFamilyValue3(int value) {
			this.runesAdditionalFamilyValue3=value;
		}
		public int getRunesAdditionalFamilyType4() {
			return this.runesAdditionalFamilyType4;
		}
		public void setRunesAdditionalFamilyType4(int value) {
			this.runesAdditionalFamilyType4=value;
		}
		public int getRunesAdditionalFamilyValue4() {
			return this.runesAdditionalFamilyValue4;
		}
		public void setRunesAdditionalFamilyValue4(int value) {
			this.runesAdditionalFamilyValue4=value;
		}
		public int getRunesAdditionalFamilyType5() {
			return this.runesAdditionalFamilyType5;
		}
		public void setRunesAdditionalFamilyType5(int value) {
			this.runesAdditionalFamilyType5=value;
		}
		public int getRunesAdditionalFamilyValue5() {
			return this.runesAdditionalFamilyValue5;
		}
		public void setRunesAdditionalFamilyValue5(int value) {
			this.runesAdditionalFamilyValue5=value;
		}
		/// <summary>
		/// Writes the inherited content first and then this record's fields; the base call must
		/// stay first because both deserialize overloads also read base content before any Runes
		/// field.
		/// </summary>
		public override void serialize(BinaryWriter writer){
			base.serialize (writer);
			// BinaryWriter.Write(int) emits 4 little-endian bytes, so the four fields before the
			// name take 16 bytes, which ReadInt32 reads back one by one.
			writer.Write (this.runesUniKey);
			writer.Write (this.runesRandAbilityKey);
			writer.Write (this.runesLevel);
			writer.Write (this.runesExp);
			// The name sits between two runs of integers; deserialize reads it back as a 32-bit
			// byte count followed by that many UTF-8 bytes, so putString must produce that layout
			// or every field after it shifts.
			putString(this.runesName,writer);
			// The remaining 31 integers take 124 bytes; with a two-byte name in the read layout
			// (4-byte count plus 2 bytes), the Runes part of the stream is 16 + 6 + 124 = 146
			// bytes after the base content.
			writer.Write (this.runesGrade);
			writer.Write (this.runesPosition);
			writer.Write (this.runesFamilyID);
			writer.Write (this.runesType1);
			writer.Write (this.runesValues1);
			writer.Write (this.runesType2);
			writer.Write (this.runesValues2);
			writer.Write (this.runesType3);
			writer.Write (this.runesValues3);
			writer.Write (this.runesType4);
			writer.Write (this.runesValues4);
			writer.Write (this.runesAdditionalAbilityType1);
			writer.Write (this.runesAdditionalAbilityValue1);
			writer.Write (this.runesAdditionalAbilityType2);
			writer.Write (this.runesAdditionalAbilityValue2);
			writer.Write (this.runesAdditionalAbilityType3);
			writer.Write (this.runesAdditionalAbilityValue3);
			writer.Write (this.runesAdditionalAbilityType4);
			writer.Write (this.runesAdditionalAbilityValue4);
			writer.Write (this.runesAdditionalAbilityType5);
			writer.Write (this.runesAdditionalAbilityValue5);
			writer.Write (this.runesAdditionalFamilyType1);
			writer.Write (this.runesAdditionalFamilyValue1);
			writer.Write (this.runesAdditionalFamilyType2);
			writer.Write (this.runesAdditionalFamilyValue2);
			writer.Write (this.runesAdditionalFamilyType3);
			writer.Write (this.runesAdditionalFamilyValue3);
			writer.Write (this.runesAdditionalFamilyType4);
			writer.Write (this.runesAdditionalFamilyValue4);
			writer.Write (this.runesAdditionalFamilyType5);
			writer.Write (this.runesAdditionalFamilyValue5);
		}
		/// <summary>
		/// Reads fields back in the exact order serialize wrote them; a stream written with a
		/// different field order is not detected here, and its values land in the wrong fields.
		/// </summary>
		public override void deserialize(BinaryReader reader){
			base.deserialize (reader);
			this.runesUniKey = reader.ReadInt32 ();
			this.runesRandAbilityKey = reader.ReadInt32 ();
			this.runesLevel = reader.ReadInt32 ();
			this.runesExp = reader.ReadInt32 ();
			// This count is a number of UTF-8 bytes, not characters; 0 gives an empty name, a
			// negative count makes BinaryReader.ReadBytes throw, and if the stream ends early
			// ReadBytes returns fewer bytes and the later ReadInt32 calls reach end of stream.
			int length_0 = reader.ReadInt32 ();
			// Encoding.UTF8 replaces byte sequences that are not valid UTF-8 with the replacement
			// character instead of throwing.
			this.runesName = Encoding.UTF8.GetString (reader.ReadBytes (length_0));
			this.runesGrade = reader.ReadInt32 ();
			this.runesPosition = reader.ReadInt32 ();
			this.runesFamilyID = reader.ReadInt32 ();
			this.runesType1 = reader.ReadInt32 ();
			this.runesValues1 = reader.ReadInt32 ();
			this.runesType2 = reader.ReadInt32 ();
			this.runesValues2 = reader.ReadInt32 ();
			this.runesType3 = reader.ReadInt32 ();
			this.runesValues3 = reader.ReadInt32 ();
			this.runesType4 = reader.ReadInt32 ();
			this.runesValues4 = reader.ReadInt32 ();
			this.runesAdditionalAbilityType1 = reader.ReadInt32 ();
			this.runesAdditionalAbilityValue1 = reader.ReadInt32 ();
			this.runesAdditionalAbilityType2 = reader.ReadInt32 ();
			this.runesAdditionalAbilityValue2 = reader.ReadInt32 ();
			this.runesAdditionalAbilityType3 = reader.ReadInt32 ();
			this.runesAdditionalAbilityValue3 = reader.ReadInt32 ();
			this.runesAdditionalAbilityType4 = reader.ReadInt32 ();
			this.runesAdditionalAbilityValue4 = reader.ReadInt32 ();
			this.runesAdditionalAbilityType5 = reader.ReadInt32 ();
			this.runesAdditionalAbilityValue5 = reader.ReadInt32 ();
			this.runesAdditionalFamilyType1 = reader.ReadInt32 ();
			this.runesAdditionalFamilyValue1 = reader.ReadInt32 ();
			this.runesAdditionalFamilyType2 = reader.ReadInt32 ();
			this.runesAdditionalFamilyValue2 = reader.ReadInt32 ();
			this.runesAdditionalFamilyType3 = reader.ReadInt32 ();
			this.runesAdditionalFamilyValue3 = reader.ReadInt32 ();
			this.runesAdditionalFamilyType4 = reader.ReadInt32 ();
			this.runesAdditionalFamilyValue4 = reader.ReadInt32 ();
			this.runesAdditionalFamilyType5 = reader.ReadInt32 ();
			this.runesAdditionalFamilyValue5 = reader.ReadInt32 ();
		}
		/// <summary>
		/// Same field sequence as the BinaryReader overload, read through a BinaryReader2; the two
		/// bodies are line-for-line alike and must be kept in step with each other and with
		/// serialize.
		/// </summary>
		public override void deserialize(BinaryReader2 reader){
			base.deserialize (reader);
			this.runesUniKey = reader.ReadInt32 ();
			this.runesRandAbilityKey = reader.ReadInt32 ();
			this.runesLevel = reader.ReadInt32 ();
			this.runesExp = reader.ReadInt32 ();
			int length_0 = reader.ReadInt32 ();
			this.runesName = Encoding.UTF8.GetString (reader.ReadBytes (length_0));
			this.runesGrade = reader.ReadInt32 ();
			this.runesPosition = reader.ReadInt32 ();
			this.runesFamilyID = reader.ReadInt32 ();
			this.runesType1 = reader.ReadInt32 ();
			this.runesValues1 = reader.ReadInt32 ();
			this.runesType2 = reader.ReadInt32 ();
			this.runesValues2 = reader.ReadInt32 ();
			this.runesType3 = reader.ReadInt32 ();
			this.runesValues3 = reader.ReadInt32 ();
			this.runesType4 = reader.ReadInt32 ();
			this.runesValues4 = reader.ReadInt32 ();
			this.runesAdditionalAbilityType1 = reader.ReadInt32 ();
			this.runesAdditionalAbilityValue1 = reader.ReadInt32 ();
			this.runesAdditionalAbilityType2 = reader.ReadInt32 ();
			this.runesAdditionalAbilityValue2 = reader.ReadInt32 ();
			this.runesAdditionalAbilityType3 = reader.ReadInt32 ();
			this.runesAdditionalAbilityValue3 = reader.ReadInt32 ();
			this.runesAdditionalAbilityType4 = reader.ReadInt32 ();
			this.runesAdditionalAbilityValue4 = reader.ReadInt32 ();
			this.runesAdditionalAbilityType5 = reader.ReadInt32 ();
			this.runesAdditionalAbilityValue5 = reader.ReadInt32 ();
			this.runesAdditionalFamilyType1 = reader.ReadInt32 ();
			this.runesAdditionalFamilyValue1 = reader.ReadInt32 ();
			this.runesAdditionalFamilyType2 = reader.ReadInt32 ();
			this.runesAdditionalFamilyValue2 = reader.ReadInt32 ();
			this.runesAdditionalFamilyType3 = reader.ReadInt32 ();
			this.runesAdditionalFamilyValue3 = reader.ReadInt32 ();
			this.runesAdditionalFamilyType4 = reader.ReadInt32 ();
			this.runesAdditionalFamilyValue4 = reader.ReadInt32 ();
			this.runesAdditionalFamilyType5 = reader.ReadInt32 ();
			this.runesAdditionalFamilyValue5 = reader.ReadInt32 ();
		}
		/// <summary>
		/// Returns a blank Runes, not a copy of this one; to give it this record's Runes fields,
		/// copyFrom has to be called on the result with the source.
		/// </summary>
		public override IContent NewInstance(){
			return new  Runes();
		}

		/// <summary>
		/// Lowercase toString is a separate method from object.ToString, so string formatting
		/// elsewhere does not call it. Values are appended in declaration order with no separator:
		/// UniKey 12 and RandAbilityKey 3 start the result as "123", the same text UniKey 1 and
		/// RandAbilityKey 23 would give.
		/// </summary>
		public string toString(){
			string str= string.Empty;
			str+=this.runesUniKey;
			str+=this.runesRandAbilityKey;
			str+=this.runesLevel;
			str+=this.runesExp;
			str+=this.runesName;
			str+=this.runesGrade;
			str+=this.runesPosition;
			str+=this.runesFamilyID;
			str+=this.runesType1;
			str+=this.runesValues1;
			str+=this.runesType2;
			str+=this.runesValues2;
			str+=this.runesType3;
			str+=this.runesValues3;
			str+=this.runesType4;
			str+=this.runesValues4;
			str+=this.runesAdditionalAbilityType1;
			str+=this.runesAdditionalAbilityValue1;
			str+=this.runesAdditionalAbilityType2;
			str+=this.runesAdditionalAbilityValue2;
			str+=this.runesAdditionalAbilityType3;
			str+=this.runesAdditionalAbilityValue3;
			str+=this.runesAdditionalAbilityType4;
			str+=this.runesAdditionalAbilityValue4;
			str+=this.runesAdditionalAbilityType5;
			str+=this.runesAdditionalAbilityValue5;
			str+=this.runesAdditionalFamilyType1;
			str+=this.runesAdditionalFamilyValue1;
			str+=this.runesAdditionalFamilyType2;
			str+=this.runesAdditionalFamilyValue2;
			str+=this.runesAdditionalFamilyType3;
			str+=this.runesAdditionalFamilyValue3;
			str+=this.runesAdditionalFamilyType4;
			str+=this.runesAdditionalFamilyValue4;
			str+=this.runesAdditionalFamilyType5;
			str+=this.runesAdditionalFamilyValue5;
			return str;
		}


		/// <summary>
		/// Overwrites each Runes field with the matching getter value from copyTarget; if
		/// copyTarget is any other type, or null, the is test fails and nothing changes. Only
		/// fields declared in this class are copied, since no base copy is called.
		/// </summary>
		public override void copyFrom (IContent copyTarget){
			if (copyTarget is Runes) {
				Runes copyObject=(Runes)copyTarget;
				// No field depends on another, so the order of these assignments has no effect on
				// the result.
				this.runesUniKey = copyObject.getRunesUniKey();
				this.runesRandAbilityKey = copyObject.getRunesRandAbilityKey();
				this.runesLevel = copyObject.getRunesLevel();
				this.runesExp = copyObject.getRunesExp();
				// The source's name reference is shared, and since strings are immutable neither
				// object can alter the other's name through it.
				this.runesName = copyObject.getRunesName();
				this.runesGrade = copyObject.getRunesGrade();
				this.runesPosition = copyObject.getRunesPosition();
				this.runesFamilyID = copyObject.getRunesFamilyID();
				this.runesType1 = copyObject.getRunesType1();
				this.runesValues1 = copyObject.getRunesValues1();
				this.runesType2 = copyObject.getRunesType2();
				this.runesValues2 = copyObject.getRunesValues2();
				this.runesType3 = copyObject.getRunesType3();
				this.runesValues3 = copyObject.getRunesValues3();
				this.runesType4 = copyObject.getRunesType4();
				this.runesValues4 = copyObject.getRunesValues4();
				this.runesAdditionalAbilityType1 = copyObject.getRunesAdditionalAbilityType1();
				this.runesAdditionalAbilityValue1 = copyObject.getRunesAdditionalAbilityValue1();
				this.runesAdditionalAbilityType2 = copyObject.getRunesAdditionalAbilityType2();
				this.runesAdditionalAbilityValue2 = copyObject.getRunesAdditionalAbilityValue2();
				this.runesAdditionalAbilityType3 = copyObject.getRunesAdditionalAbilityType3();
				this.runesAdditionalAbilityValue3 = copyObject.getRunesAdditionalAbilityValue3();
				this.runesAdditionalAbilityType4 = copyObject.getRunesAdditionalAbilityType4();
				this.runesAdditionalAbilityValue4 = copyObject.getRunesAdditionalAbilityValue4();
				this.runesAdditionalAbilityType5 = copyObject.getRunesAdditionalAbilityType5();
				this.runesAdditionalAbilityValue5 = copyObject.getRunesAdditionalAbilityValue5();
				this.runesAdditionalFamilyType1 = copyObject.getRunesAdditionalFamilyType1();
				this.runesAdditionalFamilyValue1 = copyObject.getRunesAdditionalFamilyValue1();
				this.runesAdditionalFamilyType2 = copyObject.getRunesAdditionalFamilyType2();
				this.runesAdditionalFamilyValue2 = copyObject.getRunesAdditionalFamilyValue2();
				this.runesAdditionalFamilyType3 = copyObject.getRunesAdditionalFamilyType3();
				this.runesAdditionalFamilyValue3 = copyObject.getRunesAdditionalFamilyValue3();
				this.runesAdditionalFamilyType4 = copyObject.getRunesAdditionalFamilyType4();
				this.runesAdditionalFamilyValue4 = copyObject.getRunesAdditionalFamilyValue4();
				this.runesAdditionalFamilyType5 = copyObject.getRunesAdditionalFamilyType5();
				this.runesAdditionalFamilyValue5 = copyObject.getRunesAdditionalFamilyValue5();
			}
		}
	}
}

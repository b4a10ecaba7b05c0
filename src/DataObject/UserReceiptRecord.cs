/*
 * Holds one receipt record as nine fields and converts it to a fixed binary layout and back.
 * serialize writes the base content and then each field in declaration order, and both deserialize
 * overloads read them back in that same order, so these three methods must change together.
 * copyFrom overwrites the fields from another record of this type, and NewInstance gives a blank
 * record for code that holds only an IContent.
 */
namespace DataObject
{
	using System;
	using System.IO;
	using System.Text;
	
	[Serializable()]
	public class UserReceiptRecord : AbstractContent
	{
		private long receiptID;
		
		private long receiptIDHead;
		
		/// <summary>
		/// String fields start as string.Empty, so a record created by NewInstance holds no null
		/// strings until a setter stores one.
		/// </summary>
		private string receiptToken = string.Empty;
		
		private long userGameID;
		
		private string receiptTime = string.Empty;
		
		private string receiptContent = string.Empty;
		
		private int receiptDiamond;
		
		private string receiptPlatForm = string.Empty;
		
		private int receiptValue;
		
		public long getReceiptID() {
			return this.receiptID;
		}
		
		public void setReceiptID(long value) {
			this.receiptID = value;
		}
		
		public long getReceiptIDHead() {
			return this.receiptIDHead;
		}
		
		public void setReceiptIDHead(long value) {
			this.receiptIDHead = value;
		}
		
		public string getReceiptToken() {
			return this.receiptToken;
		}
		
		public void setReceiptToken(string value) {
			this.receiptToken = value;
		}
		
		public long getUserGameID() {
			return this.userGameID;
		}
		
		public void setUserGameID(long value) {
			this.userGameID = value;
		}
		
		public string getReceiptTime() {
			return this.receiptTime;
		}
		
		public void setReceiptTime(string value) {
			this.receiptTime = value;
		}
		
		public string getReceiptContent() {
			return this.receiptContent;
		}
		
		public void setReceiptContent(string value) {
			this.receiptContent = value;
		}
		
		public int getReceiptDiamond() {
			return this.receiptDiamond;
		}
		
		public void setReceiptDiamond(int value) {
			this.receiptDiamond = value;
		}
		
		public string getReceiptPlatForm() {
			return this.receiptPlatForm;
		}
		
		public void setReceiptPlatForm(string value) {
			this.receiptPlatForm = value;
		}
		
		public int getReceiptValue() {
			return this.receiptValue;
		}
		
		public void setReceiptValue(int value) {
			this.receiptValue = value;
		}
		
		/// <summary>
		/// Byte layout after the base data: receiptID and receiptIDHead as 8 bytes each,
		/// receiptToken, userGameID as 8 bytes, receiptTime, receiptContent, receiptDiamond as 4
		/// bytes, receiptPlatForm, and receiptValue as 4 bytes.
		/// </summary>
		public override void serialize(System.IO.BinaryWriter writer) {
			base.serialize(writer);
			writer.Write(this.receiptID);
			writer.Write(this.receiptIDHead);
			// deserialize reads each string back as a 4-byte length followed by that many UTF-8
			// bytes, so putString must write exactly that shape.
			this.putString(this.receiptToken, writer);
			writer.Write(this.userGameID);
			this.putString(this.receiptTime, writer);
			this.putString(this.receiptContent, writer);
			writer.Write(this.receiptDiamond);
			this.putString(this.receiptPlatForm, writer);
			writer.Write(this.receiptValue);
		}
		
		public override void deserialize(System.IO.BinaryReader reader) {
			base.deserialize(reader);
			this.receiptID = reader.ReadInt64();
			this.receiptIDHead = reader.ReadInt64();
			// The length counts bytes, not characters: a token "é1" arrives as length 3 followed
			// by 3 UTF-8 bytes.
			int receiptTokenStrLen = reader.ReadInt32();
			// If the stream ends early, BinaryReader.ReadBytes returns fewer bytes than requested,
			// giving a shortened string, and the following ReadInt64 throws EndOfStreamException.
			this.receiptToken = System.Text.Encoding.@UTF8.GetString(reader.ReadBytes(receiptTokenStrLen));
			this.userGameID = reader.ReadInt64();
			int receiptTimeStrLen = reader.ReadInt32();
			this.receiptTime = System.Text.Encoding.@UTF8.GetString(reader.ReadBytes(receiptTimeStrLen));
			int receiptContentStrLen = reader.ReadInt32();
			this.receiptContent = System.Text.Encoding.@UTF8.GetString(reader.ReadBytes(receiptContentStrLen));
			this.receiptDiamond = reader.ReadInt32();
			int receiptPlatFormStrLen = reader.ReadInt32();
			this.receiptPlatForm = System.Text.Encoding.@UTF8.GetString(reader.ReadBytes(receiptPlatFormStrLen));
			this.receiptValue = reader.ReadInt32();
		}
		
		/// <summary>
		/// Same field order and string decoding as the BinaryReader overload, read through
		/// BinaryReader2; a change to either overload must be copied to the other.
		/// </summary>
		public override void deserialize(BinaryReader2 reader) {
			base.deserialize(reader);
			this.receiptID = reader.ReadInt64();
			this.receiptIDHead = reader.ReadInt64();
			int receiptTokenStrLen = reader.ReadInt32();
			this.receiptToken = System.Text.Encoding.@UTF8.GetString(reader.ReadBytes(receiptTokenStrLen));
			this.userGameID = reader.ReadInt64();
			int receiptTimeStrLen = reader.ReadInt32();
			this.receiptTime = System.Text.Encoding.@UTF8.GetString(reader.ReadBytes(receiptTimeStrLen));
			int receiptContentStrLen = reader.ReadInt32();
			this.receiptContent = System.Text.Encoding.@UTF8.GetString(reader.ReadBytes(receiptContentStrLen));
			this.receiptDiamond = reader.ReadInt32();
			int receiptPlatFormStrLen = reader.ReadInt32();
			this.receiptPlatForm = System.Text.Encoding.@UTF8.GetString(reader.ReadBytes(receiptPlatFormStrLen));
			this.receiptValue = reader.ReadInt32();
		}
		
		/// <summary>
		/// Returns a blank record of this concrete type, usable as a target for deserialize or
		/// copyFrom.
		/// </summary>
		public override IContent NewInstance() {
			return new UserReceiptRecord();
		}
		
		/// <summary>
		/// Fields are appended with no separator, so receiptID 12 followed by receiptIDHead 3
		/// starts the text as "123". Being named toString, it does not override object.ToString.
		/// </summary>
		public string toString() {
			string ret = string.Empty;
			ret += this.receiptID;
			ret += this.receiptIDHead;
			ret += this.receiptToken;
			ret += this.userGameID;
			ret += this.receiptTime;
			ret += this.receiptContent;
			ret += this.receiptDiamond;
			ret += this.receiptPlatForm;
			ret += this.receiptValue;
			return ret;
		}
		
		/// <summary>
		/// Copies only when copyTarget is a UserReceiptRecord; any other IContent, or null, leaves
		/// this object unchanged. Strings are shared by reference, which is harmless because .NET
		/// strings are immutable.
		/// </summary>
		public override void copyFrom(IContent copyTarget) {
			if ((copyTarget is DataObject.UserReceiptRecord)) {
				DataObject.UserReceiptRecord tmpUserReceiptRecord = ((DataObject.UserReceiptRecord)(copyTarget));
				this.receiptID = tmpUserReceiptRecord.getReceiptID();
				this.receiptIDHead = tmpUserReceiptRecord.getReceiptIDHead();
				this.receiptToken = tmpUserReceiptRecord.getReceiptToken();
				this.userGameID = tmpUserReceiptRecord.getUserGameID();
				this.receiptTime = tmpUserReceiptRecord.getReceiptTime();
				this.receiptContent = tmpUserReceiptRecord.getReceiptContent();
				this.receiptDiamond = tmpUserReceiptRecord.getReceiptDiamond();
				this.receiptPlatForm = tmpUserReceiptRecord.getReceiptPlatForm();
				this.receiptValue = tmpUserReceiptRecord.getReceiptValue();
			}
		}
	}
}

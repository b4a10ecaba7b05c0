/*
 * Holds one receipt record as nine fields, with the same byte layout as the other two receipt
 * record classes. serialize emits the base content and then each field in declaration order, and
 * the BinaryReader and BinaryReader2 deserialize overloads consume them in that order, so these
 * three methods must always agree. copyFrom accepts only another UserReceiptRecord_IOS, and
 * NewInstance supplies a blank instance of this type.
 */
namespace DataObject
{
	using System;
	using System.IO;
	using System.Text;
	
	[Serializable()]
	public class UserReceiptRecord_IOS : AbstractContent
	{
		private long receiptID;
		
		private long receiptIDHead;
		
		/// <summary>
		/// Each string field starts as string.Empty rather than null, which holds until a setter
		/// stores something else.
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
		/// Written order: receiptID (8 bytes), receiptIDHead (8), token string, userGameID (8),
		/// time string, content string, receiptDiamond (4), platform string, receiptValue (4).
		/// </summary>
		public override void serialize(System.IO.BinaryWriter writer) {
			base.serialize(writer);
			writer.Write(this.receiptID);
			writer.Write(this.receiptIDHead);
			// deserialize expects every string as a 4-byte byte count followed by that many UTF-8
			// bytes, so putString's output has to take that form.
			this.putString(this.receiptToken, writer);
			writer.Write(this.userGameID);
			this.putString(this.receiptTime, writer);
			this.putString(this.receiptContent, writer);
			writer.Write(this.receiptDiamond);
			this.putString(this.receiptPlatForm, writer);
			writer.Write(this.receiptValue);
		}
		
		/// <summary>
		/// Mirrors serialize step for step, starting with base.deserialize so the stream position
		/// lines up with receiptID.
		/// </summary>
		public override void deserialize(System.IO.BinaryReader reader) {
			base.deserialize(reader);
			this.receiptID = reader.ReadInt64();
			this.receiptIDHead = reader.ReadInt64();
			// The prefix is a byte count, not a character count: "é1" would be read as 3 followed
			// by 3 bytes.
			int receiptTokenStrLen = reader.ReadInt32();
			// On a short stream ReadBytes returns what is left instead of throwing, so the string
			// comes out cut and the next ReadInt64 throws EndOfStreamException.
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
		/// Reads the same sequence through BinaryReader2; both overloads must change together with
		/// serialize.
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
		/// A blank UserReceiptRecord_IOS, suitable as the target of deserialize or copyFrom.
		/// </summary>
		public override IContent NewInstance() {
			return new UserReceiptRecord_IOS();
		}
		
		/// <summary>
		/// No separator is inserted, so receiptID 7 and receiptIDHead 89 make the text start "789".
		/// The lowercase name means object.ToString is not overridden.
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
		/// Only a UserReceiptRecord_IOS is copied from; null, UserReceiptRecord,
		/// UserReceiptRecord_AN and any other IContent leave the fields as they were.
		/// </summary>
		public override void copyFrom(IContent copyTarget) {
			if ((copyTarget is DataObject.UserReceiptRecord_IOS)) {
				DataObject.UserReceiptRecord_IOS tmpUserReceiptRecord_IOS = ((DataObject.UserReceiptRecord_IOS)(copyTarget));
				this.receiptID = tmpUserReceiptRecord_IOS.getReceiptID();
				this.receiptIDHead = tmpUserReceiptRecord_IOS.getReceiptIDHead();
				this.receiptToken = tmpUserReceiptRecord_IOS.getReceiptToken();
				this.userGameID = tmpUserReceiptRecord_IOS.getUserGameID();
				this.receiptTime = tmpUserReceiptRecord_IOS.getReceiptTime();
				this.receiptContent = tmpUserReceiptRecord_IOS.getReceiptContent();
				this.receiptDiamond = tmpUserReceiptRecord_IOS.getReceiptDiamond();
				this.receiptPlatForm = tmpUserReceiptRecord_IOS.getReceiptPlatForm();
				this.receiptValue = tmpUserReceiptRecord_IOS.getReceiptValue();
			}
		}
	}
}

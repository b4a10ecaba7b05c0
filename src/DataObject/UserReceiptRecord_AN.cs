/*
 * Holds one receipt record as nine fields and converts it to a binary layout and back, field for
 * field the same layout as UserReceiptRecord. serialize writes the base content and then every
 * field in declaration order; the two deserialize overloads read in exactly that order, so any
 * added, removed or reordered field has to be changed in all three. copyFrom takes the fields only
 * from another UserReceiptRecord_AN, and NewInstance hands out a blank object of this type.
 */
namespace DataObject
{
	using System;
	using System.IO;
	using System.Text;
	
	[Serializable()]
	public class UserReceiptRecord_AN : AbstractContent
	{
		private long receiptID;
		
		private long receiptIDHead;
		
		/// <summary>
		/// Strings default to string.Empty, so a fresh record has no null strings until a setter
		/// assigns one.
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
		/// After the base data come two 8-byte longs, the token string, an 8-byte userGameID, the
		/// time and content strings, a 4-byte receiptDiamond, the platform string and a 4-byte
		/// receiptValue.
		/// </summary>
		public override void serialize(System.IO.BinaryWriter writer) {
			base.serialize(writer);
			writer.Write(this.receiptID);
			writer.Write(this.receiptIDHead);
			// Whatever putString writes must match what deserialize expects: a 4-byte length and
			// then that many UTF-8 bytes.
			this.putString(this.receiptToken, writer);
			writer.Write(this.userGameID);
			this.putString(this.receiptTime, writer);
			this.putString(this.receiptContent, writer);
			writer.Write(this.receiptDiamond);
			this.putString(this.receiptPlatForm, writer);
			writer.Write(this.receiptValue);
		}
		
		/// <summary>
		/// base.deserialize runs first so the reader sits at receiptID when this class's fields
		/// start.
		/// </summary>
		public override void deserialize(System.IO.BinaryReader reader) {
			base.deserialize(reader);
			this.receiptID = reader.ReadInt64();
			this.receiptIDHead = reader.ReadInt64();
			// A length prefix counts UTF-8 bytes; the text "é1" is stored as 3 and then 3 bytes.
			int receiptTokenStrLen = reader.ReadInt32();
			// ReadBytes gives back fewer bytes when the stream is shorter than the prefix, so a
			// truncated record yields a cut string and the next numeric read throws
			// EndOfStreamException.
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
		/// Reads the identical layout through BinaryReader2; keep it in step with the BinaryReader
		/// overload above.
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
		/// Gives a blank UserReceiptRecord_AN, ready to be filled by deserialize or copyFrom.
		/// </summary>
		public override IContent NewInstance() {
			return new UserReceiptRecord_AN();
		}
		
		/// <summary>
		/// Values are concatenated with nothing between them, so receiptID 45 and receiptIDHead 6
		/// give text beginning "456". This is not an override of object.ToString.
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
		/// Copies only from a UserReceiptRecord_AN: a UserReceiptRecord or UserReceiptRecord_IOS
		/// with the same fields is ignored, as are null and every other IContent.
		/// </summary>
		public override void copyFrom(IContent copyTarget) {
			if ((copyTarget is DataObject.UserReceiptRecord_AN)) {
				DataObject.UserReceiptRecord_AN tmpUserReceiptRecord_AN = ((DataObject.UserReceiptRecord_AN)(copyTarget));
				this.receiptID = tmpUserReceiptRecord_AN.getReceiptID();
				this.receiptIDHead = tmpUserReceiptRecord_AN.getReceiptIDHead();
				this.receiptToken = tmpUserReceiptRecord_AN.getReceiptToken();
				this.userGameID = tmpUserReceiptRecord_AN.getUserGameID();
				this.receiptTime = tmpUserReceiptRecord_AN.getReceiptTime();
				this.receiptContent = tmpUserReceiptRecord_AN.getReceiptContent();
				this.receiptDiamond = tmpUserReceiptRecord_AN.getReceiptDiamond();
				this.receiptPlatForm = tmpUserReceiptRecord_AN.getReceiptPlatForm();
				this.receiptValue = tmpUserReceiptRecord_AN.getReceiptValue();
			}
		}
	}
}

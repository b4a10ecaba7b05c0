/*
 * Stores one setting as an integer id and a double value kept in an ObscuredDouble, and writes
 * them after the base content as a 4-byte int followed by an 8-byte double; deserialize reads them
 * back in that order and wraps the double again.
 */
namespace DataObject
{
	using System;
	using System.IO;
	
	[Serializable()]
	public class UserSetting : AbstractContent
	{
		private int itemId;
		
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble itemValue = ((double)(0));
		
		public int getItemId() {
			return this.itemId;
		}
		
		public void setItemId(int value) {
			this.itemId = value;
		}
		
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble getItemValue() {
			return this.itemValue;
		}
		
		public void setItemValue(CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble value) {
			this.itemValue = value;
		}
		
		public override void serialize(System.IO.BinaryWriter writer) {
			base.serialize(writer);
			writer.Write(this.itemId);
			// The cast takes the plain double out of the ObscuredDouble, so the bytes written hold
			// the real value rather than its obscured in-memory form.
			writer.Write(((double)(this.itemValue)));
		}
		
		public override void deserialize(System.IO.BinaryReader reader) {
			base.deserialize(reader);
			this.itemId = reader.ReadInt32();
			this.itemValue = ((CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)(reader.ReadDouble()));
		}
		
		public override IContent NewInstance() {
			return new UserSetting();
		}
		
		public string toString() {
			string ret = string.Empty;
			ret += this.itemId;
			ret += this.itemValue;
			return ret;
		}
		
		public override void copyFrom(IContent copyTarget) {
			if ((copyTarget is DataObject.UserSetting)) {
				DataObject.UserSetting tmpUserSetting = ((DataObject.UserSetting)(copyTarget));
				this.itemId = tmpUserSetting.getItemId();
				this.itemValue = tmpUserSetting.getItemValue();
			}
		}
	}
}

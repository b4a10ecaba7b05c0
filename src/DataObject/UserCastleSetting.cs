using System;
using System.IO;

namespace DataObject{
	/// <summary>
	/// One setting of the castle, kept in UserCastleProfile's setting map under its id: the value
	/// chosen. On the wire: the id as an Int32, then the value as an Int32.
	/// </summary>
	[Serializable]
	public class UserCastleSetting : AbstractContent
	{
		private int UserCastleSettingId;
		private int UserCastleSettingValue;
		
		//constructor
		public UserCastleSetting ()
		{
		
		}
		//getter
		public int getUserCastleSettingId()
		{
			return this.UserCastleSettingId;
		}
		public int getUserCastleSettingValue()
		{
			return this.UserCastleSettingValue;
		}
		
		//setter
		public void setUserCastleSettingId(int value)
		{
			this.UserCastleSettingId = value;
		}
		public void setUserCastleSettingValue(int value)
		{
			this.UserCastleSettingValue = value;
		}
		
		//transfer package to one stream
		public override void serialize(BinaryWriter writer)
		{
			base.serialize(writer);
			writer.Write(UserCastleSettingId);
			writer.Write(UserCastleSettingValue);
		}
		
		//transfer one stream to one package
		public override void deserialize(BinaryReader reader)
		{
			base.deserialize(reader);
			UserCastleSettingId = reader.ReadInt32();
			UserCastleSettingValue = reader.ReadInt32();
		}
		
		/// <summary>
		/// Same layout as the BinaryReader overload, which reads through the BinaryReader2's own
		/// ReadInt32.
		/// </summary>
		public override void deserialize(BinaryReader2 reader)
		{
			deserialize((BinaryReader)reader);
		}
		
		public override IContent NewInstance()
		{
			return new UserCastleSetting();
		}
		
		public String toString()
		{
			String ret = String.Empty;
			ret += UserCastleSettingId;
			ret += UserCastleSettingValue;
			return ret;
		}
		
		/// <summary>
		/// A source of any other type is ignored.
		/// </summary>
		public override void copyFrom (IContent copyTarget)
		{
			if (copyTarget is UserCastleSetting) {
				UserCastleSetting dataPackage = (UserCastleSetting)copyTarget;
				this.UserCastleSettingId = dataPackage.getUserCastleSettingId();
				this.UserCastleSettingValue = dataPackage.getUserCastleSettingValue();
			}
		}
	}
}

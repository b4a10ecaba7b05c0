using System;
using System.IO;

namespace DataObject{
	/// <summary>
	/// One researched technology of the castle, kept in UserCastleProfile's tech map under its id:
	/// the level reached. On the wire: the id as an Int32, then the level as an Int32.
	/// </summary>
	[Serializable]
	public class UserCastleTech : AbstractContent
	{
		private int UserCastleTechId;
		private int UserCastleTechLevel;
		
		//constructor
		public UserCastleTech ()
		{
		
		}
		//getter
		public int getUserCastleTechId()
		{
			return this.UserCastleTechId;
		}
		public int getUserCastleTechLevel()
		{
			return this.UserCastleTechLevel;
		}
		
		//setter
		public void setUserCastleTechId(int value)
		{
			this.UserCastleTechId = value;
		}
		public void setUserCastleTechLevel(int value)
		{
			this.UserCastleTechLevel = value;
		}
		
		//transfer package to one stream
		public override void serialize(BinaryWriter writer)
		{
			base.serialize(writer);
			writer.Write(UserCastleTechId);
			writer.Write(UserCastleTechLevel);
		}
		
		//transfer one stream to one package
		public override void deserialize(BinaryReader reader)
		{
			base.deserialize(reader);
			UserCastleTechId = reader.ReadInt32();
			UserCastleTechLevel = reader.ReadInt32();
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
			return new UserCastleTech();
		}
		
		public String toString()
		{
			String ret = String.Empty;
			ret += UserCastleTechId;
			ret += UserCastleTechLevel;
			return ret;
		}
		
		/// <summary>
		/// A source of any other type is ignored.
		/// </summary>
		public override void copyFrom (IContent copyTarget)
		{
			if (copyTarget is UserCastleTech) {
				UserCastleTech dataPackage = (UserCastleTech)copyTarget;
				this.UserCastleTechId = dataPackage.getUserCastleTechId();
				this.UserCastleTechLevel = dataPackage.getUserCastleTechLevel();
			}
		}
	}
}

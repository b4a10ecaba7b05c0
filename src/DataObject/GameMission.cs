using System;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject{
	/// <summary>
	/// Stars won on one mission, kept in GameProfile's missionStars map under the mission id. On the
	/// wire: the id as an Int32, then the stars as an Int32.
	/// </summary>
	[Serializable]
	public class GameMission : AbstractContent
	{
		private int GameMissionId;
		private ObscuredInt GameMissionStar = 0;
		
		//constructor
		public GameMission ()
		{
		
		}
		//getter
		public int getGameMissionId()
		{
			return this.GameMissionId;
		}
		public ObscuredInt getGameMissionStar()
		{
			return this.GameMissionStar;
		}
		
		//setter
		public void setGameMissionId(int value)
		{
			this.GameMissionId = value;
		}
		public void setGameMissionStar(ObscuredInt value)
		{
			this.GameMissionStar = value;
		}
		
		//transfer package to one stream
		public override void serialize(BinaryWriter writer)
		{
			base.serialize(writer);
			writer.Write(GameMissionId);
			writer.Write((int)GameMissionStar);
		}
		
		//transfer one stream to one package
		public override void deserialize(BinaryReader reader)
		{
			base.deserialize(reader);
			GameMissionId = reader.ReadInt32();
			GameMissionStar = reader.ReadInt32();
		}
		
		public override IContent NewInstance()
		{
			return new GameMission();
		}
		
		public String toString()
		{
			String ret = String.Empty;
			ret += GameMissionId;
			ret += GameMissionStar;
			return ret;
		}
		
		/// <summary>
		/// A source of any other type is ignored.
		/// </summary>
		public override void copyFrom (IContent copyTarget)
		{
			if (copyTarget is GameMission) {
				GameMission dataPackage = (GameMission)copyTarget;
				this.GameMissionId = dataPackage.getGameMissionId();
				this.GameMissionStar = dataPackage.getGameMissionStar();
			}
		}
	}
}

using System;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject{
	/// <summary>
	/// Progress on one element (event) mission, kept in GameProfile's userEventMissionMap under the
	/// mission id: its level, the enemies beaten in it. On the wire: the id as an Int32, then the
	/// level as an Int32.
	/// </summary>
	[Serializable]
	public class GameEvent : AbstractContent
	{
		private int GameEventId;
		private ObscuredInt GameEventLevel = 0;
		
		//constructor
		public GameEvent ()
		{
		
		}
		//getter
		public int getGameEventId()
		{
			return this.GameEventId;
		}
		public ObscuredInt getGameEventLevel()
		{
			return this.GameEventLevel;
		}
		
		//setter
		public void setGameEventId(int value)
		{
			this.GameEventId = value;
		}
		public void setGameEventLevel(ObscuredInt value)
		{
			this.GameEventLevel = value;
		}
		
		//transfer package to one stream
		public override void serialize(BinaryWriter writer)
		{
			base.serialize(writer);
			writer.Write(GameEventId);
			writer.Write((int)GameEventLevel);
		}
		
		//transfer one stream to one package
		public override void deserialize(BinaryReader reader)
		{
			base.deserialize(reader);
			GameEventId = reader.ReadInt32();
			GameEventLevel = reader.ReadInt32();
		}
		
		public override IContent NewInstance()
		{
			return new GameEvent();
		}
		
		public String toString()
		{
			String ret = String.Empty;
			ret += GameEventId;
			ret += GameEventLevel;
			return ret;
		}
		
		/// <summary>
		/// A source of any other type is ignored.
		/// </summary>
		public override void copyFrom (IContent copyTarget)
		{
			if (copyTarget is GameEvent) {
				GameEvent dataPackage = (GameEvent)copyTarget;
				this.GameEventId = dataPackage.getGameEventId();
				this.GameEventLevel = dataPackage.getGameEventLevel();
			}
		}
	}
}

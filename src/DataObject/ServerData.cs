/*
 * Holds a server ID and four 64-bit counters as one content record, with get/set pairs, a binary
 * write, two matching reads, a blank-instance factory and a field copy from another ServerData.
 */
using System;
using System.IO;

namespace DataObject{
	[System.Serializable]
	public class ServerData : AbstractContent {
		
		/// <summary>
		/// Starts at 1 while the four counters start at 0, so a fresh instance already has a
		/// nonzero server ID.
		/// </summary>
		private long serverID=1;
		private long gameIDCounter;
		private long cardCounter;
		private long missionIDCounter;
		private long extraCounter;

		public ServerData(){}

		public long getServerID() {
			return this.serverID;
		}
		public void setServerID(long value) {
			this.serverID=value;
		}
		public long getGameIDCounter() {
			return this.gameIDCounter;
		}
		public void setGameIDCounter(long value) {
			this.gameIDCounter=value;
		}
		public long getCardCounter() {
			return this.cardCounter;
		}
		public void setCardCounter(long value) {
			this.cardCounter=value;
		}
		public long getMissionIDCounter() {
			return this.missionIDCounter;
		}
		public void setMissionIDCounter(long value) {
			this.missionIDCounter=value;
		}
		public long getExtraCounter() {
			return this.extraCounter;
		}
		public void setExtraCounter(long value) {
			this.extraCounter=value;
		}
		/// <summary>
		/// After the base content, writes five 8-byte longs, 40 bytes, in field order; both
		/// deserialize overloads read them in that order.
		/// </summary>
		public override void serialize(BinaryWriter writer){
			base.serialize (writer);
			writer.Write (this.serverID);
			writer.Write (this.gameIDCounter);
			writer.Write (this.cardCounter);
			writer.Write (this.missionIDCounter);
			writer.Write (this.extraCounter);
		}
		public override void deserialize(BinaryReader reader){
			base.deserialize (reader);
			this.serverID = reader.ReadInt64 ();
			this.gameIDCounter = reader.ReadInt64 ();
			this.cardCounter = reader.ReadInt64 ();
			this.missionIDCounter = reader.ReadInt64 ();
			this.extraCounter = reader.ReadInt64 ();
		}
		/// <summary>
		/// Same five ReadInt64 calls as the BinaryReader overload; keep both in step with
		/// serialize.
		/// </summary>
		public override void deserialize(BinaryReader2 reader){
			base.deserialize (reader);
			this.serverID = reader.ReadInt64 ();
			this.gameIDCounter = reader.ReadInt64 ();
			this.cardCounter = reader.ReadInt64 ();
			this.missionIDCounter = reader.ReadInt64 ();
			this.extraCounter = reader.ReadInt64 ();
		}
		public override IContent NewInstance(){
			return new  ServerData();
		}

		/// <summary>
		/// Joins the five numbers with no separator: ID 1 and counters 0, 5, 0, 0 give "10500".
		/// </summary>
		public string toString(){
			string str= string.Empty;
			str+=this.serverID;
			str+=this.gameIDCounter;
			str+=this.cardCounter;
			str+=this.missionIDCounter;
			str+=this.extraCounter;
			return str;
		}


		/// <summary>
		/// Copies all five fields only when copyTarget is a ServerData; the base content is not
		/// copied.
		/// </summary>
		public override void copyFrom (IContent copyTarget){
			if (copyTarget is ServerData) {
				ServerData copyObject=(ServerData)copyTarget;
				this.serverID = copyObject.getServerID();
				this.gameIDCounter = copyObject.getGameIDCounter();
				this.cardCounter = copyObject.getCardCounter();
				this.missionIDCounter = copyObject.getMissionIDCounter();
				this.extraCounter = copyObject.getExtraCounter();
			}
		}
	}
}

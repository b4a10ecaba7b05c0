/*
 * Holds one topic resolution record: a one-byte type, a topic name, a uuid string, a reviseChannel
 * value and a timestamp. It comes with get/set pairs, a binary write, two matching reads, a
 * blank-instance factory and a field copy, and TopicFactory registers an instance of it under code
 * 1.
 */
using System;
using System.IO;
using System.Text;

namespace DataObject{
	[System.Serializable]
	public class TopicResolution : AbstractContent {
		private byte resolutionType;
		private string topicName = string.Empty;
		private string uuid = string.Empty;
		private long reviseChannel;
		private long timestamp;

		public TopicResolution(){}

		public byte getResolutionType() {
			return this.resolutionType;
		}
		public void setResolutionType(byte value) {
			this.resolutionType=value;
		}
		public string getTopicName() {
			return this.topicName;
		}
		public void setTopicName(string value) {
			this.topicName=value;
		}
		public string getUuid() {
			return this.uuid;
		}
		public void setUuid(string value) {
			this.uuid=value;
		}
		public long getReviseChannel() {
			return this.reviseChannel;
		}
		public void setReviseChannel(long value) {
			this.reviseChannel=value;
		}
		public long getTimestamp() {
			return this.timestamp;
		}
		public void setTimestamp(long value) {
			this.timestamp=value;
		}
		/// <summary>
		/// After the base content, this writes 1 byte for the type, the two strings, then two
		/// 8-byte longs. deserialize reads each string as a 32-bit UTF-8 byte count plus the bytes,
		/// topic name before uuid.
		/// </summary>
		public override void serialize(BinaryWriter writer){
			base.serialize (writer);
			writer.Write (this.resolutionType);
			putString(this.topicName,writer);
			putString(this.uuid,writer);
			writer.Write (this.reviseChannel);
			writer.Write (this.timestamp);
		}
		public override void deserialize(BinaryReader reader){
			base.deserialize (reader);
			this.resolutionType = reader.ReadByte ();
			int length_0 = reader.ReadInt32 ();
			this.topicName = Encoding.UTF8.GetString (reader.ReadBytes (length_0));
			int length_1 = reader.ReadInt32 ();
			this.uuid = Encoding.UTF8.GetString (reader.ReadBytes (length_1));
			this.reviseChannel = reader.ReadInt64 ();
			this.timestamp = reader.ReadInt64 ();
		}
		/// <summary>
		/// Mirrors the BinaryReader overload step for step; both must match serialize.
		/// </summary>
		public override void deserialize(BinaryReader2 reader){
			base.deserialize (reader);
			this.resolutionType = reader.ReadByte ();
			int length_0 = reader.ReadInt32 ();
			this.topicName = Encoding.UTF8.GetString (reader.ReadBytes (length_0));
			int length_1 = reader.ReadInt32 ();
			this.uuid = Encoding.UTF8.GetString (reader.ReadBytes (length_1));
			this.reviseChannel = reader.ReadInt64 ();
			this.timestamp = reader.ReadInt64 ();
		}
		public override IContent NewInstance(){
			return new  TopicResolution();
		}

		/// <summary>
		/// The byte is appended as its decimal number, so type 2 and topic "a" start the result as
		/// "2a".
		/// </summary>
		public string toString(){
			string str= string.Empty;
			str+=this.resolutionType;
			str+=this.topicName;
			str+=this.uuid;
			str+=this.reviseChannel;
			str+=this.timestamp;
			return str;
		}


		/// <summary>
		/// Copies all five fields only when copyTarget is a TopicResolution; the two strings are
		/// shared by reference and, being immutable, cannot be changed through either object.
		/// </summary>
		public override void copyFrom (IContent copyTarget){
			if (copyTarget is TopicResolution) {
				TopicResolution copyObject=(TopicResolution)copyTarget;
				this.resolutionType = copyObject.getResolutionType();
				this.topicName = copyObject.getTopicName();
				this.uuid = copyObject.getUuid();
				this.reviseChannel = copyObject.getReviseChannel();
				this.timestamp = copyObject.getTimestamp();
			}
		}
	}
}

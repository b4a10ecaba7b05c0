/*
 * Base message payload that carries routing identifiers (uuid, topic, event and command) plus a
 * compressed flag. Subclasses extend serialize and deserialize by calling the base first, so the
 * flag comes first in the body. The header is written separately by serializeHeader, and
 * copyConnection moves the routing values between instances.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Text;
using UnityEngine;

namespace DataObject {
    [System.Serializable]
    public class AbstractContent : IContent
    {
        private Guid uuid;
        private long topicId;
    
        private long eventId;
    
        private int commandId;
        private bool compressed;
        private string passwordForEncryption;

        public AbstractContent() {
		}
		
		public virtual void serialize (BinaryWriter writer) {
			writer.Write(this.compressed);
		}
		
		/// <summary>
		/// Writes topicId (8 bytes), eventId (8 bytes) and commandId (4 bytes) in that order. The
		/// uuid is not written.
		/// </summary>
		public void serializeHeader (BinaryWriter writer) {
			writer.Write(this.topicId);
			writer.Write(this.eventId);
			writer.Write(this.commandId);
		}
		
		public virtual void deserialize (BinaryReader2 reader) {
			this.compressed = reader.ReadBoolean();
		}
		
		public virtual void deserialize (BinaryReader reader) {
			this.compressed = reader.ReadBoolean();
		}

		/// <summary>
		/// Copies the routing fields and the password. passwordForEncryption is set only here
		/// within this class.
		/// </summary>
		public virtual void copyFrom(IContent content) {
			copyConnection(content); //copy topicId and eventId as well
			this.passwordForEncryption = content.getPassword();
		}
	
		public virtual void copyConnection(IContent content) {
			this.uuid = content.getUUID();
			this.topicId = content.getTopicId();
			this.eventId = content.getEventId();
			this.commandId = content.getCommandId();
		}

		public int getMaxDataSize () {
			return 0;
		}
		
		public string getPassword() {
			return passwordForEncryption;
		}

		public Guid getUUID() {return this.uuid; }
		public void setUUID(Guid value) {  this.uuid = value;  }
		public long getTopicId() {return this.topicId; }
		public void setTopic(long topic) {  this.topicId = topic;  }
		public long getEventId() {return this.eventId; }
		public void setEventId(long value) {  this.eventId = value;  }
		public int getCommandId() {return this.commandId; }
		public void setCommandId(int value) {  this.commandId = value;  }

		/// <summary>
		/// Writes a length-prefixed UTF-8 string: a 4-byte count of bytes, not characters, then the
		/// bytes, so "é" is written as 2 followed by two bytes. A null value throws from GetBytes.
		/// </summary>
		public void putString (string value,BinaryWriter writer) {
			byte[] array = Encoding.UTF8.GetBytes(value);
			writer.Write(array.Length);
			writer.Write(array);
		}

		/// <summary>
		/// The base returns null, and subclasses override this to create an empty instance of their
		/// own type.
		/// </summary>
		public virtual IContent NewInstance() {
			return null;
		}
	}
}

using System;
using System.IO;

namespace DataObject{
	/// <summary>
	/// A binary record: the members of AbstractContent that records are handled through.
	/// </summary>
	public interface IContent
	{
		void serialize(BinaryWriter writer);
		void serializeHeader(BinaryWriter writer);
		void deserialize(BinaryReader reader);
		void copyFrom(IContent content);
		IContent NewInstance();
		
		string getPassword();
		Guid getUUID();
		long getTopicId();
		void setTopic(long topic);
		long getEventId();
		int getCommandId();
	}
}

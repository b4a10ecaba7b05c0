/*
 * Holds one event's id, name, type, three long values for start, end and per-day, and a
 * description. It writes and reads them as a fixed binary sequence after the base class's data,
 * and both deserialize overloads must read in serialize's order. copyFrom assigns each field from
 * another EventDetail and ignores any other type. EventList stores a list of these and writes them
 * back to back with no length between them.
 */
using UnityEngine;
using System;
using System.IO;

namespace DataObject
{
    [System.Serializable]
    public class EventDetail : AbstractContent
    {
		private long eventID;
		private string eventName = string.Empty;
		private int eventType;
		/// <summary>
		/// The start, end and per-day values are longs written as eight bytes each; nothing in this
		/// class sets their unit.
		/// </summary>
		private long eventStartDate;
		private long eventEndDate;
		private long eventPerDay;
		private string eventDesc = string.Empty;

		public EventDetail()
        {

        }

		public long getEventID()
        {
			return this.eventID;
        }

		public void setEventID(long value)
        {
			this.eventID = value;
        }

		public string getEventName()
        {
			return this.eventName;
        }

		public void setEventName(string value)
        {
			this.eventName = value;
        }

		public int getEventType()
        {
			return this.eventType;
        }

		public void setEventType(int value)
        {
			this.eventType = value;
        }

		public long getEventStartDate()
        {
			return this.eventStartDate;
        }

		public void setEventStartDate(long value)
        {
			this.eventStartDate = value;
        }

		public long getEventEndDate()
        {
			return this.eventEndDate;
        }

		public void setEventEndDate(long value)
        {
			this.eventEndDate = value;
        }

		public long getEventPerDay()
        {
			return this.eventPerDay;
        }

		public void setEventPerDay(long value)
        {
			this.eventPerDay = value;
        }

		public string getEventDesc()
        {
			return this.eventDesc;
        }

		public void setEventDesc(string value)
        {
			this.eventDesc = value;
        }
		
		/// <summary>
		/// Because EventList writes details back to back, any change to this order or to a field's
		/// width shifts every later detail in the list.
		/// </summary>
		public override void serialize(BinaryWriter writer){
			base.serialize(writer);
			writer.Write(this.eventID);
			this.putString(this.eventName, writer);
			writer.Write(this.eventType);
			writer.Write(this.eventStartDate);
			writer.Write(this.eventEndDate);
			writer.Write(this.eventPerDay);
			this.putString(this.eventDesc, writer);
		}

		/// <summary>
		/// After the base fields, the reader consumes 8 bytes of id, 4 plus the name's UTF-8 bytes,
		/// 4 of type, 24 for the three longs, and 4 plus the description's bytes. A 4-byte name
		/// with an empty description comes to 48 bytes.
		/// </summary>
		public override void deserialize(BinaryReader reader){
			base.deserialize(reader);
			this.eventID = reader.ReadInt64();
			int lenEventName = reader.ReadInt32();
			this.eventName = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(lenEventName));
			this.eventType = reader.ReadInt32();
			this.eventStartDate = reader.ReadInt64();
			this.eventEndDate = reader.ReadInt64();
			this.eventPerDay = reader.ReadInt64();
			int lenEventDesc = reader.ReadInt32();
			this.eventDesc = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(lenEventDesc));
		}

		/// <summary>
		/// Identical reading steps through BinaryReader2; keep this overload in step with the
		/// BinaryReader one and with serialize.
		/// </summary>
		public override void deserialize(BinaryReader2 reader){
			base.deserialize(reader);
			this.eventID = reader.ReadInt64();
			int lenEventName = reader.ReadInt32();
			this.eventName = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(lenEventName));
			this.eventType = reader.ReadInt32();
			this.eventStartDate = reader.ReadInt64();
			this.eventEndDate = reader.ReadInt64();
			this.eventPerDay = reader.ReadInt64();
			int lenEventDesc = reader.ReadInt32();
			this.eventDesc = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(lenEventDesc));
		}

		public override IContent NewInstance()
        {
			return new EventDetail();
        }

		/// <summary>
		/// No separators are added, so eventType 3 followed by eventStartDate 100 reads as "3100".
		/// </summary>
		public string toString()
        {
			string returnResult = string.Empty;
			returnResult += this.eventID;
			returnResult += this.eventName;
			returnResult += this.eventType;
			returnResult += this.eventStartDate;
			returnResult += this.eventEndDate;
			returnResult += this.eventPerDay;
			returnResult += this.eventDesc;
			return returnResult;
        }

		public override void copyFrom(IContent copyTarget)
        {
			if(copyTarget is EventDetail)
            {
				EventDetail copyObject = (EventDetail)copyTarget;
				this.eventID = copyObject.getEventID();
				this.eventName = copyObject.getEventName();
				this.eventType = copyObject.getEventType();
				this.eventStartDate = copyObject.getEventStartDate();
				this.eventEndDate = copyObject.getEventEndDate();
				this.eventPerDay = copyObject.getEventPerDay();
				this.eventDesc = copyObject.getEventDesc();
            }
        }
    }
}

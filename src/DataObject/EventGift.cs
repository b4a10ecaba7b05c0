/*
 * Holds one gift's id, name, type, count and points and carries them through the shared binary
 * stream scheme after the base class's data. serialize writes four ints and one length-prefixed
 * UTF-8 string, and both deserialize overloads read them back in that order. copyFrom assigns
 * every field from another EventGift and ignores any other type.
 */
using UnityEngine;
using System;
using System.IO;

namespace DataObject
{
    [System.Serializable]
    public class EventGift : AbstractContent
    {
		private int EventGiftID;
		private string EventGiftName = string.Empty;
		private int EventGiftType;
		private int EventGiftCount;
		private int EventGiftPoint;

		public EventGift()
        {

        }

		public int getEventGiftID()
        {
			return this.EventGiftID;
        }

		public void setEventGiftID(int value)
        {
			this.EventGiftID = value;
        }

		public string getEventGiftName()
        {
			return this.EventGiftName;
        }

		public void setEventGiftName(string value)
        {
			this.EventGiftName = value;
        }

		public int getEventGiftType()
        {
			return this.EventGiftType;
        }

		public void setEventGiftType(int value)
        {
			this.EventGiftType = value;
        }

		public int getEventGiftCount()
        {
			return this.EventGiftCount;
        }

		public void setEventGiftCount(int value)
        {
			this.EventGiftCount = value;
        }

		public int getEventGiftPoint()
        {
			return this.EventGiftPoint;
        }

		public void setEventGiftPoint(int value)
        {
			this.EventGiftPoint = value;
        }
		
		/// <summary>
		/// The name sits second, between EventGiftID and EventGiftType. By the readers' layout, a
		/// gift named "Gem" takes 4 + 4 + 3 + 12 = 23 bytes after the base data.
		/// </summary>
		public override void serialize(BinaryWriter writer){
			base.serialize(writer);
			writer.Write(this.EventGiftID);
			this.putString(this.EventGiftName, writer);
			writer.Write(this.EventGiftType);
			writer.Write(this.EventGiftCount);
			writer.Write(this.EventGiftPoint);
		}

		public override void deserialize(BinaryReader reader){
			base.deserialize(reader);
			this.EventGiftID = reader.ReadInt32();
			// The length counts UTF-8 bytes, so a name with multi-byte characters has a length
			// larger than its character count.
			int lenEventGiftName = reader.ReadInt32();
			this.EventGiftName = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(lenEventGiftName));
			this.EventGiftType = reader.ReadInt32();
			this.EventGiftCount = reader.ReadInt32();
			this.EventGiftPoint = reader.ReadInt32(); 
		}

		/// <summary>
		/// Same steps through BinaryReader2; both overloads change together with serialize.
		/// </summary>
		public override void deserialize(BinaryReader2 reader){
			base.deserialize(reader);
			this.EventGiftID = reader.ReadInt32();
			int lenEventGiftName = reader.ReadInt32();
			this.EventGiftName = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(lenEventGiftName));
			this.EventGiftType = reader.ReadInt32();
			this.EventGiftCount = reader.ReadInt32();
			this.EventGiftPoint = reader.ReadInt32(); 
		}

		public override IContent NewInstance()
        {
			return new EventGift();
        }

		/// <summary>
		/// Concatenates without separators: EventGiftCount 2 followed by EventGiftPoint 50 gives
		/// "250".
		/// </summary>
		public string toString()
        {
			string returnResult = string.Empty;
			returnResult += this.EventGiftID;
			returnResult += this.EventGiftName;
			returnResult += this.EventGiftType;
			returnResult += this.EventGiftCount;
			returnResult += this.EventGiftPoint;
			return returnResult;
        }

		/// <summary>
		/// Plain field assignment; an argument that isn't an EventGift leaves this object
		/// unchanged.
		/// </summary>
		public override void copyFrom(IContent copyTarget)
        {
			if(copyTarget is EventGift)
            {
				EventGift copyObject = (EventGift)copyTarget;
				this.EventGiftID = copyObject.getEventGiftID();
				this.EventGiftName = copyObject.getEventGiftName();
				this.EventGiftType = copyObject.getEventGiftType();
				this.EventGiftCount = copyObject.getEventGiftCount();
				this.EventGiftPoint = copyObject.getEventGiftPoint();
            }
        }
    }
}

/*
 * Holds an ordered list of EventDetail items plus a command string. serialize writes the item
 * count, each detail's own serialized form and then the command string, and both deserialize
 * overloads read them in that order. Reading and copyFrom both append to the existing list without
 * clearing it, so they reproduce the source exactly only on an empty list, such as a fresh
 * instance.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

namespace DataObject
{
    [System.Serializable]
    public class EventList : AbstractContent
    {
		/// <summary>
		/// A List, so items keep their order through serialize and deserialize, and duplicates are
		/// allowed.
		/// </summary>
		private List<EventDetail> eventMap = new List<EventDetail>();
		private string userCommand = string.Empty;

		public EventList()
        {

        }

		public List<EventDetail> getEventMap()
        {
			return this.eventMap;
        }

		public void setEventMap(List<EventDetail> value)
        {
			this.eventMap = value;
        }

		public string getUserCommand()
        {
			return this.userCommand;
        }

		public void setUserCommand(string value)
        {
			this.userCommand = value;
        }

		public override void serialize(BinaryWriter writer){
			base.serialize(writer);
			writer.Write(this.eventMap.Count);
			foreach(EventDetail detail in this.eventMap)
			{
				detail.serialize(writer);
			}
			// userCommand comes after the details, so a reader must consume every detail before it
			// can reach this string.
			this.putString(this.userCommand, writer);
		}

		public override void deserialize(BinaryReader reader){
			base.deserialize(reader);
			int cEventMap = reader.ReadInt32();
			for(int i = 0; i < cEventMap; i++)
			{
				EventDetail temp = new EventDetail();
				temp.deserialize(reader);
				this.eventMap.Add(temp);
			}
			int lenUserCommand = reader.ReadInt32();
			this.userCommand = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(lenUserCommand));
		}

		public override void deserialize(BinaryReader2 reader){
			base.deserialize(reader);
			int cEventMap = reader.ReadInt32();
			for(int i = 0; i < cEventMap; i++)
			{
				EventDetail temp = new EventDetail();
				temp.deserialize(reader);
				this.eventMap.Add(temp);
			}
			int lenUserCommand = reader.ReadInt32();
			this.userCommand = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(lenUserCommand));
		}

		public override IContent NewInstance()
        {
			return new EventList();
        }

		/// <summary>
		/// Returns only userCommand; the event list is not included.
		/// </summary>
		public string toString()
        {
			string returnResult = string.Empty;
			returnResult += this.userCommand;
			return returnResult;
        }

		public override void copyFrom(IContent copyTarget)
        {
			if(copyTarget is EventList)
            {
				EventList copyObject = (EventList)copyTarget;
				foreach(EventDetail detail in copyObject.getEventMap())
				{
					EventDetail newDetail = new EventDetail();
					newDetail.copyFrom(detail);
					this.eventMap.Add(newDetail);
				}
				this.userCommand = copyObject.getUserCommand();
            }
        }
    }
}

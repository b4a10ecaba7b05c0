/*
 * Holds one event mission's result record (an id, a finish flag, a finish time, a score, a rank
 * and a command string) and moves it through a binary stream. serialize writes the base class's
 * data first and then each field in a fixed order. Both deserialize overloads read the fields back
 * in exactly that order, so any added or reordered field must change all three methods together.
 * copyFrom copies the fields from another instance of the same class, and toString joins them into
 * one string.
 */
using System;
using System.IO;

namespace DataObject {
	[Serializable]
	public class EventMissionList: AbstractContent {
	
		private long eventMissionID ;
		private bool hasFinish;
		private int finishTime;
		private long score;
		private int rank;
	
	
		///
		///<summary>
		///for i/o message in string type
		///</summary>
		private string userCommand = string.Empty;
		
	
		public EventMissionList () {
		}
	
	
		public long getEventMissionID () {
			return eventMissionID;
		}
	
		public void setEventMissionID (long value) {
			eventMissionID = value;
		}
	    public bool getHasFinish () {
	        return hasFinish;
	    }
	
		public void setHasFinish (bool value) {
	        hasFinish = value;
	    }
	    public int getFinishTime () {
	        return finishTime;
	    }
	
		public void setFinishTime (int value) {
	        finishTime = value;
	    }
	    public long getScore () {
	        return score;
	    }
	
		public void setScore (long value) {
	        score = value;
	    }
	    public int getRank () {
	        return rank;
	    }
	
		public void setRank (int value) {
	        rank = value;
	    }
	
		public string getUserCommand () {
			return userCommand;
		}
	
		public void setUserCommand (string value) {
			userCommand = value;
		}
	
		/// <summary>
		/// Going by the BinaryWriter overloads, the id and score take 8 bytes each, the flag 1
		/// byte, and finishTime and rank 4 bytes each, all ahead of the command string.
		/// </summary>
		public override void serialize (BinaryWriter writer) {
			base.serialize(writer);
			writer.Write(eventMissionID);
			
			 		writer.Write(hasFinish);
		 		writer.Write(finishTime);
		 		writer.Write(score);
		 		writer.Write(rank);
			putString(this.userCommand, writer);
		}
	
	
		public override void deserialize (BinaryReader reader) {
			base.deserialize(reader);
			eventMissionID = reader.ReadInt64();
			
			 		hasFinish = reader.ReadBoolean();
		 		finishTime = reader.ReadInt32();
		 		score = reader.ReadInt64();
		 		rank = reader.ReadInt32();
			// Strings are read back as a 32-bit byte count followed by that many UTF-8 bytes, so
			// putString has to emit the same layout; a count of 0 yields an empty string.
			int userCommandsize = reader.ReadInt32();
			userCommand = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(userCommandsize));
		}
	
		public override void deserialize (BinaryReader2 reader) {
			base.deserialize(reader);
			eventMissionID = reader.ReadInt64();
			
			 		hasFinish = reader.ReadBoolean();
		 		finishTime = reader.ReadInt32();
		 		score = reader.ReadInt64();
		 		rank = reader.ReadInt32();
			int userCommandsize = reader.ReadInt32();
			userCommand = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(userCommandsize));
		}
		
		public override IContent NewInstance () {
			return new EventMissionList();
		}
	
		/// <summary>
		/// Values are joined with no separator, so id 7, false, 30, 500 and rank 2 give
		/// "7False305002" followed by the command, and the pieces can't be split apart again.
		/// </summary>
		public string toString () {
			string ret = string.Empty;
			ret += this.eventMissionID;
			 		ret += this.hasFinish;
		 		ret += this.finishTime;
		 		ret += this.score;
		 		ret += this.rank;
		    ret += this.userCommand;
			return ret;
		}
	
		/// <summary>
		/// An argument of any other type, or null, fails the type test and leaves this object
		/// unchanged.
		/// </summary>
		public override void copyFrom (IContent copyTarget) {
			if (copyTarget is EventMissionList) {
				EventMissionList copyFromVar = (EventMissionList)copyTarget;
				eventMissionID = copyFromVar.getEventMissionID();
				hasFinish = copyFromVar.getHasFinish();
				finishTime = copyFromVar.getFinishTime();
				score = copyFromVar.getScore();
				rank = copyFromVar.getRank();
				userCommand = copyFromVar.getUserCommand();
			}
		}
	
	}
}

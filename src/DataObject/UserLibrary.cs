/*
 * Represents a user's card library: a game ID, a command string, a card total and a map from card
 * ID to UserLibraryCard, stored and read as one binary record. serialize writes the base content
 * and the scalar fields, then the map count, then each key followed by that card's own serialized
 * data. Both deserialize overloads rebuild the map from that stream in the same order. copyFrom
 * builds fresh card objects, so two libraries never share UserLibraryCard instances.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System.Text;

namespace DataObject
{
	[System.Serializable()]
	public class UserLibrary : AbstractContent
	{
		private long userGameID;

		private string userCommand = string.Empty;

		/// <summary>
		/// totalCard is stored and written separately from completeCardMap.Count, and nothing here
		/// keeps the two equal.
		/// </summary>
		private int totalCard;

		private Dictionary<int, UserLibraryCard> completeCardMap = new Dictionary<int, UserLibraryCard>();


		public long getUserGameID ()
		{
			return userGameID;
		}

		public void setUserGameID (long value)
		{
			userGameID = value;
		}

		public string getUserCommand ()
		{
			return userCommand;
		}

		public void setUserCommand (string value)
		{
			userCommand = value;
		}

		public int getTotalCard ()
		{
			return totalCard;
		}

		public void setTotalCard (int value)
		{
			totalCard = value;
		}

		/// <summary>
		/// Returns the live map, not a copy, so changes made by the caller appear in the next
		/// serialize.
		/// </summary>
		public Dictionary<int, UserLibraryCard> getCompleteCardMap ()
		{
			return completeCardMap;
		}

		public void setCompleteCardMap (Dictionary<int, UserLibraryCard> value)
		{
			completeCardMap = value;
		}

		public override void serialize (System.IO.BinaryWriter writer)
		{
			base.serialize (writer);
			writer.Write(userGameID);
			putString (userCommand, writer);
			writer.Write(totalCard);
			writer.Write(completeCardMap.Count);
			foreach(KeyValuePair<int, UserLibraryCard> entry in completeCardMap)
			{
				writer.Write(entry.Key);
				// Every value must be non-null, because each card writes itself inline right after
				// its key.
				entry.Value.serialize(writer);
			}

		}

		public override void deserialize (System.IO.BinaryReader reader)
		{
			base.deserialize (reader);
			userGameID = reader.ReadInt64 ();
			int userCommandBytis = reader.ReadInt32();
			userCommand = Encoding.UTF8.GetString (reader.ReadBytes(userCommandBytis));
			totalCard = reader.ReadInt32 ();
			int completeCardMapCounts = reader.ReadInt32 ();
			// Clears first so a reused instance holds only the cards from this stream.
			// Dictionary.Add throws ArgumentException if the stream repeats a card ID.
			completeCardMap.Clear();
			for(int i=0; i<completeCardMapCounts; i++)
			{
				int cardId = reader.ReadInt32();
				UserLibraryCard completeCard = new UserLibraryCard();
				completeCard.deserialize(reader);
				completeCardMap.Add(cardId, completeCard);
			}
		}

		public override void deserialize (BinaryReader2 reader)
		{
			base.deserialize (reader);
			userGameID = reader.ReadInt64 ();
			int userCommandBytis = reader.ReadInt32();
			userCommand = Encoding.UTF8.GetString (reader.ReadBytes(userCommandBytis));
			totalCard = reader.ReadInt32 ();
			int completeCardMapCounts = reader.ReadInt32 ();
			completeCardMap.Clear();
			for(int i=0; i<completeCardMapCounts; i++)
			{
				int cardId = reader.ReadInt32();
				UserLibraryCard completeCard = new UserLibraryCard();
				completeCard.deserialize(reader);
				completeCardMap.Add(cardId, completeCard);
			}
		}

		public override IContent NewInstance ()
		{
			return new UserLibrary();
		}

		/// <summary>
		/// Leaves out the card map and uses no separators. Game ID 42, command "go" and total 3
		/// give "42go3".
		/// </summary>
		public string toString ()
		{
			string result = string.Empty;
			result += userGameID.ToString();
			result += userCommand;
			result += totalCard.ToString();
			return result;
		}

		public override void copyFrom (IContent copyTarget)
		{
			if(copyTarget is UserLibrary)
			{
				UserLibrary tmp = (UserLibrary)copyTarget;
				userGameID = tmp.getUserGameID();
				userCommand = tmp.getUserCommand();
				totalCard = tmp.getTotalCard();
				completeCardMap.Clear();
				foreach(KeyValuePair<int, UserLibraryCard> entry in tmp.getCompleteCardMap())
				{
					UserLibraryCard cardTmp = new UserLibraryCard();
					cardTmp.copyFrom(entry.Value);
					completeCardMap.Add(entry.Key, cardTmp);
				}
			}
		}
	}
}

/*
 * Holds one draw-card exchange as a flat record: a user game ID, six integer values, a list of
 * received CharacterObject cards and a command string. serialize writes the base content and then
 * each field in a fixed order. Both deserialize overloads read the fields back in that same order,
 * so all three methods must change together. copyFrom fills this instance from another
 * DrawCardRequest and gives it its own copies of the cards.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DataObject
{
	[System.Serializable]
	public class DrawCardRequest : AbstractContent
	{
		private long userGameID;
		private int drawCardType;
		private int drawCountType;
		private int currentDiamond;
		private int currentCoins;
		private int currentUserKey;
		private int currentOpenedBox;
		/// <summary>
		/// Starts as an empty list rather than null, so serialize can write Count on a fresh
		/// instance, and deserialize and copyFrom can append to it.
		/// </summary>
		private List<CharacterObject> cardReceived = new List<CharacterObject>();
		private string userCommand = string.Empty;

		public DrawCardRequest ()
		{
		}
		public long getUserGameID ()
		{
			return userGameID;
		}
		public void setUserGameID (long value)
		{
			userGameID = value;
		}
		public int getDrawCardType ()
		{
			return drawCardType;
		}
		public void setDrawCardType (int value)
		{
			drawCardType = value;
		}
		public int getDrawCountType ()
		{
			return drawCountType;
		}
		public void setDrawCountType (int value)
		{
			drawCountType = value;
		}
		public int getCurrentDiamond ()
		{
			return currentDiamond;
		}
		public void setCurrentDiamond (int value)
		{
			currentDiamond = value;
		}
		public int getCurrentCoins ()
		{
			return currentCoins;
		}
		public void setCurrentCoins (int value)
		{
			currentCoins = value;
		}
		public int getCurrentUserKey ()
		{
			return currentUserKey;
		}
		public void setCurrentUserKey (int value)
		{
			currentUserKey = value;
		}
		public int getCurrentOpenedBox ()
		{
			return currentOpenedBox;
		}
		public void setCurrentOpenedBox (int value)
		{
			currentOpenedBox = value;
		}
		/// <summary>
		/// Returns the live list, not a copy, so a caller's changes show up in this object's next
		/// serialize.
		/// </summary>
		public List<CharacterObject> getCardReceived ()
		{
			return cardReceived;
		}
		public void setCardReceived (List<CharacterObject> value)
		{
			cardReceived = value;
		}
		public string getUserCommand ()
		{
			return userCommand;
		}
		public void setUserCommand (string value)
		{
			userCommand = value;
		}
		public override void serialize (System.IO.BinaryWriter writer)
		{
			base.serialize (writer);
			writer.Write (userGameID);
			writer.Write (drawCardType);
			writer.Write (drawCountType);
			writer.Write (currentDiamond);
			writer.Write (currentCoins);
			writer.Write (currentUserKey);
			writer.Write (currentOpenedBox);
			// The card count goes first as a 4-byte int so the reader knows how many
			// CharacterObject records follow; userGameID takes 8 bytes and the six ints take 4
			// each, so this count starts 32 bytes after the base content.
			writer.Write (cardReceived.Count);
				foreach (CharacterObject obj  in  cardReceived) {
					obj.serialize (writer);
				}
			putString (userCommand, writer);
		}
		public override void deserialize (System.IO.BinaryReader reader)
		{
			base.deserialize (reader);
			userGameID = reader.ReadInt64 ();
			drawCardType = reader.ReadInt32 ();
			drawCountType = reader.ReadInt32 ();
			currentDiamond = reader.ReadInt32 ();
			currentCoins = reader.ReadInt32 ();
			currentUserKey = reader.ReadInt32 ();
			currentOpenedBox = reader.ReadInt32 ();
			// Cards read here are appended to whatever cardReceived already holds, so
			// deserializing into a used instance keeps its earlier cards.
			var limit_cardReceived = reader.ReadInt32 ();
			for (int i = 0; i < limit_cardReceived; i++) {
				CharacterObject newObj = new CharacterObject ();
				newObj.deserialize (reader);
				cardReceived.Add (newObj);
			}
			// Read as a 4-byte byte count followed by that many UTF-8 bytes;
			// BinaryReader.ReadBytes throws on a negative count and returns a shorter array if the
			// stream ends early.
			var len_userCommand = reader.ReadInt32 ();
			userCommand = System.Text.Encoding.UTF8.GetString (reader.ReadBytes (len_userCommand));
		}

        /// <summary>
        /// Same layout and order as the BinaryReader overload above; a field added to serialize has
        /// to be read in both.
        /// </summary>
        public override void deserialize(BinaryReader2 reader)
        {
			base.deserialize (reader);
			userGameID = reader.ReadInt64 ();
			drawCardType = reader.ReadInt32 ();
			drawCountType = reader.ReadInt32 ();
			currentDiamond = reader.ReadInt32 ();
			currentCoins = reader.ReadInt32 ();
			currentUserKey = reader.ReadInt32 ();
			currentOpenedBox = reader.ReadInt32 ();
			var limit_cardReceived = reader.ReadInt32 ();
			for (int i = 0; i < limit_cardReceived; i++) {
				CharacterObject newObj = new CharacterObject ();
				newObj.deserialize (reader);
				cardReceived.Add (newObj);
			}
            var len_userCommand = reader.ReadInt32 ();
			userCommand = System.Text.Encoding.UTF8.GetString (reader.ReadBytes (len_userCommand));
        }

		public override IContent NewInstance ()
		{
			return new  DrawCardRequest();
		}
		/// <summary>
		/// Joins the scalar fields with no separator and leaves out cardReceived, so userGameID 12
		/// with drawCardType 3 reads "123…", the same as 1 with 23; being lower-case, it does not
		/// override object.ToString.
		/// </summary>
		public  string  toString(){
			string output = string.Empty;
			output += userGameID;
			output += drawCardType;
			output += drawCountType;
			output += currentDiamond;
			output += currentCoins;
			output += currentUserKey;
			output += currentOpenedBox;
			output += userCommand;
			return output;
		}
		
		
		public override void copyFrom (IContent copyTarget)
		{
			if(copyTarget  is  DrawCardRequest){
				DrawCardRequest copyObject =  (DrawCardRequest)copyTarget;
				userGameID  =  copyObject.getUserGameID ();
				drawCardType  =  copyObject.getDrawCardType ();
				drawCountType  =  copyObject.getDrawCountType ();
				currentDiamond  =  copyObject.getCurrentDiamond ();
				currentCoins  =  copyObject.getCurrentCoins ();
				currentUserKey  =  copyObject.getCurrentUserKey ();
				currentOpenedBox  =  copyObject.getCurrentOpenedBox ();
				// Each card is rebuilt through its own copyFrom and appended, so no
				// CharacterObject is shared with copyTarget; a target of another type, or null,
				// leaves everything unchanged.
				foreach(CharacterObject  obj  in  copyObject.getCardReceived ()){
					CharacterObject newObj  =  new  CharacterObject();
					newObj.copyFrom (obj);
					cardReceived.Add (newObj);
				}
				userCommand  =  copyObject.getUserCommand ();
			}
		}
	}
}

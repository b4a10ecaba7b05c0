/*
 * Holds a single integer card status and writes it after the base content as one Int32, reading it
 * back the same way through either reader type. UserLibrary keeps these by card ID and serializes
 * each one inline in its own stream.
 */
using UnityEngine;
using System.IO;

namespace DataObject
{
	[System.Serializable()]
	public class UserLibraryCard : AbstractContent
	{
		private int cardStatus;

		public int getCardStatus ()
		{
			return cardStatus;
		}

		public void setCardStatus (int value)
		{
			cardStatus = value;
		}

		public override void serialize (System.IO.BinaryWriter writer)
		{
			base.serialize (writer);
			writer.Write(cardStatus);

		}

		public override void deserialize (System.IO.BinaryReader reader)
		{
			base.deserialize (reader);
			cardStatus = reader.ReadInt32 ();
		}

		public override void deserialize (BinaryReader2 reader)
		{
			base.deserialize (reader);
			cardStatus = reader.ReadInt32 ();
		}

		public override IContent NewInstance ()
		{
			return new UserLibraryCard();
		}

		public string toString ()
		{
			string result = string.Empty;
			result += cardStatus.ToString();
			return result;
		}

		public override void copyFrom (IContent copyTarget)
		{
			// A non-matching type, or null, leaves cardStatus as it was.
			if(copyTarget is UserLibraryCard)
			{
				UserLibraryCard tmp = (UserLibraryCard)copyTarget;
				cardStatus = tmp.getCardStatus();
			}
		}
	}
}

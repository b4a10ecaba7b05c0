/*
 * Groups a list of MailReceived entries with one command string. serialize writes the base data,
 * an Int32 entry count, each entry through its own serialize, then the string. Both deserialize
 * overloads read the same sequence and expect the string as an Int32 byte count followed by that
 * many UTF-8 bytes. Deserializing and copyFrom both append to the current list instead of
 * replacing it.
 */
using System;
using System.Text;
using System.IO;
using System.Collections.Generic;

namespace DataObject
{
	[Serializable]
	public class MailProfile : AbstractContent
	{
		/// <summary>
		/// Starts non-null so the readers and copyFrom can Add straight away. setMailList stores
		/// the caller's list reference itself, so later changes through either reference are
		/// shared.
		/// </summary>
		private List<MailReceived> mailList = new List<MailReceived> ();

		private string userCommand = string.Empty;

		public MailProfile ()
		{
		}

		public List<MailReceived> getMailList ()
		{
			return this.mailList;
		}

		public void setMailList (List<MailReceived> value)
		{
			this.mailList = value;
		}

		public string getUserCommand ()
		{
			return this.userCommand;
		}

		public void setUserCommand (string value)
		{
			this.userCommand = value;
		}

		public override void serialize (BinaryWriter writer)
		{
			base.serialize (writer);
			// The count goes first so the reader knows how many entries to rebuild before it
			// reaches the string.
			writer.Write (this.mailList.Count);
			foreach (MailReceived item in this.mailList) {
				item.serialize (writer);
			}

			this.putString (this.userCommand, writer);
		}

		public override void deserialize (BinaryReader reader)
		{
			base.deserialize (reader);
			// Entries are appended, so reading into an object that already holds mail leaves the
			// old entries ahead of the new ones.
			int listTotalCount = reader.ReadInt32 ();
			for (int i = 0; i<listTotalCount; i++) {
				MailReceived mailReceived = new DataObject.MailReceived ();
				mailReceived.deserialize (reader);
				this.mailList.Add (mailReceived);
			}
			int userCommandLength = reader.ReadInt32 ();
			this.userCommand = Encoding.UTF8.GetString (reader.ReadBytes (userCommandLength));

		}

		public override void deserialize (BinaryReader2 reader)
		{
			base.deserialize (reader);
			int listTotalCount = reader.ReadInt32 ();
			for (int i = 0; i<listTotalCount; i++) {
				MailReceived mailReceived = new DataObject.MailReceived ();
				mailReceived.deserialize (reader);
				this.mailList.Add (mailReceived);
			}
			int userCommandLength = reader.ReadInt32 ();
			this.userCommand = Encoding.UTF8.GetString (reader.ReadBytes (userCommandLength));
		}


		public override IContent NewInstance ()
		{
			return new MailProfile ();
		}

		/// <summary>
		/// Only the command string is included; the mail entries are left out.
		/// </summary>
		public string toString ()
		{
			string str = string.Empty;
			str += this.userCommand;
			return str;
		}
		
		public override void copyFrom (IContent copyTarget)
		{
			if (copyTarget is MailProfile) {
				MailProfile copyObj = (MailProfile)copyTarget;
				// Each entry is copied into a new MailReceived, so editing a copied entry does not
				// touch the source profile's entries.
				foreach (MailReceived mailReceived in copyObj.getMailList()) {
					MailReceived mailReceivedCopy = new MailReceived ();
					mailReceivedCopy.copyFrom (mailReceived);
					this.mailList.Add (mailReceivedCopy);
				}
				
				this.userCommand = copyObj.getUserCommand ();
			}
		}
	}
}

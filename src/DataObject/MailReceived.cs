/*
 * Holds one mail entry made of numbers, three strings and a seen flag, and moves it through a
 * fixed binary layout. serialize writes the fields after the base data. Both deserialize overloads
 * read them back in the same order, taking each string as an Int32 byte count followed by that
 * many UTF-8 bytes. copyFrom takes every field from another instance of this class, and toString
 * joins the values without separators.
 */
using System;
using System.Text;
using System.IO;

namespace DataObject
{
	[Serializable]
	public class MailReceived : AbstractContent
	{
		private long sentDate;

		/// <summary>
		/// The strings start empty rather than null. The setters store whatever they are given,
		/// null included.
		/// </summary>
		private string mailSubject = string.Empty;

		private string mailContent = string.Empty;

		private int mailType;

		private long mailEventId;

		private int giftAmount;

		private long senderGameId;

		private string userCommand = string.Empty;

		private bool seen;

		public MailReceived ()
		{
		}

		public long getSentDate ()
		{
			return this.sentDate;
		}

		public void setSentDate (long value)
		{
			this.sentDate = value;
		}

		public string getMailSubject ()
		{
			return this.mailSubject;
		}

		public void setMailSubject (string value)
		{
			this.mailSubject = value;
		}

		public string getMailContent ()
		{
			return this.mailContent;
		}

		public void setMailContent (string value)
		{
			this.mailContent = value;
		}

		public int getMailType ()
		{
			return this.mailType;
		}

		public void setMailType (int value)
		{
			this.mailType = value;
		}

		public long getMailEventId ()
		{
			return this.mailEventId;
		}

		public void setMailEventId (long value)
		{
			this.mailEventId = value;
		}

		public int getGiftAmount ()
		{
			return this.giftAmount;
		}

		public void setGiftAmount (int value)
		{
			this.giftAmount = value;
		}

		public long getSenderGameId ()
		{
			return this.senderGameId;
		}

		public void setSenderGameId (long value)
		{
			this.senderGameId = value;
		}

		public string getUserCommand ()
		{
			return this.userCommand;
		}

		public void setUserCommand (string value)
		{
			this.userCommand = value;
		}

		public bool getSeen ()
		{
			return this.seen;
		}

		public void setSeen (bool value)
		{
			this.seen = value;
		}

		/// <summary>
		/// The three longs take 8 bytes each, the two ints 4 each and the bool 1, so the fixed part
		/// is 33 bytes plus each string's prefix and bytes.
		/// </summary>
		public override void serialize (BinaryWriter writer)
		{
			base.serialize (writer);
			writer.Write (this.sentDate);
			this.putString (this.mailSubject, writer);
			this.putString (this.mailContent, writer);
			writer.Write (this.mailType);
			writer.Write (this.mailEventId);
			writer.Write (this.giftAmount);
			writer.Write (this.senderGameId);
			this.putString (this.userCommand, writer);
			// BinaryWriter writes a bool as a single byte, which ReadBoolean in both readers
			// consumes last.
			writer.Write (this.seen);
		}

		public override void deserialize (BinaryReader reader)
		{
			base.deserialize (reader);
			this.sentDate = reader.ReadInt64 ();
			// A length of 2 followed by bytes 0x48 0x69 yields "Hi", and a length of 0 yields an
			// empty string. If the stream ends early, BinaryReader.ReadBytes returns fewer bytes
			// and only those are decoded.
			int mailSubjectLength = reader.ReadInt32 ();
			this.mailSubject = Encoding.UTF8.GetString (reader.ReadBytes (mailSubjectLength));
			int mailContentLength = reader.ReadInt32 ();
			this.mailContent = Encoding.UTF8.GetString (reader.ReadBytes (mailContentLength));
			this.mailType = reader.ReadInt32 ();
			this.mailEventId = reader.ReadInt64 ();
			this.giftAmount = reader.ReadInt32 ();
			this.senderGameId = reader.ReadInt64 ();
			int userCommandLength = reader.ReadInt32 ();
			this.userCommand = Encoding.UTF8.GetString (reader.ReadBytes (userCommandLength));
			// Any non-zero byte reads as true.
			this.seen = reader.ReadBoolean ();
		}

		/// <summary>
		/// Must stay in step with the BinaryReader overload and with serialize. A field added to
		/// one and not the others misaligns every read after it.
		/// </summary>
		public override void deserialize (BinaryReader2 reader)
		{
			base.deserialize (reader);
			this.sentDate = reader.ReadInt64 ();
			int mailSubjectLength = reader.ReadInt32 ();
			this.mailSubject = Encoding.UTF8.GetString (reader.ReadBytes (mailSubjectLength));
			int mailContentLength = reader.ReadInt32 ();
			this.mailContent = Encoding.UTF8.GetString (reader.ReadBytes (mailContentLength));
			this.mailType = reader.ReadInt32 ();
			this.mailEventId = reader.ReadInt64 ();
			this.giftAmount = reader.ReadInt32 ();
			this.senderGameId = reader.ReadInt64 ();
			int userCommandLength = reader.ReadInt32 ();
			this.userCommand = Encoding.UTF8.GetString (reader.ReadBytes (userCommandLength));
			this.seen = reader.ReadBoolean ();
		}


		public override IContent NewInstance ()
		{
			return new MailReceived ();
		}

		/// <summary>
		/// The bool is rendered as True or False at the end of the concatenation.
		/// </summary>
		public string toString ()
		{
			string str = string.Empty;
			str += this.sentDate;
			str += this.mailSubject;
			str += this.mailContent;
			str += this.mailType;
			str += this.mailEventId;
			str += this.giftAmount;
			str += this.senderGameId;
			str += this.userCommand;
			str += this.seen;
			return str;
		}
		
		/// <summary>
		/// Strings are immutable in .NET, so copying their references does not let one object
		/// change the other's text. A source that is not a MailReceived changes nothing.
		/// </summary>
		public override void copyFrom (IContent copyTarget)
		{
			if (copyTarget is MailReceived) {
				MailReceived copyObj = (MailReceived)copyTarget;
				this.sentDate = copyObj.getSentDate ();
				this.mailSubject = copyObj.getMailSubject ();
				this.mailContent = copyObj.getMailContent ();
				this.mailType = copyObj.getMailType ();
				this.mailEventId = copyObj.getMailEventId ();
				this.giftAmount = copyObj.getGiftAmount ();
				this.senderGameId = copyObj.getSenderGameId ();
				this.userCommand = copyObj.getUserCommand ();
				this.seen = copyObj.getSeen ();
			}
		}
	}

}

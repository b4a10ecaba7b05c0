/*
 * Carries one chat line, made up of the sender id and the text, and turns it into binary data and
 * back. After the base data the layout is an 8-byte id followed by the text as a length-prefixed
 * UTF-8 string.
 */
using System;
using System.IO;
using System.Text;

namespace DataObject
{
    [System.Serializable]
    public class Chat : AbstractContent
    {
        private long chatCharacterID = 0;
        private string chatContent = string.Empty;
        
        public Chat()
        {
        }
        
        #region "GET/SET"
		public long getChatCharacterID()
		{
		    return this.chatCharacterID;
		}
		public void setChatCharacterID(long value)
		{
		    this.chatCharacterID = value;
		}
		
		public string getChatContent()
		{
		    return this.chatContent;
		}
		public void setChatContent(string value)
		{
		    this.chatContent = value;
		}
		#endregion "GET/SET"
		
		public override void serialize (BinaryWriter writer) 
		{
		    base.serialize(writer);
		    
		    writer.Write(this.chatCharacterID);
		    putString(this.chatContent, writer);
		}
		
		/// <summary>
		/// The text is read as a 4-byte byte count and then that many UTF-8 bytes, so the count
		/// must match what serialize wrote through putString. An empty message arrives with count
		/// 0.
		/// </summary>
		public override void deserialize (BinaryReader reader) 
		{
		    base.deserialize(reader);
		    
		    this.chatCharacterID = reader.ReadInt64();
		    {
		    	int len = reader.ReadInt32();
			    this.chatContent = Encoding.UTF8.GetString(reader.ReadBytes(len));
		    }
		}
		
		public override void deserialize (BinaryReader2 reader) 
		{
		    base.deserialize(reader);
		    
		    this.chatCharacterID = reader.ReadInt64();
		    {
		    	int len = reader.ReadInt32();
			    this.chatContent = Encoding.UTF8.GetString(reader.ReadBytes(len));
		    }
		}
		
		public override IContent NewInstance()
		{
		    return new Chat();
		}
		
		public string toString()
        {       	 
        	string outString = string.Empty;
        	outString += chatCharacterID;
        	outString += chatContent;
        	return outString;
        }
        
        /// <summary>
        /// Leaves this object unchanged when the argument is null or not a Chat.
        /// </summary>
        public override void copyFrom(IContent copyTarget) 
        {
            if (copyTarget is Chat) 
            {
                Chat target = (Chat)copyTarget;
				
				this.chatCharacterID = target.getChatCharacterID();
				this.chatContent = target.getChatContent();
            }
        }
    }
}

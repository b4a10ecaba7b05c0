/*
 * Records one clan feed entry and moves it to and from binary data. The entry holds a user, an
 * enemy, amounts of four grabbed resources, a score value, chat text, a message type and a time.
 * serialize writes the base data and then the fields in its own order, which differs from the
 * order they are declared, and both deserialize overloads read that same order back. copyFrom
 * copies every field from another ClanMessage, and NewInstance returns a blank one. A new field
 * must go into serialize, both deserialize methods, copyFrom and toString at matching positions.
 */
using System;
using System.IO;
using System.Text;

namespace DataObject
{
	[System.Serializable]
    public class ClanMessage : AbstractContent
    {
        /// <summary>
        /// The user and the enemy each have an 8-byte game id, a name, a level and a character id,
        /// and serialize lays out both groups the same way.
        /// </summary>
        private long userGameID = 0;
        private string userName = string.Empty;
        private int userLv = 0;
        private int userCharacterID = 0;        
        
        private long enemyGameID = 0;
        private string enemyName = string.Empty;
        private int enemyLv = 0;
        private int enemyCharacterID = 0;
        
        private int grabRuneStone = 0;
        private int grabSoul = 0;
        private int grabWood = 0;
        private int grabCoin = 0;
        private int addScore = 0;
        private string chatContent = string.Empty;
        private int clanMessageType = 0;
        private long time = 0;
        				
        public ClanMessage()
        {
        }
        
        #region "GET/SET"
		public long getUserGameID()
		{
		    return this.userGameID;
		}
		public void setUserGameID(long value)
		{
		    this.userGameID = value;
		}
		
		public int getUserLv()
		{
		    return this.userLv;
		}
		public void setUserLv(int value)
		{
		    this.userLv = value;
		}

		public int getUserCharacterID()
		{
		    return this.userCharacterID;
		}
		public void setUserCharacterID(int value)
		{
		    this.userCharacterID = value;
		}		

		public string getUserName()
		{
		    return this.userName;
		}
		public void setUserName(string value)
		{
		    this.userName = value;
		}

		public long getEnemyGameID()
		{
		    return this.enemyGameID;
		}
		public void setEnemyGameID(long value)
		{
		    this.enemyGameID = value;
		}
		
		public int getEnemyLv()
		{
		    return this.enemyLv;
		}
		public void setEnemyLv(int value)
		{
		    this.enemyLv = value;
		}
		
		public int getEnemyCharacterID()
		{
		    return this.enemyCharacterID;
		}
		public void setEnemyCharacterID(int value)
		{
		    this.enemyCharacterID = value;
		}
		
		public string getEnemyName()
		{
		    return this.enemyName;
		}
		public void setEnemyName(string value)
		{
		    this.enemyName = value;
		}
		
		public int getGrabRuneStone()
		{
		    return this.grabRuneStone;
		}
		public void setGrabRuneStone(int value)
		{
		    this.grabRuneStone = value;
		}
		
		public int getGrabSoul()
		{
		    return this.grabSoul;
		}
		public void setGrabSoul(int value)
		{
		    this.grabSoul = value;
		}
		
		public int getGrabWood()
		{
		    return this.grabWood;
		}
		public void setGrabWood(int value)
		{
		    this.grabWood = value;
		}
		
		public int getGrabCoin()
		{
		    return this.grabCoin;
		}
		public void setGrabCoin(int value)
		{
		    this.grabCoin = value;
		}
		
		public int getAddScore()
		{
		    return this.addScore;
		}
		public void setAddScore(int value)
		{
		    this.addScore = value;
		}
		
		public string getChatContent()
		{
		    return this.chatContent;
		}
		public void setChatContent(string value)
		{
		    this.chatContent = value;
		}

		public int getClanMessageType()
		{
		    return this.clanMessageType;
		}
		public void setClanMessageType(int value)
		{
		    this.clanMessageType = value;
		}

		public long getTime()
		{
		    return this.time;
		}
		public void setTime(long value)
		{
		    this.time = value;
		}
        #endregion "GET/SET"
		
		/// <summary>
		/// Within each group the name is written last, after the id, level and character id, which
		/// is not the declaration order. After the base data the fixed parts total 64 bytes plus
		/// three length-prefixed strings: two 8-byte ids, four ints for levels and character ids,
		/// five ints for the grabs and score, the message type, and the 8-byte time.
		/// </summary>
		public override void serialize (BinaryWriter writer) 
		{
		    base.serialize(writer);
		    
		    writer.Write(this.userGameID);
		    writer.Write(this.userLv);
		    writer.Write(this.userCharacterID);
		    putString(this.userName, writer);
		    
		    writer.Write(this.enemyGameID);
		    writer.Write(this.enemyLv);
		    writer.Write(this.enemyCharacterID);
		    putString(this.enemyName, writer);
		    
		    writer.Write(this.grabRuneStone);
		    writer.Write(this.grabSoul);
		    writer.Write(this.grabWood);
		    writer.Write(this.grabCoin);
		    writer.Write(this.addScore);
		    putString(this.chatContent, writer);
		    writer.Write(this.clanMessageType);
		    writer.Write(this.time);
		}
		
		/// <summary>
		/// Reads each field at the position serialize writes it. userName comes only after userLv
		/// and userCharacterID, so reading it straight after userGameID would take userLv's four
		/// bytes as the name's byte count.
		/// </summary>
		public override void deserialize (BinaryReader reader) 
		{
		    base.deserialize(reader);
		    
		    this.userGameID = reader.ReadInt64();
		    this.userLv = reader.ReadInt32();
		    this.userCharacterID = reader.ReadInt32();
		    {
		    	// Each string is a 4-byte byte count followed by that many UTF-8 bytes. A count of
		    	// 0 yields an empty string, and a negative count makes BinaryReader.ReadBytes
		    	// throw.
		    	int len = reader.ReadInt32();
			    this.userName = Encoding.UTF8.GetString(reader.ReadBytes(len));
            }
		    
		    this.enemyGameID = reader.ReadInt64();
		    this.enemyLv = reader.ReadInt32();
		    this.enemyCharacterID = reader.ReadInt32();
		    {
		    	int len = reader.ReadInt32();
			    this.enemyName = Encoding.UTF8.GetString(reader.ReadBytes(len));
			}
		    this.grabRuneStone = reader.ReadInt32();
		    this.grabSoul = reader.ReadInt32();
		    this.grabWood = reader.ReadInt32();
		    this.grabCoin = reader.ReadInt32();
		    this.addScore = reader.ReadInt32();
		    {
		    	int len = reader.ReadInt32();
			    this.chatContent = Encoding.UTF8.GetString(reader.ReadBytes(len));
		    }
		    this.clanMessageType = reader.ReadInt32();
		    this.time = reader.ReadInt64();
		}
		
		/// <summary>
		/// Reads the identical layout from a BinaryReader2, so it must change together with the
		/// BinaryReader overload.
		/// </summary>
		public override void deserialize (BinaryReader2 reader) 
		{
		    base.deserialize(reader);
		    
		    this.userGameID = reader.ReadInt64();
		    this.userLv = reader.ReadInt32();
		    this.userCharacterID = reader.ReadInt32();
		    {
		    	int len = reader.ReadInt32();
			    this.userName = Encoding.UTF8.GetString(reader.ReadBytes(len));
            }
		    
		    this.enemyGameID = reader.ReadInt64();
		    this.enemyLv = reader.ReadInt32();
		    this.enemyCharacterID = reader.ReadInt32();
		    {
		    	int len = reader.ReadInt32();
			    this.enemyName = Encoding.UTF8.GetString(reader.ReadBytes(len));
			}
		    this.grabRuneStone = reader.ReadInt32();
		    this.grabSoul = reader.ReadInt32();
		    this.grabWood = reader.ReadInt32();
		    this.grabCoin = reader.ReadInt32();
		    this.addScore = reader.ReadInt32();
		    {
		    	int len = reader.ReadInt32();
			    this.chatContent = Encoding.UTF8.GetString(reader.ReadBytes(len));
		    }
		    this.clanMessageType = reader.ReadInt32();
		    this.time = reader.ReadInt64();
		}
		
		/// <summary>
		/// Returns a new blank ClanMessage, not a copy of this one.
		/// </summary>
		public override IContent NewInstance()
		{
		    return new ClanMessage();
		}
		
		/// <summary>
		/// Joins the values with no separator, in the same order as serialize, so userGameID 7
		/// followed by userLv 12 appears as "712".
		/// </summary>
		public string toString()
        {       	 
        	string outString = string.Empty;
        	outString += userGameID;
	        outString += userLv;
	        outString += userCharacterID;
	        outString += userName;
	        outString += enemyGameID;
	        outString += enemyLv;
	        outString += enemyCharacterID;
	        outString += enemyName;
	        outString += grabRuneStone;
	        outString += grabSoul;
	        outString += grabWood;
	        outString += grabCoin;
	        outString += addScore;
	        outString += chatContent;
	        outString += clanMessageType;
	        outString += time;
        	return outString;
        }
        
        /// <summary>
        /// Leaves this object unchanged when the argument is null or of another type. Otherwise all
        /// sixteen fields are overwritten, with the strings assigned by reference.
        /// </summary>
        public override void copyFrom(IContent copyTarget) 
        {
            if (copyTarget is ClanMessage) 
            {
                ClanMessage target = (ClanMessage)copyTarget;
				
				this.userGameID = target.getUserGameID();
				this.userLv = target.getUserLv();
				this.userCharacterID = target.getUserCharacterID();
				this.userName = target.getUserName();		
				
				this.enemyGameID = target.getEnemyGameID();
				this.enemyLv = target.getEnemyLv();
				this.enemyCharacterID = target.getEnemyCharacterID();
				this.enemyName = target.getEnemyName();
				
				this.grabRuneStone = target.getGrabRuneStone();
				this.grabSoul = target.getGrabSoul();
				this.grabWood = target.getGrabWood();
				this.grabCoin = target.getGrabCoin();
				this.addScore = target.getAddScore();
				this.chatContent = target.getChatContent();
				this.clanMessageType = target.getClanMessageType();
				this.time = target.getTime();
            }
        }         
    }
}

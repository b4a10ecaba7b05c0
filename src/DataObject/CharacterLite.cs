/*
 * Holds a compact, flat record of a helper character and its owner, and moves it to and from
 * binary data. serialize writes the base class data and then every field in a fixed order. Both
 * deserialize overloads read that same order back, one from a BinaryReader and one from a
 * BinaryReader2. copyFrom copies field by field from another instance, NewInstance gives a blank
 * one, and toString joins the values for display. A new or changed field has to be handled the
 * same way in serialize, both deserialize methods, copyFrom and toString.
 */
using System;
using System.IO;
using System.Text;

using DataObject;

namespace DataObject
{
    [System.Serializable]
    public class CharacterLite : AbstractContent
    {   
    
    	/// <summary>
    	/// Fields keep these defaults until a setter, deserialize or copyFrom overwrites them:
    	/// level, helperLv and skillLv start at 1, and the rest start at zero or an empty string.
    	/// </summary>
    	private long uniqueId = 0;
        private long helperUserGameID = 0;
        private string userDisplayName = string.Empty;
        private string userSlogan = string.Empty;
        private int helperLv = 1;                                        
        private int helperType = 0;                                        
        private int characterId = 0;
        private int level = 1;
        private int attack = 0;
        private int def = 0;
        private int heal = 0;
        private int hp = 0;
        private int skillLv = 1;
        private long lastLoginTime = 0;                                
        
        public CharacterLite ()
        {
            
        }
        
        #region GET/SET
		public long getUniqueId()
		{
		    return this.uniqueId;
		}
		public void setUniqueId(long value)
		{
		    this.uniqueId = value;
		}
		
		public long getHelperUserGameID()
		{
		    return this.helperUserGameID;
		}
		public void setHelperUserGameID(long value)
		{
		    this.helperUserGameID = value;
		}
		
		public string getUserDisplayName()
		{
		    return this.userDisplayName;
		}
		public void setUserDisplayName(string value)
		{
		    this.userDisplayName = value;
		}
		
		public string getUserSlogan()
		{
		    return this.userSlogan;
		}
		public void setUserSlogan(string value)
		{
		    this.userSlogan = value;
		}
		
		public int getHelperLv()
		{
		    return this.helperLv;
		}
		public void setHelperLv(int value)
		{
		    this.helperLv = value;
		}
		
		public int getHelperType()
		{
		    return this.helperType;
		}
		public void setHelperType(int value)
		{
		    this.helperType = value;
		}
		
		public int getCharacterId()
		{
		    return this.characterId;
		}
		public void setCharacterId(int value)
		{
		    this.characterId = value;
		}
		
		public int getLevel()
		{
		    return this.level;
		}
		public void setLevel(int value)
		{
		    this.level = value;
		}
		
		public int getAttack()
		{
		    return this.attack;
		}
		public void setAttack(int value)
		{
		    this.attack = value;
		}
		
		public int getDef()
		{
		    return this.def;
		}
		public void setDef(int value)
		{
		    this.def = value;
		}
		
		public int getHeal()
		{
		    return this.heal;
		}
		public void setHeal(int value)
		{
		    this.heal = value;
		}
		
		public int getHp()
		{
		    return this.hp;
		}
		public void setHp(int value)
		{
		    this.hp = value;
		}
		
		public int getSkillLv()
		{
		    return this.skillLv;
		}
		public void setSkillLv(int value)
		{
		    this.skillLv = value;
		}
		
		public long getLastLoginTime()
		{
		    return this.lastLoginTime;
		}
		public void setLastLoginTime(long value)
		{
		    this.lastLoginTime = value;
		}
        #endregion GET/SET
                
		/// <summary>
		/// The base class data is written first, because deserialize also reads the base first and
		/// would otherwise find its bytes in the wrong place. After it come two 8-byte longs, the
		/// two strings through putString, nine 4-byte ints and a final 8-byte long.
		/// </summary>
		public override void serialize (BinaryWriter writer) 
		{
		    base.serialize(writer);
		    
		    writer.Write(this.uniqueId);
			writer.Write(this.helperUserGameID);
		    putString(this.userDisplayName, writer);
		    putString(this.userSlogan, writer);
			writer.Write(this.helperLv);
		    writer.Write(this.helperType);
		    writer.Write(this.characterId);
		    writer.Write(this.level);
		    writer.Write(this.attack);
		    writer.Write(this.def);
		    writer.Write(this.heal);
		    writer.Write(this.hp);
		    writer.Write(this.skillLv);
		    writer.Write(this.lastLoginTime);
		    
		}
		
		/// <summary>
		/// Reads the fields in exactly the order serialize writes them, and any difference in order
		/// or width shifts every later value. Apart from the strings, this consumes 60 fixed bytes:
		/// 8 + 8 + 9×4 + 8.
		/// </summary>
		public override void deserialize (BinaryReader reader) 
		{
		    base.deserialize(reader);
		    
		    this.uniqueId = reader.ReadInt64();
		    this.helperUserGameID = reader.ReadInt64();
		    {
		    	// Each string is read as a 4-byte byte count followed by that many UTF-8 bytes. A
		    	// count of 0 gives an empty string, and "Ann" takes 4 + 3 bytes. The count is in
		    	// bytes, not characters, so one Hangul syllable counts as 3.
		    	int len = reader.ReadInt32();
			    this.userDisplayName = Encoding.UTF8.GetString(reader.ReadBytes(len));
            }
		    {
		    	int len = reader.ReadInt32();
			    this.userSlogan = Encoding.UTF8.GetString(reader.ReadBytes(len));
            }
		    this.helperLv = reader.ReadInt32();
		    this.helperType = reader.ReadInt32();
		    this.characterId = reader.ReadInt32();
		    this.level = reader.ReadInt32();
		    this.attack = reader.ReadInt32();
		    this.def = reader.ReadInt32();
		    this.heal = reader.ReadInt32();
		    this.hp = reader.ReadInt32();
		    this.skillLv = reader.ReadInt32();
		    this.lastLoginTime = reader.ReadInt64();
		    
		}
		
		/// <summary>
		/// Reads the same layout as the BinaryReader overload, through a BinaryReader2, so the two
		/// bodies must stay identical.
		/// </summary>
		public override void deserialize (BinaryReader2 reader) 
		{
		    base.deserialize(reader);
		    
		    this.uniqueId = reader.ReadInt64();
		    this.helperUserGameID = reader.ReadInt64();
		    {
		    	int len = reader.ReadInt32();
			    this.userDisplayName = Encoding.UTF8.GetString(reader.ReadBytes(len));
            }
		    {
		    	int len = reader.ReadInt32();
			    this.userSlogan = Encoding.UTF8.GetString(reader.ReadBytes(len));
            }
		    this.helperLv = reader.ReadInt32();
		    this.helperType = reader.ReadInt32();
		    this.characterId = reader.ReadInt32();
		    this.level = reader.ReadInt32();
		    this.attack = reader.ReadInt32();
		    this.def = reader.ReadInt32();
		    this.heal = reader.ReadInt32();
		    this.hp = reader.ReadInt32();
		    this.skillLv = reader.ReadInt32();
		    this.lastLoginTime = reader.ReadInt64();
		    
		}
      
        /// <summary>
        /// Returns a fresh instance holding the field defaults, not a copy of this one; call
        /// copyFrom on it to clone.
        /// </summary>
        public override IContent NewInstance()
        {
            return new CharacterLite();
        }
     
        /// <summary>
        /// Joins the values with no separator, so uniqueId 12 followed by helperUserGameID 3 reads
        /// as "123". The result cannot be split back into fields.
        /// </summary>
        public string toString()
        {       	 
        	string outString = string.Empty;
        	outString += uniqueId;
        	outString += helperUserGameID;
	        outString += userDisplayName;
	        outString += userSlogan;
	        outString += helperLv;
	        outString += helperType;
	        outString += characterId;
	        outString += level;
	        outString += attack;
	        outString += def;
	        outString += heal;
	        outString += hp;
	        outString += skillLv;
	        outString += lastLoginTime;
        	return outString;
        }
        
        /// <summary>
        /// Does nothing unless the argument is a CharacterLite, so null or another type leaves this
        /// object unchanged. Strings are assigned by reference, and .NET strings cannot be changed
        /// in place.
        /// </summary>
        public override void copyFrom(IContent copyTarget) 
        {
            if (copyTarget is CharacterLite) 
            {
                CharacterLite target = (CharacterLite)copyTarget;
				
				this.uniqueId = target.getUniqueId();
				this.helperUserGameID = target.getHelperUserGameID();
				this.userDisplayName = target.getUserDisplayName();
				this.userSlogan = target.getUserSlogan();
				this.helperLv = target.getHelperLv();
				this.helperType = target.getHelperType();
				this.characterId = target.getCharacterId();
				this.level = target.getLevel();
				this.attack = target.getAttack();
				this.def = target.getDef();
				this.heal = target.getHeal();
				this.hp = target.getHp();
				this.skillLv = target.getSkillLv();
				this.lastLoginTime = target.getLastLoginTime();
            }
        }
		
    }
}

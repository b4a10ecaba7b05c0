/*
 * Describes one status effect a character can carry, and moves it to and from binary data. It
 * holds an id, a name, a description and numeric settings for type, duration, chance, HP
 * thresholds and maximum use. serialize writes the base data and then each field in a fixed order,
 * and both deserialize overloads read that order back. copyFrom overwrites every field from
 * another instance, and NewInstance supplies a blank one.
 */
using System;
using System.IO;
using System.Text;

using DataObject;

namespace DataObject
{
    [System.Serializable]
    public class CharacterState : AbstractContent
    {
        /// <summary>
        /// Numeric fields start at 0 and both strings start empty until a setter, deserialize or
        /// copyFrom sets them. For statePeriod, 0 is not "unset" but carries its own meaning.
        /// </summary>
        private int stateId = 0;
        private string stateName = string.Empty;
        private string stateDesc = string.Empty;
        private int stateType = 0;
        private int statePeriod = 0;                // 지속시간으로 0이면 턴당 1씩 소모한다, -1이면 무한 지속
        private int stateChance = 0;
        private int stateLowHP = 0;                // 상태효과가 실행되기 위해 필요한 emeny의 hp 조건, 포물라 형
        private int stateResumeHP = 0;
        private int stateMaxUseTime = 0;
        
        public CharacterState()
        {
        }
        
        #region "GET/SET"
		public int getStateId()
		{
		    return this.stateId;
		}
		public void setStateId(int value)
		{
		    this.stateId = value;
		}
		
		public string getStateName()
		{
		    return this.stateName;
		}
		public void setStateName(string value)
		{
		    this.stateName = value;
		}
		
		public string getStateDesc()
		{
		    return this.stateDesc;
		}
		public void setStateDesc(string value)
		{
		    this.stateDesc = value;
		}
		
		public int getStateType()
		{
		    return this.stateType;
		}
		public void setStateType(int value)
		{
		    this.stateType = value;
		}
		
		public int getStatePeriod()
		{
		    return this.statePeriod;
		}
		public void setStatePeriod(int value)
		{
		    this.statePeriod = value;
		}
		
		public int getStateChance()
		{
		    return this.stateChance;
		}
		public void setStateChance(int value)
		{
		    this.stateChance = value;
		}
		
		public int getStateLowHP()
		{
		    return this.stateLowHP;
		}
		public void setStateLowHP(int value)
		{
		    this.stateLowHP = value;
		}
		
		public int getStateResumeHP()
		{
		    return this.stateResumeHP;
		}
		public void setStateResumeHP(int value)
		{
		    this.stateResumeHP = value;
		}
		
		public int getStateMaxUseTime()
    	{
	        return this.stateMaxUseTime;
    	}
    	public void setStateMaxUseTime(int value)
    	{
	        this.stateMaxUseTime = value;
        }			
		#endregion "GET/SET"
		
		/// <summary>
		/// After the base data come stateId, the two strings through putString and six 4-byte ints,
		/// and both readers need this exact sequence.
		/// </summary>
		public override void serialize (BinaryWriter writer) 
		{
		    base.serialize(writer);
		    
		    writer.Write(this.stateId);
		    putString(this.stateName, writer);
		    putString(this.stateDesc, writer);
		    writer.Write(this.stateType);
		    writer.Write(this.statePeriod);
		    writer.Write(this.stateChance);
		    writer.Write(this.stateLowHP);
		    writer.Write(this.stateResumeHP);
		    writer.Write(this.stateMaxUseTime);
		}
		
		/// <summary>
		/// Reads back in the order serialize writes: 4 bytes for stateId, each string as a 4-byte
		/// byte count plus that many UTF-8 bytes, then 24 bytes for the six ints. An empty name has
		/// count 0 and reads as an empty string.
		/// </summary>
		public override void deserialize (BinaryReader reader) 
		{
		    base.deserialize(reader);
		    
		    this.stateId = reader.ReadInt32();
		    {
		    	int len = reader.ReadInt32();
			    this.stateName = Encoding.UTF8.GetString(reader.ReadBytes(len));
		    }
		    {
		    	int len = reader.ReadInt32();
			    this.stateDesc = Encoding.UTF8.GetString(reader.ReadBytes(len));
			}
		    this.stateType = reader.ReadInt32();
		    this.statePeriod = reader.ReadInt32();
		    this.stateChance = reader.ReadInt32();
		    this.stateLowHP = reader.ReadInt32();
		    this.stateResumeHP = reader.ReadInt32();
		    this.stateMaxUseTime = reader.ReadInt32();
		}
		
		/// <summary>
		/// Reads the same layout through a BinaryReader2. Keep this body in step with the
		/// BinaryReader overload and with serialize.
		/// </summary>
		public override void deserialize (BinaryReader2 reader) 
		{
		    base.deserialize(reader);
		    
		    this.stateId = reader.ReadInt32();
		    {
		    	int len = reader.ReadInt32();
			    this.stateName = Encoding.UTF8.GetString(reader.ReadBytes(len));
		    }
		    {
		    	int len = reader.ReadInt32();
			    this.stateDesc = Encoding.UTF8.GetString(reader.ReadBytes(len));
			}
		    this.stateType = reader.ReadInt32();
		    this.statePeriod = reader.ReadInt32();
		    this.stateChance = reader.ReadInt32();
		    this.stateLowHP = reader.ReadInt32();
		    this.stateResumeHP = reader.ReadInt32();
		    this.stateMaxUseTime = reader.ReadInt32();
		}
		
		/// <summary>
		/// Returns a blank instance, not a copy; use copyFrom to fill it.
		/// </summary>
		public override IContent NewInstance()
		{
		    return new CharacterState();
		}
		
		/// <summary>
		/// Concatenates the values without separators, so stateId 1 followed by stateName "Burn"
		/// comes out as "1Burn".
		/// </summary>
		public string toString()
        {       	 
        	string outString = string.Empty;
        	outString += stateId;
	        outString += stateName;
	        outString += stateDesc;
	        outString += stateType;
	        outString += statePeriod;
	        outString += stateChance;
	        outString += stateLowHP;
	        outString += stateResumeHP;
	        outString += stateMaxUseTime;
        	return outString;
        }
        
        /// <summary>
        /// Copies nothing if the argument is null or not a CharacterState. Otherwise all nine
        /// fields are overwritten, with the strings assigned by reference.
        /// </summary>
        public override void copyFrom(IContent copyTarget) 
        {
            if (copyTarget is CharacterState) 
            {
                CharacterState target = (CharacterState)copyTarget;
				
				this.stateId = target.getStateId();
		        this.stateName = target.getStateName();
		        this.stateDesc = target.getStateDesc();
		        this.stateType = target.getStateType();
		        this.statePeriod = target.getStatePeriod();
		        this.stateChance = target.getStateChance();
		        this.stateLowHP = target.getStateLowHP();
		        this.stateResumeHP = target.getStateResumeHP();
		        this.stateMaxUseTime = target.getStateMaxUseTime();
            }
        }        
		
    }
}

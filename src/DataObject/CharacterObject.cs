/*
 * Holds a player's owned character card with its stats, battle state and a list of combo profiles,
 * and converts it to and from a binary stream. Eight stats are kept as ObscuredInt, which holds
 * the value in masked form in memory: characterId, level, attack, hp, health, def, skillLv and
 * overLimit. Their setters take plain ints and their getters return ObscuredInt. serialize writes
 * the base data, the fixed fields, a counted list of ComboProfile records and two trailing ints,
 * and both deserialize overloads read that layout back in the same order. copyFrom builds a copy
 * whose combo list holds new ComboProfile objects rather than shared ones.
 */
using System;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

namespace DataObject
{
    [System.Serializable]
    public class CharacterObject : AbstractContent
    {
        private long uniqueId = 0;                                                                        // 생성된 캐릭터 고유 ID
        private ObscuredInt characterId = 0;                                                              // 게임 서버에 등록된 캐릭터 정보를 가리키는 ID
        private long timeCollected = 0;                                                                   // 캐릭터를 게임 유저가 콜렉션한 시각
        private ObscuredInt level  = 1;
        private int currentExp = 0;                                                                       // 경험치
        private int cardGrade = 0;                                                                        // 캐릭터 카드 그레이드
        private int cardRank = 0;                                                                         // 캐릭터 카드 등급
        private ObscuredInt attack = 0;                                                                   // 실제 캐릭터의 공격력
        private ObscuredInt hp = 0;                                                                       // 최대치
        private ObscuredInt health = 0;                                                                   // 현재 캐릭터의 체력량 (배틀 전후 확인)
        private ObscuredInt def = 0;                                                                      // 주어지는 방어력
        private int jobClassType = 0;                                                                     // 클래스 (전사, 궁수, 마법사 등)
        private int elementType = 0;                                                                      // 속성 (불, 물, 바람, 땅)
        private int extraSlot1 = 0;                                                                       // 카드에 할 당된 첫 번째 특성 슬롯
        private int extraSlot2 = 0;                                                                       // 카드에 할당된 두 번째 특성 슬롯 특성이 없다면 0일 것이다
        private int friendType = 0;                                                                       // 우정 유형 (3단 계구분) 우정판에서 사용
        private int cardCost = 0;
        private int cardRare = 0;                                                                         // 카드 등급 (특수 카드를 구분)
        private ObscuredInt skillLv = 0;                                                                     // 스킬의 레벨
        private int countDown = 0;                                                                        // 스킬이 쿨타임 동안 남은 턴수
        private int position = 0;                                                                         // 배틀에서 캐릭터가 위치할 인덱스
        private bool isInsideTeam = false;                                                                // 팀에 투입해 배틀에 참여할 것인지
        /// <summary>
        /// Created empty with the object, so serialize on a new instance writes a list count of 0.
        /// The setter can swap in a different list reference.
        /// </summary>
        private List<ComboProfile> leaderSkillAndCombo = new List<ComboProfile>();
        private ObscuredInt overLimit = 0;                                                                   // Level Cap은 overLimit을 따라갑니다. 즉 overLimit 도달시 레벨캡이 열림.
        private int remainNeedToOverLimit = 0;                                                            // overLimit 성공을 하기까지 필요한 오버리밋 파편량
        
        
        public CharacterObject()
        {
        }
        
        #region "GET/SET"
		public long getUniqueId()
		{
		    return this.uniqueId;
		}
		public void setUniqueId(long value)
		{
		    this.uniqueId = value;
		}

		/// <summary>
		/// Returns the ObscuredInt struct itself. Comparisons or arithmetic on it go through its
		/// implicit conversion to int.
		/// </summary>
		public ObscuredInt getCharacterId()
		{
		    return this.characterId;
		}
		/// <summary>
		/// The int becomes an ObscuredInt through implicit conversion on assignment, and every
		/// setter below whose field is ObscuredInt works the same way.
		/// </summary>
		public void setCharacterId(int value)
		{
		    this.characterId = value;
		}
		
		public long getTimeCollected()
		{
		    return this.timeCollected;
		}
		public void setTimeCollected(long value)
		{
		    this.timeCollected = value;
		}
		
		public ObscuredInt getLevel()
		{
		    return this.level;
		}
		public void setLevel(int value)
		{
		    this.level = value;
		}
		
		public int getCurrentExp()
		{
		    return this.currentExp;
		}
		public void setCurrentExp(int value)
		{
		    this.currentExp = value;
		}
		
		public int getCardGrade()
		{
		    return this.cardGrade;
		}
		public void setCardGrade(int value)
		{
		    this.cardGrade = value;
		}
		
		public int getCardRank()
		{
		    return this.cardRank;
		}
		public void setCardRank(int value)
		{
		    this.cardRank = value;
		}
		
		public ObscuredInt getAttack()
		{
		    return this.attack;
		}
		public void setAttack(int value)
		{
		    this.attack = value;
		}
		
		public ObscuredInt getHp()
		{
		    return this.hp;
		}
		public void setHp(int value)
		{
		    this.hp = value;
		}
		
		public ObscuredInt getHealth()
		{
		    return this.health;
		}
		public void setHealth(int value)
		{
		    this.health = value;
		}
		
		public ObscuredInt getDef()
		{
		    return this.def;
		}		    
		public void setDef(int value)
		{
		    this.def = value;
		}

		public int getJobClassType()
		{
		    return this.jobClassType;
		}
		public void setJobClassType(int value)
		{
		    this.jobClassType = value;
		}
		
		public int getElementType()
		{
		    return this.elementType;
		}
		public void setElementType(int value)
		{
		    this.elementType = value;
		}
		
		public int getExtraSlot1()
		{
		    return this.extraSlot1;
		}
		public void setExtraSlot1(int value)
		{
		    this.extraSlot1 = value;
		}
		
		public int getExtraSlot2()
		{
		    return this.extraSlot2;
		}
		public void setExtraSlot2(int value)
		{
		    this.extraSlot2 = value;
		}
		
		public int getFriendType()
		{
		    return this.friendType;
		}
		public void setFriendType(int value)
		{
		    this.friendType = value;
		}
		
		public int getCardCost()
		{
		    return this.cardCost;
		}
		public void setCardCost(int value)
		{
		    this.cardCost = value;
		}
		
		public int getCardRare()
		{
		    return this.cardRare;
		}
		public void setCardRare(int value)
		{
		    this.cardRare = value;
		}
		
		public ObscuredInt getSkillLv()
		{
		    return this.skillLv;
		}
		public void setSkillLv(int value)
		{
		    this.skillLv = value;
		}
		
		public int getCountDown()
		{
		    return this.countDown;
		}
		public void setCountDown(int value)
		{
		    this.countDown = value;
		}
		
		public int getPosition()
		{
		    return this.position;
		}
		public void setPosition(int value)
		{
		    this.position = value;
		}
		
		public bool getIsInsideTeam()
		{
		    return this.isInsideTeam;
		}
		public void setIsInsideTeam(bool value)
		{
		    this.isInsideTeam = value;
		}
		
		/// <summary>
		/// Hands out the live list, not a copy. Adding or removing entries through the returned
		/// reference changes what serialize writes and what copyFrom copies from this object.
		/// </summary>
		public List<ComboProfile> getLeaderSkillAndCombo()
		{
		    return this.leaderSkillAndCombo;
		}
		/// <summary>
		/// Stores the given reference as it is. The list must not be null when serialize runs,
		/// because serialize reads its Count.
		/// </summary>
		public void setLeaderSkillAndCombo(List<ComboProfile> value)
		{
		    this.leaderSkillAndCombo = value;
		}
		
		public ObscuredInt getOverLimit()
		{
		    return this.overLimit;
		}
		public void setOverLimit(int value)
		{
		    this.overLimit = value;
		}

		public int getRemainNeedToOverLimit()
		{
			return this.remainNeedToOverLimit;
		}
		public void setRemainNeedToOverLimit(int value)
		{
			this.remainNeedToOverLimit = value;
		}

	    #endregion "GET/SET"
		
		/// <summary>
		/// Base data goes first so that both deserialize overloads, which also start with the base,
		/// stay aligned. Each ObscuredInt field reaches BinaryWriter.Write through its int
		/// conversion and takes 4 bytes, matching the ReadInt32 that reads it back. With an empty
		/// combo list this writes 105 bytes after the base data: 8 + 4 + 8 for uniqueId,
		/// characterId and timeCollected, 72 for eighteen ints, 1 for the bool, 4 for the count and
		/// 8 for the last two ints.
		/// </summary>
		public override void serialize (BinaryWriter writer) 
		{
		    base.serialize(writer);
		    
		    writer.Write(this.uniqueId);
		    writer.Write(this.characterId);
		    writer.Write(this.timeCollected);
		    writer.Write(this.level);
		    writer.Write(this.currentExp);
		    writer.Write(this.cardGrade);
		    writer.Write(this.cardRank);
		    writer.Write(this.attack);
		    writer.Write(this.hp);
		    writer.Write(this.health);
		    writer.Write(this.def);
		    writer.Write(this.jobClassType);
		    writer.Write(this.elementType);
		    writer.Write(this.extraSlot1);
		    writer.Write(this.extraSlot2);
		    writer.Write(this.friendType);
		    writer.Write(this.cardCost);
		    writer.Write(this.cardRare);
		    writer.Write(this.skillLv);
		    writer.Write(this.countDown);
		    writer.Write(this.position);
		    writer.Write(this.isInsideTeam);
		    {
		        // The count goes before the entries so the reader knows how many ComboProfile
		        // records follow. Each entry then writes its own layout, whose length this method
		        // does not fix.
		        writer.Write(this.leaderSkillAndCombo.Count);
		        foreach (ComboProfile value in this.leaderSkillAndCombo)
		        {
		            value.serialize(writer);    
		        }
		    }
		    
		    // These two ints follow the variable-length list, so a reader reaches them only after
		    // reading every combo entry in full.
		    writer.Write(this.overLimit);
		    writer.Write(this.remainNeedToOverLimit);
		}
		
		/// <summary>
		/// Must read in the order serialize writes. A single missing or extra read shifts every
		/// later field, including the list count.
		/// </summary>
		public override void deserialize (BinaryReader reader) 
		{
		    base.deserialize(reader);
		    
		    this.uniqueId = reader.ReadInt64();
		    this.characterId = reader.ReadInt32();
		    this.timeCollected = reader.ReadInt64();
		    this.level = reader.ReadInt32();
		    this.currentExp = reader.ReadInt32();
		    this.cardGrade = reader.ReadInt32();
		    this.cardRank = reader.ReadInt32();
		    this.attack = reader.ReadInt32();
		    this.hp = reader.ReadInt32();
		    this.health = reader.ReadInt32();
		    this.def = reader.ReadInt32();
		    this.jobClassType = reader.ReadInt32();
		    this.elementType = reader.ReadInt32();
		    this.extraSlot1 = reader.ReadInt32();
		    this.extraSlot2 = reader.ReadInt32();
		    this.friendType = reader.ReadInt32();
		    this.cardCost = reader.ReadInt32();
		    this.cardRare = reader.ReadInt32();
		    this.skillLv = reader.ReadInt32();
		    this.countDown = reader.ReadInt32();
		    this.position = reader.ReadInt32();
		    // ReadBoolean consumes the single byte that Write(bool) produced.
		    this.isInsideTeam = reader.ReadBoolean();
		    {
		        // Reads the entry count, then creates each ComboProfile, lets it read its own
		        // bytes and adds it to leaderSkillAndCombo. A count of 0 adds nothing and moves
		        // straight on to overLimit.
		        int listLength = reader.ReadInt32();
		        ComboProfile value;
		        for (int i = 0; i < listLength; i++)
		        {
		            value = new ComboProfile();
		            value.deserialize(reader);
		            this.leaderSkillAndCombo.Add(value);
		        }
		    }
			
			this.overLimit = reader.ReadInt32();
			this.remainNeedToOverLimit = reader.ReadInt32();
		}
		
		/// <summary>
		/// Reads the same layout as the BinaryReader overload, through a BinaryReader2, so the two
		/// bodies must change together.
		/// </summary>
		public override void deserialize (BinaryReader2 reader) 
		{
		    base.deserialize(reader);
		    
		    this.uniqueId = reader.ReadInt64();
		    this.characterId = reader.ReadInt32();
		    this.timeCollected = reader.ReadInt64();
		    this.level = reader.ReadInt32();
		    this.currentExp = reader.ReadInt32();
		    this.cardGrade = reader.ReadInt32();
		    this.cardRank = reader.ReadInt32();
		    this.attack = reader.ReadInt32();
		    this.hp = reader.ReadInt32();
		    this.health = reader.ReadInt32();
		    this.def = reader.ReadInt32();
		    this.jobClassType = reader.ReadInt32();
		    this.elementType = reader.ReadInt32();
		    this.extraSlot1 = reader.ReadInt32();
		    this.extraSlot2 = reader.ReadInt32();
		    this.friendType = reader.ReadInt32();
		    this.cardCost = reader.ReadInt32();
		    this.cardRare = reader.ReadInt32();
		    this.skillLv = reader.ReadInt32();
		    this.countDown = reader.ReadInt32();
		    this.position = reader.ReadInt32();
		    this.isInsideTeam = reader.ReadBoolean();
		    {
		        int listLength = reader.ReadInt32();
		        ComboProfile value;
		        for (int i = 0; i < listLength; i++)
		        {
		            value = new ComboProfile();
		            value.deserialize(reader);
		            this.leaderSkillAndCombo.Add(value);
		        }
		    }
			
			this.overLimit = reader.ReadInt32();
			this.remainNeedToOverLimit = reader.ReadInt32();
		}
		
		/// <summary>
		/// Returns a new default instance, with level 1 and an empty combo list, not a copy of this
		/// one.
		/// </summary>
		public override IContent NewInstance()
		{
		    return new CharacterObject();
		}
		
		/// <summary>
		/// Joins the fields with no separator, so the result cannot be split back into fields. The
		/// combo list is left out, and the bool shows as True or False.
		/// </summary>
		public string toString()
        {       	 
        	string outString = string.Empty;
        	outString += uniqueId;
        	outString += characterId;
        	outString += timeCollected;
        	outString += level;
        	outString += currentExp;
        	outString += cardGrade;
        	outString += cardRank;
        	outString += attack;
        	outString += hp;
        	outString += health;
        	outString += def;
        	outString += jobClassType;
        	outString += elementType;
        	outString += extraSlot1;
	        outString += extraSlot2;
	        outString += friendType;
	        outString += cardCost;
	        outString += cardRare;
	        outString += skillLv;
	        outString += countDown;
	        outString += position;
	        outString += isInsideTeam;
	        outString += overLimit;
	        outString += remainNeedToOverLimit;
        	return outString;
        }
        
        /// <summary>
        /// Does nothing unless the argument is a CharacterObject, which also excludes null. Plain
        /// fields are copied by value, and ObscuredInt fields are copied as whole structs.
        /// </summary>
        public override void copyFrom(IContent copyTarget) 
        {
            if (copyTarget is CharacterObject) 
            {
                CharacterObject target = (CharacterObject)copyTarget;
				
				this.uniqueId = target.getUniqueId();
				// getCharacterId returns an ObscuredInt, so this assignment copies the struct
				// directly without going through a plain int.
				this.characterId = target.getCharacterId();
				this.timeCollected = target.getTimeCollected();
				this.level = target.getLevel();
				this.currentExp = target.getCurrentExp();
				this.cardGrade = target.getCardGrade();
				this.cardRank = target.getCardRank();
				this.attack = target.getAttack();
				this.hp = target.getHp();
				this.health = target.getHealth();
				this.def = target.getDef();
				this.jobClassType = target.getJobClassType();
				this.elementType = target.getElementType();
				this.extraSlot1 = target.getExtraSlot1();
				this.extraSlot2 = target.getExtraSlot2();
				this.friendType = target.getFriendType();
				this.cardCost = target.getCardCost();
				this.cardRare = target.getCardRare();
				this.skillLv = target.getSkillLv();
		        this.countDown = target.getCountDown();
		        this.position = target.getPosition();
		        this.isInsideTeam = target.getIsInsideTeam();
		        {
		        	ComboProfile comboProfile;
		        	// Clearing first makes the source entries replace the current ones instead of
		        	// being appended. Each source entry is copied into a new ComboProfile, so
		        	// later edits to the source list or its entries do not reach this object.
		        	this.leaderSkillAndCombo.Clear();
		            foreach (ComboProfile value in target.getLeaderSkillAndCombo())
		            {
		            	comboProfile = new ComboProfile();
		            	comboProfile.copyFrom(value);
		            	this.leaderSkillAndCombo.Add(comboProfile);    
		            }
		        }
		        
		        this.overLimit = target.getOverLimit();
		        
		        this.remainNeedToOverLimit = target.getRemainNeedToOverLimit();
            }
        }        

    }
}

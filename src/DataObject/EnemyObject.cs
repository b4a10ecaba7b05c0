/*
 * Holds one enemy's stats, card data, three combat lists and three speech strings, and moves them
 * through a fixed binary layout. serialize writes the base class's data first and then every
 * scalar in a set order. Next come three count-prefixed lists: characterState, enemyCombo, then
 * enemyPassiveState, with passiveStateID written between the last two. The three strings and
 * position close the record. Both deserialize overloads read that same sequence back, so adding,
 * removing or moving a field means changing serialize and both readers together, or every later
 * field is read from the wrong offset.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject
{
    /// <summary>
    /// The attribute has no effect on the binary format below, which is exactly what serialize
    /// writes and the deserialize overloads read.
    /// </summary>
    [System.Serializable]
    public class EnemyObject : AbstractContent
	{
		private long uniqueId;
		/// <summary>
		/// ObscuredInt, from the anti-cheat library, keeps its value encoded in memory and converts
		/// implicitly to and from int. That is why plain int setters and ReadInt32 results can be
		/// assigned straight to these fields.
		/// </summary>
		private ObscuredInt enemyId = 0;
		private ObscuredInt characterId = 0;
		private long timeCollected;
		/// <summary>
		/// Starts at 1 rather than 0, so a fresh object reports level 1 until a setter, deserialize
		/// or copyFrom changes it.
		/// </summary>
		private ObscuredInt level = 1;	
		private int currentExp;
		private int cardGrade;
		private int cardRank;
		private ObscuredInt attack = 0;
		private ObscuredInt hp = 0;
		private ObscuredInt health = 0;
		private ObscuredInt def = 0;
		private int jobClassType;
		private int elementType;
		private int extraSlot1;
		private int extraSlot2;
		private int extraSlot3;
		
		private int cardCost;
		private int cardRare;
		private int skillLv;
		private int coins;
		private bool hasCard;
		private int expGain;
		private int countDown;
		private int enemySize;
		private int attackType;
		private bool attackAsBoss;
		/// <summary>
		/// Created empty so that serialize on a fresh object writes a count of 0. The getter hands
		/// out this same list, so callers who modify it change the object directly.
		/// </summary>
		private List<CharacterState> characterState = new List<CharacterState>();
		/// <summary>
		/// Same item type as enemyPassiveState. In the stream the two lists are told apart only by
		/// their position, with passiveStateID written between them.
		/// </summary>
		private List<EnemyCombo> enemyCombo = new List<EnemyCombo>();
		private bool isInsideTeam;
		private int passiveStateID;
		private List<EnemyCombo> enemyPassiveState = new List<EnemyCombo>();
		/// <summary>
		/// The three speech strings start empty rather than null. They are written after all three
		/// lists and read back as a byte length followed by that many UTF-8 bytes.
		/// </summary>
		private string bossBeforeSpeech = string.Empty;
		private string bossUpgradeSpeech = string.Empty;
		private string bossAfterSpeech = string.Empty;
		/// <summary>
		/// Last field in the stream; anything added to the format after it must also be read at the
		/// end of both deserialize overloads.
		/// </summary>
		private int position;

		public EnemyObject()
        {

        }

		public long getUniqueId()
        {
			return this.uniqueId;
        }

		public void setUniqueId(long value)
        {
			this.uniqueId = value;
        }

		/// <summary>
		/// Returns the ObscuredInt itself, and assigning it to an int converts it implicitly; the
		/// matching setter takes a plain int.
		/// </summary>
		public ObscuredInt getEnemyId()
        {
			return this.enemyId;
        }

		public void setEnemyId(int value)
        {
			this.enemyId = value;
        }

		public ObscuredInt getCharacterId()
        {
			return this.characterId;
        }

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
		
		/// <summary>
		/// The attack, hp, health and def setters take ObscuredInt, unlike setEnemyId,
		/// setCharacterId and setLevel. An int argument still works through the implicit
		/// conversion.
		/// </summary>
		public void setAttack(ObscuredInt value)
		{
			this.attack = value;
		}
		
		public ObscuredInt getHp()
		{
			return this.hp;
		}
		
		public void setHp(ObscuredInt value)
		{
			this.hp = value;
		}
		
		public ObscuredInt getHealth()
		{
			return this.health;
		}
		
		public void setHealth(ObscuredInt value)
		{
			this.health = value;
		}
		
		public ObscuredInt getDef()
		{
			return this.def;
		}
		
		public void setDef(ObscuredInt value)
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

		public int getExtraSlot3()
        {
			return this.extraSlot3;
        }

		public void setExtraSlot3(int value)
        {
			this.extraSlot3 = value;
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
		
		public int getSkillLv()
		{
			return this.skillLv;
		}
		
		public void setSkillLv(int value)
		{
			this.skillLv = value;
		}
		
		public int getCoins()
		{
			return this.coins;
		}
		
		public void setCoins(int value)
		{
			this.coins = value;
		}

		public bool getHasCard()
		{
			return this.hasCard;
		}

		public void setHasCard(bool value)
		{
			this.hasCard = value;
		}

		public int getExpGain()
		{
			return this.expGain;
		}

		public void setExpGain(int value)
		{
			this.expGain = value;
		}
		
		public int getCountDown()
		{
			return this.countDown;
		}
		
		public void setCountDown(int value)
		{
			this.countDown = value;
		}		

		public int getEnemySize()
		{
			return this.enemySize;
		}
		
		public void setEnemySize(int value)
		{
			this.enemySize = value;
		}
		
		public int getAttackType()
		{
			return this.attackType;
        }

		public void setAttackType(int value)
		{
			this.attackType = value;
        }

		public bool getAttackAsBoss()
		{
			return this.attackAsBoss;
		}

		public void setAttackAsBoss(bool value)
		{
			this.attackAsBoss = value;
        }

		public bool getIsInsideTeam()
		{
			return this.isInsideTeam;
		}

		public void setIsInsideTeam(bool value)
		{
			this.isInsideTeam = value;
        }
		
		public List<CharacterState> getCharacterState()
		{
			return this.characterState;
		}

		/// <summary>
		/// Stores the caller's list reference without copying its items, so both sides share
		/// entries afterwards. The list must not be null, because serialize reads its Count and
		/// copyFrom on another object enumerates it.
		/// </summary>
		public void setCharacterState(List<CharacterState> value)
		{
			this.characterState = value;
        }

		public List<EnemyCombo> getEnemyCombo()
		{
			return this.enemyCombo;
		}

		public void setEnemyCombo(List<EnemyCombo> value)
		{
			this.enemyCombo = value;
        }
		
		public int getPassiveStateID()
		{
			return this.passiveStateID;
		}
		
		public void setPassiveStateID(int value)
		{
			this.passiveStateID = value;
        }

		public List<EnemyCombo> getEnemyPassiveState()
		{
			return this.enemyPassiveState;
		}

		public void setEnemyPassiveState(List<EnemyCombo> value)
		{
			this.enemyPassiveState = value;
        }

		public string getBossBeforeSpeech()
		{
			return this.bossBeforeSpeech;
		}

		public void setBossBeforeSpeech(string value)
		{
			this.bossBeforeSpeech = value;
        }

		public string getBossUpgradeSpeech()
		{
			return this.bossUpgradeSpeech;
		}

		public void setBossUpgradeSpeech(string value)
		{
			this.bossUpgradeSpeech = value;
        }

		public string getBossAfterSpeech()
		{
			return this.bossAfterSpeech;
		}

		public void setBossAfterSpeech(string value)
		{
			this.bossAfterSpeech = value;
        }

		public int getPosition()
		{
			return this.position;
		}
		
		public void setPosition(int value)
		{
			this.position = value;
        }

		/// <summary>
		/// Writes base data first, then fields in the exact order both deserialize overloads read
		/// them. Each ObscuredInt passes through its implicit int conversion and is written as four
		/// bytes, matching the ReadInt32 on the way back.
		/// </summary>
		public override void serialize(BinaryWriter writer)
		{
			base.serialize(writer);
			// uniqueId and timeCollected are longs written as eight bytes; every other number in
			// this method is a four-byte int.
			writer.Write(this.uniqueId);
			writer.Write(this.enemyId);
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
			writer.Write(this.extraSlot3);
			
			writer.Write(this.cardCost);
			writer.Write(this.cardRare);
			writer.Write(this.skillLv);
			writer.Write(this.coins);
            // hasCard, attackAsBoss and isInsideTeam each take one byte and are read back with
            // ReadBoolean.
            writer.Write(this.hasCard);
            writer.Write(this.expGain);
            writer.Write(this.countDown);
			writer.Write(this.enemySize);
			writer.Write(this.attackType);
			writer.Write(this.attackAsBoss);
			writer.Write(this.isInsideTeam);
			// Each list is an Int32 count followed by its items' own serialize output, with no
			// per-item length. A change to CharacterState's or EnemyCombo's format therefore
			// shifts every field after the list.
			writer.Write(this.characterState.Count);
			foreach(CharacterState cState in this.characterState)
            {
				cState.serialize(writer);
            }
			writer.Write(this.enemyCombo.Count);
			foreach(EnemyCombo combo in this.enemyCombo)
            {
				combo.serialize(writer);
            }
			// Sitting between the two EnemyCombo lists, this int is the only marker separating
			// them in the stream.
			writer.Write(this.passiveStateID);
			writer.Write(this.enemyPassiveState.Count);
			foreach(EnemyCombo pCombo in this.enemyPassiveState)
            {
				pCombo.serialize(writer);
            }
			// putString's output has to match what both readers expect here: an Int32 byte count
			// followed by that many UTF-8 bytes.
			this.putString(this.bossBeforeSpeech, writer);
			this.putString(this.bossUpgradeSpeech, writer);
			this.putString(this.bossAfterSpeech, writer);
			writer.Write(this.position);
		}

		/// <summary>
		/// Reads the fields in serialize's order. The three lists are appended to without being
		/// cleared, so the result mirrors the stream only on an object whose lists are empty, such
		/// as one from the constructor or NewInstance. Otherwise existing entries stay ahead of the
		/// ones read.
		/// </summary>
		public override void deserialize(BinaryReader reader)
		{
			base.deserialize(reader);
			this.uniqueId = reader.ReadInt64();
			// Each ReadInt32 result is assigned to an ObscuredInt field through the implicit
			// conversion.
			this.enemyId = reader.ReadInt32();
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
			this.extraSlot3 = reader.ReadInt32();
			
			this.cardCost = reader.ReadInt32();
			this.cardRare = reader.ReadInt32();
			this.skillLv = reader.ReadInt32();
			this.coins = reader.ReadInt32();
            this.hasCard = reader.ReadBoolean();
            this.expGain = reader.ReadInt32();
            this.countDown = reader.ReadInt32();
			this.enemySize = reader.ReadInt32();
			this.attackType = reader.ReadInt32();
			this.attackAsBoss = reader.ReadBoolean();
			this.isInsideTeam = reader.ReadBoolean();
			// A count of 0 or less skips the loop and leaves the list as it was. Each item is
			// built empty and fills itself from the stream at the current position.
			int cStateCount = reader.ReadInt32();
			for(int i = 0; i < cStateCount; i++)
            {
				CharacterState cState = new CharacterState();
				cState.deserialize(reader);
				this.characterState.Add(cState);
            }
			int cEnemyCombo = reader.ReadInt32();
			for(int j = 0; j < cEnemyCombo; j++)
			{
				EnemyCombo combo = new EnemyCombo();
				combo.deserialize(reader);
				this.enemyCombo.Add(combo);
			}
			this.passiveStateID = reader.ReadInt32();
			int cEnemyPassiveState = reader.ReadInt32();
			for(int k = 0; k < cEnemyPassiveState; k++)
			{
				EnemyCombo pCombo = new EnemyCombo();
				pCombo.deserialize(reader);
				this.enemyPassiveState.Add(pCombo);
			}
			// The length is a byte count, not a character count: a speech holding only é has
			// length 2. A negative length makes BinaryReader.ReadBytes throw, while a stream that
			// ends early yields fewer bytes rather than an error.
			int bossSpeech1Len = reader.ReadInt32();
			this.bossBeforeSpeech = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(bossSpeech1Len));

			int bossSpeech2Len = reader.ReadInt32();
			this.bossUpgradeSpeech = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(bossSpeech2Len));

			int bossSpeech3Len = reader.ReadInt32();
			this.bossAfterSpeech = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(bossSpeech3Len));
			this.position = reader.ReadInt32();
		}

		/// <summary>
		/// Same sequence as the BinaryReader overload, and the nested CharacterState and EnemyCombo
		/// items are read through their BinaryReader2 overloads too. The two bodies are alike line
		/// for line and must both change whenever serialize does.
		/// </summary>
		public override void deserialize(BinaryReader2 reader)
		{
			base.deserialize(reader);
			this.uniqueId = reader.ReadInt64();
			this.enemyId = reader.ReadInt32();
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
			this.extraSlot3 = reader.ReadInt32();
			
			this.cardCost = reader.ReadInt32();
			this.cardRare = reader.ReadInt32();
			this.skillLv = reader.ReadInt32();
			this.coins = reader.ReadInt32();
            this.hasCard = reader.ReadBoolean();
            this.expGain = reader.ReadInt32();
            this.countDown = reader.ReadInt32();
			this.enemySize = reader.ReadInt32();
			this.attackType = reader.ReadInt32();
			this.attackAsBoss = reader.ReadBoolean();
			this.isInsideTeam = reader.ReadBoolean();
			int cStateCount = reader.ReadInt32();
			for(int i = 0; i < cStateCount; i++)
            {
				CharacterState cState = new CharacterState();
				cState.deserialize(reader);
				this.characterState.Add(cState);
            }
			int cEnemyCombo = reader.ReadInt32();
			for(int j = 0; j < cEnemyCombo; j++)
			{
				EnemyCombo combo = new EnemyCombo();
				combo.deserialize(reader);
				this.enemyCombo.Add(combo);
			}
			this.passiveStateID = reader.ReadInt32();
			int cEnemyPassiveState = reader.ReadInt32();
			for(int k = 0; k < cEnemyPassiveState; k++)
			{
				EnemyCombo pCombo = new EnemyCombo();
				pCombo.deserialize(reader);
				this.enemyPassiveState.Add(pCombo);
			}
			int bossSpeech1Len = reader.ReadInt32();
			this.bossBeforeSpeech = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(bossSpeech1Len));

			int bossSpeech2Len = reader.ReadInt32();
			this.bossUpgradeSpeech = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(bossSpeech2Len));

			int bossSpeech3Len = reader.ReadInt32();
			this.bossAfterSpeech = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(bossSpeech3Len));
			this.position = reader.ReadInt32();
		}

		/// <summary>
		/// Returns a blank EnemyObject with defaults (level 1, empty lists and strings), not a copy
		/// of this one; fill it with copyFrom or deserialize.
		/// </summary>
		public override IContent NewInstance() {
            return new EnemyObject();
        }

        /// <summary>
        /// Joins the scalar fields and the three speeches with no separators and leaves out the
        /// lists, so currentExp 40 followed by cardGrade 5 appears as "405". Bools appear as True
        /// or False. This is a separate method, not an override of object.ToString, so Debug.Log or
        /// string interpolation of the object won't call it.
        /// </summary>
        public string toString() {
            string returnResult = string.Empty;
			returnResult += this.uniqueId;
			returnResult += this.enemyId;
			returnResult += this.characterId;
			returnResult += this.timeCollected;
			returnResult += this.level;
			returnResult += this.currentExp;
			returnResult += this.cardGrade;
			returnResult += this.cardRank;
			returnResult += this.attack;
			returnResult += this.hp;
			returnResult += this.health;
			returnResult += this.def;
			returnResult += this.jobClassType;
			returnResult += this.elementType;
			returnResult += this.extraSlot1;
			returnResult += this.extraSlot2;
            returnResult += this.extraSlot3;
            returnResult += this.cardCost;
			returnResult += this.cardRare;
			returnResult += this.skillLv;
			returnResult += this.coins;
            returnResult += this.hasCard;
            returnResult += this.expGain;
            returnResult += this.countDown;
			returnResult += this.enemySize;
			returnResult += this.attackType;
			returnResult += this.attackAsBoss;
			returnResult += this.isInsideTeam;
			returnResult += this.passiveStateID;
			returnResult += this.bossBeforeSpeech;
			returnResult += this.bossUpgradeSpeech;
			returnResult += this.bossAfterSpeech;
			returnResult += this.position;
			return returnResult;
        }

        /// <summary>
        /// Does nothing if the argument isn't an EnemyObject. Scalars and strings are assigned
        /// directly, while each list item is rebuilt as a new instance through its own copyFrom, so
        /// the two objects share no items. The copies are appended to whatever this object's lists
        /// already hold, unlike EnemyTeam.copyFrom, which clears its map first.
        /// </summary>
        public override void copyFrom(IContent copyTarget) {
			if(copyTarget is EnemyObject) {
                EnemyObject copyObject =  (EnemyObject) copyTarget;
                
				this.uniqueId = copyObject.getUniqueId();
				this.enemyId = copyObject.getEnemyId();
				this.characterId = copyObject.getCharacterId();
				this.timeCollected = copyObject.getTimeCollected();
				this.level = copyObject.getLevel();
				this.currentExp = copyObject.getCurrentExp();
				this.cardGrade = copyObject.getCardGrade();
				this.cardRank = copyObject.getCardRank();
				this.attack = copyObject.getAttack();
                this.hp = copyObject.getHp();
                this.health = copyObject.getHealth();
                this.def = copyObject.getDef();
				this.jobClassType = copyObject.getJobClassType();
				this.elementType = copyObject.getElementType();
				this.extraSlot1 = copyObject.getExtraSlot1();
				this.extraSlot2 = copyObject.getExtraSlot2();
				this.extraSlot3 = copyObject.getExtraSlot3();
				
				this.cardCost = copyObject.getCardCost();
				this.cardRare = copyObject.getCardRare();
				this.skillLv = copyObject.getSkillLv();
				this.coins = copyObject.getCoins();
                this.hasCard = copyObject.getHasCard();
                this.expGain = copyObject.getExpGain();
                this.countDown = copyObject.getCountDown();
				this.enemySize = copyObject.getEnemySize();
				this.attackType = copyObject.getAttackType();
				this.attackAsBoss = copyObject.getAttackAsBoss();
				this.isInsideTeam = copyObject.getIsInsideTeam();
				foreach(CharacterState cState in copyObject.getCharacterState())
                {
					CharacterState newState = new CharacterState();
					newState.copyFrom(cState);
					this.characterState.Add(newState);
                }
				foreach(EnemyCombo combo in copyObject.getEnemyCombo())
				{
					EnemyCombo newCombo = new EnemyCombo();
					newCombo.copyFrom(combo);
					this.enemyCombo.Add(newCombo);
				}
				this.passiveStateID = copyObject.getPassiveStateID();
				foreach(EnemyCombo pCombo in copyObject.getEnemyPassiveState())
				{
					EnemyCombo newPCombo = new EnemyCombo();
					newPCombo.copyFrom(pCombo);
					this.enemyPassiveState.Add(newPCombo);
				}
				this.bossBeforeSpeech = copyObject.getBossBeforeSpeech();
				this.bossUpgradeSpeech = copyObject.getBossUpgradeSpeech();
				this.bossAfterSpeech = copyObject.getBossAfterSpeech();
				this.position = copyObject.getPosition();
            }
        }
    }
}

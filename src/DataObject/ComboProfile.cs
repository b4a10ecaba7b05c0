/*
 * Holds one combo record as 44 int, double and string fields with get/set pairs, and moves it to
 * and from binary streams. serialize writes the inherited content first and then every field in
 * one fixed order. Both deserialize overloads read that same order back, one from a BinaryReader
 * and one from a BinaryReader2, each using a private readString that takes a 4-byte length and
 * then that many UTF-8 bytes. NewInstance gives an empty object and copyFrom fills it from another
 * ComboProfile. toString joins every field value into one string.
 */
using System;
using System.IO;
using System.Text;

namespace DataObject
{
    /// <summary>
    /// Marks the type for .NET formatter-based serialization of its fields. That path is separate
    /// from the hand-written binary layout in serialize and deserialize.
    /// </summary>
    [Serializable]
    public class ComboProfile : AbstractContent
    {
        /// <summary>
        /// Every field below is handled in serialize, both deserialize overloads, copyFrom and
        /// toString. A new field must be added to all of them, and at the same relative position in
        /// the three stream methods. Otherwise every value after it is read from the wrong bytes.
        /// </summary>
        private int comboId;
        private int comboType;
        /// <summary>
        /// String fields start as string.Empty rather than null, so the getters of a new instance
        /// return "" and toString appends nothing for them.
        /// </summary>
        private string comboName = string.Empty;
        private string comboDesc = string.Empty;
        private int comboRequireHit;
        private int comboPeriod;
        private int comboStateType;
        /// <summary>
        /// On the stream each double takes 8 bytes and each int 4. For example, the run from
        /// comboRequireHit to comboHealValue is three ints and four doubles: 12 + 32 = 44 bytes.
        /// </summary>
        private double comboDamageValue;
        private double comboDamagePrecentOfEnemyHP;
        private double comboKillInterval;
        private double comboHealValue;
        private string comboFromBallColor = string.Empty;
        private string comboToBallColor = string.Empty;
        private int comboBallBuff;
        private string comboFromEnemyElement = string.Empty;
        private string comboToEnemyElement = string.Empty;
        private int comboOperationTime;
        private string comboGrade = string.Empty;
        private string comboElementType = string.Empty;
        private string comboJobClass = string.Empty;
        /// <summary>
        /// The lower and upper values are stored independently. Nothing in this class compares or
        /// orders them.
        /// </summary>
        private int comboHPLower;
        private int comboHPUpper;
        private string comboTargetElemnet = string.Empty;
        private int comboChance;
        private int comboAtkType;
        private string comboAtkColor = string.Empty;
        private int comboRequireCombo;
        private int comboRequireCharge;
        private string comboRequireCharacter = string.Empty;
        private double comboRatio;
        private double comboATKRatio;
        private double comboDefRatio;
        private double comboHpRatio;
        private double comboHealRatio;
        private double comboSpecialRatio;
        private int comboIncreaseEnemyCD;
        private int comboIncreasePowerBar;
        private int comboGetEnemyDetail;
        private string comboBallWithHeal = string.Empty;
        private string comboHealWithAtk = string.Empty;
        private int comboStyle;
        private int comboAtkTimes;
        private int comboSingleAtk;
        private int comboIgnoreDef;

        /// <summary>
        /// Leaves every numeric field at zero and every string at string.Empty until setters,
        /// deserialize or copyFrom fill them in.
        /// </summary>
        public ComboProfile()
        {
        }

		/// <summary>
		/// Each getter returns the field as is and each setter stores the value as given. No range
		/// or null check is made, so a null string passed to a setter is kept and later handed to
		/// putString by serialize.
		/// </summary>
		public int getComboId() {return this.comboId;}
		public void setComboId(int value) {this.comboId = value;}
		public int getComboType() {return this.comboType;}
		public void setComboType(int value) {this.comboType = value;}
		public string getComboName() {return this.comboName;}
		public void setComboName(string value) {this.comboName = value;}
		public string getComboDesc() {return this.comboDesc;}
		public void setComboDesc(string value) {this.comboDesc = value;}
		public int getComboRequireHit() {return this.comboRequireHit;}
		public void setComboRequireHit(int value) {this.comboRequireHit = value;}
		public int getComboPeriod() {return this.comboPeriod;}
		public void setComboPeriod(int value) {this.comboPeriod = value;}
		public int getComboStateType() {return this.comboStateType;}
		public void setComboStateType(int value) {this.comboStateType = value;}
		public double getComboDamageValue() {return this.comboDamageValue;}
		public void setComboDamageValue(double value) {this.comboDamageValue = value;}
		public double getComboDamagePrecentOfEnemyHP() {return this.comboDamagePrecentOfEnemyHP;}
		public void setComboDamagePrecentOfEnemyHP(double value) {this.comboDamagePrecentOfEnemyHP = value;}
		public double getComboKillInterval() {return this.comboKillInterval;}
		public void setComboKillInterval(double value) {this.comboKillInterval = value;}
		public double getComboHealValue() {return this.comboHealValue;}
		public void setComboHealValue(double value) {this.comboHealValue = value;}
		public string getComboFromBallColor() {return this.comboFromBallColor;}
		public void setComboFromBallColor(string value) {this.comboFromBallColor = value;}
		public string getComboToBallColor() {return this.comboToBallColor;}
		public void setComboToBallColor(string value) {this.comboToBallColor = value;}
		public int getComboBallBuff() {return this.comboBallBuff;}
		public void setComboBallBuff(int value) {this.comboBallBuff = value;}
		public string getComboFromEnemyElement() {return this.comboFromEnemyElement;}
		public void setComboFromEnemyElement(string value) {this.comboFromEnemyElement = value;}
		public string getComboToEnemyElement() {return this.comboToEnemyElement;}
		public void setComboToEnemyElement(string value) {this.comboToEnemyElement = value;}
		public int getComboOperationTime() {return this.comboOperationTime;}
		public void setComboOperationTime(int value) {this.comboOperationTime = value;}
		public string getComboGrade() {return this.comboGrade;}
		public void setComboGrade(string value) {this.comboGrade = value;}
		public string getComboElementType() {return this.comboElementType;}
		public void setComboElementType(string value) {this.comboElementType = value;}
		public string getComboJobClass() {return this.comboJobClass;}
		public void setComboJobClass(string value) {this.comboJobClass = value;}
		public int getComboHPLower() {return this.comboHPLower;}
		public void setComboHPLower(int value) {this.comboHPLower = value;}
		public int getComboHPUpper() {return this.comboHPUpper;}
		public void setComboHPUpper(int value) {this.comboHPUpper = value;}
		public string getComboTargetElemnet() {return this.comboTargetElemnet;}
		public void setComboTargetElemnet(string value) {this.comboTargetElemnet = value;}
		public int getComboChance() {return this.comboChance;}
		public void setComboChance(int value) {this.comboChance = value;}
		public int getComboAtkType() {return this.comboAtkType;}
		public void setComboAtkType(int value) {this.comboAtkType = value;}
		public string getComboAtkColor() {return this.comboAtkColor;}
		public void setComboAtkColor(string value) {this.comboAtkColor = value;}
		public int getComboRequireCombo() {return this.comboRequireCombo;}
		public void setComboRequireCombo(int value) {this.comboRequireCombo = value;}
		public int getComboRequireCharge() {return this.comboRequireCharge;}
		public void setComboRequireCharge(int value) {this.comboRequireCharge = value;}
		public string getComboRequireCharacter() {return this.comboRequireCharacter;}
		public void setComboRequireCharacter(string value) {this.comboRequireCharacter = value;}
		public double getComboRatio() {return this.comboRatio;}
		public void setComboRatio(double value) {this.comboRatio = value;}
		public double getComboATKRatio() {return this.comboATKRatio;}
		public void setComboATKRatio(double value) {this.comboATKRatio = value;}
		public double getComboDefRatio() {return this.comboDefRatio;}
		public void setComboDefRatio(double value) {this.comboDefRatio = value;}
		public double getComboHpRatio() {return this.comboHpRatio;}
		public void setComboHpRatio(double value) {this.comboHpRatio = value;}
		public double getComboHealRatio() {return this.comboHealRatio;}
		public void setComboHealRatio(double value) {this.comboHealRatio = value;}
		public double getComboSpecialRatio() {return this.comboSpecialRatio;}
		public void setComboSpecialRatio(double value) {this.comboSpecialRatio = value;}
		public int getComboIncreaseEnemyCD() {return this.comboIncreaseEnemyCD;}
		public void setComboIncreaseEnemyCD(int value) {this.comboIncreaseEnemyCD = value;}
		public int getComboIncreasePowerBar() {return this.comboIncreasePowerBar;}
		public void setComboIncreasePowerBar(int value) {this.comboIncreasePowerBar = value;}
		public int getComboGetEnemyDetail() {return this.comboGetEnemyDetail;}
		public void setComboGetEnemyDetail(int value) {this.comboGetEnemyDetail = value;}
		public string getComboBallWithHeal() {return this.comboBallWithHeal;}
		public void setComboBallWithHeal(string value) {this.comboBallWithHeal = value;}
		public string getComboHealWithAtk() {return this.comboHealWithAtk;}
		public void setComboHealWithAtk(string value) {this.comboHealWithAtk = value;}
		public int getComboStyle() {return this.comboStyle;}
		public void setComboStyle(int value) {this.comboStyle = value;}
		public int getComboAtkTimes() {return this.comboAtkTimes;}
		public void setComboAtkTimes(int value) {this.comboAtkTimes = value;}
		public int getComboSingleAtk() {return this.comboSingleAtk;}
		public void setComboSingleAtk(int value) {this.comboSingleAtk = value;}
		public int getComboIgnoreDef() {return this.comboIgnoreDef;}
		public void setComboIgnoreDef(int value) {this.comboIgnoreDef = value;}

	    /// <summary>
	    /// Writes the inherited content, then each field in declaration order. Ints go out through
	    /// BinaryWriter as 4 little-endian bytes, doubles as 8 bytes, and strings through the
	    /// inherited putString. The two deserialize overloads must read exactly this sequence.
	    /// </summary>
	    public override void serialize(BinaryWriter writer) {
		// Base data goes first because both deserialize overloads call base.deserialize before
		// reading any field of this class. Moving this call would shift every value.
		base.serialize(writer);
		writer.Write(this.comboId);
		writer.Write(this.comboType);
		// Strings are written by the inherited putString but read back by this class's own
		// readString. The bytes putString emits must therefore be a 4-byte length followed by
		// UTF-8 data for the round trip to line up.
		this.putString(this.comboName, writer);
		this.putString(this.comboDesc, writer);
		writer.Write(this.comboRequireHit);
		writer.Write(this.comboPeriod);
		writer.Write(this.comboStateType);
		writer.Write(this.comboDamageValue);
		writer.Write(this.comboDamagePrecentOfEnemyHP);
		writer.Write(this.comboKillInterval);
		writer.Write(this.comboHealValue);
		this.putString(this.comboFromBallColor, writer);
		this.putString(this.comboToBallColor, writer);
		writer.Write(this.comboBallBuff);
		this.putString(this.comboFromEnemyElement, writer);
		this.putString(this.comboToEnemyElement, writer);
		writer.Write(this.comboOperationTime);
		this.putString(this.comboGrade, writer);
		this.putString(this.comboElementType, writer);
		this.putString(this.comboJobClass, writer);
		writer.Write(this.comboHPLower);
		writer.Write(this.comboHPUpper);
		this.putString(this.comboTargetElemnet, writer);
		writer.Write(this.comboChance);
		writer.Write(this.comboAtkType);
		this.putString(this.comboAtkColor, writer);
		writer.Write(this.comboRequireCombo);
		writer.Write(this.comboRequireCharge);
		this.putString(this.comboRequireCharacter, writer);
		// Six consecutive doubles, 48 bytes, sit between comboRequireCharacter and
		// comboIncreaseEnemyCD.
		writer.Write(this.comboRatio);
		writer.Write(this.comboATKRatio);
		writer.Write(this.comboDefRatio);
		writer.Write(this.comboHpRatio);
		writer.Write(this.comboHealRatio);
		writer.Write(this.comboSpecialRatio);
		writer.Write(this.comboIncreaseEnemyCD);
		writer.Write(this.comboIncreasePowerBar);
		writer.Write(this.comboGetEnemyDetail);
		this.putString(this.comboBallWithHeal, writer);
		this.putString(this.comboHealWithAtk, writer);
		writer.Write(this.comboStyle);
		writer.Write(this.comboAtkTimes);
		writer.Write(this.comboSingleAtk);
		// comboIgnoreDef is the last value of the record. Whatever the caller writes next follows
		// straight after its 4 bytes.
		writer.Write(this.comboIgnoreDef);
	}
	
	   /// <summary>
	   /// Overwrites every field from the stream in serialize order. If the stream ends early,
	   /// ReadInt32, ReadDouble or readString throws EndOfStreamException after the earlier fields
	   /// have already been replaced, so the object is left part-updated.
	   /// </summary>
	   public override void deserialize(BinaryReader reader)  {
		base.deserialize(reader);
		this.comboId = reader.ReadInt32();
		this.comboType = reader.ReadInt32();
		this.comboName = readString(reader);
		this.comboDesc = readString(reader);
		this.comboRequireHit = reader.ReadInt32();
		this.comboPeriod = reader.ReadInt32();
		this.comboStateType = reader.ReadInt32();
		this.comboDamageValue = reader.ReadDouble();
		this.comboDamagePrecentOfEnemyHP = reader.ReadDouble();
		this.comboKillInterval = reader.ReadDouble();
		this.comboHealValue = reader.ReadDouble();
		this.comboFromBallColor = readString(reader);
		this.comboToBallColor = readString(reader);
		this.comboBallBuff = reader.ReadInt32();
		this.comboFromEnemyElement = readString(reader);
		this.comboToEnemyElement = readString(reader);
		this.comboOperationTime = reader.ReadInt32();
		this.comboGrade = readString(reader);
		this.comboElementType = readString(reader);
		this.comboJobClass = readString(reader);
		this.comboHPLower = reader.ReadInt32();
		this.comboHPUpper = reader.ReadInt32();
		this.comboTargetElemnet = readString(reader);
		this.comboChance = reader.ReadInt32();
		this.comboAtkType = reader.ReadInt32();
		this.comboAtkColor = readString(reader);
		this.comboRequireCombo = reader.ReadInt32();
		this.comboRequireCharge = reader.ReadInt32();
		this.comboRequireCharacter = readString(reader);
		this.comboRatio = reader.ReadDouble();
		this.comboATKRatio = reader.ReadDouble();
		this.comboDefRatio = reader.ReadDouble();
		this.comboHpRatio = reader.ReadDouble();
		this.comboHealRatio = reader.ReadDouble();
		this.comboSpecialRatio = reader.ReadDouble();
		this.comboIncreaseEnemyCD = reader.ReadInt32();
		this.comboIncreasePowerBar = reader.ReadInt32();
		this.comboGetEnemyDetail = reader.ReadInt32();
		this.comboBallWithHeal = readString(reader);
		this.comboHealWithAtk = readString(reader);
		this.comboStyle = reader.ReadInt32();
		this.comboAtkTimes = reader.ReadInt32();
		this.comboSingleAtk = reader.ReadInt32();
		this.comboIgnoreDef = reader.ReadInt32();
	}
	
	    /// <summary>
	    /// Mirrors the BinaryReader overload line for line. Any change to field order must be made
	    /// in both overloads and in serialize.
	    /// </summary>
	    public override void deserialize(BinaryReader2 reader) 
	    {
		base.deserialize(reader);
		this.comboId = reader.ReadInt32();
		this.comboType = reader.ReadInt32();
		this.comboName = readString(reader);
		this.comboDesc = readString(reader);
		this.comboRequireHit = reader.ReadInt32();
		this.comboPeriod = reader.ReadInt32();
		this.comboStateType = reader.ReadInt32();
		this.comboDamageValue = reader.ReadDouble();
		this.comboDamagePrecentOfEnemyHP = reader.ReadDouble();
		this.comboKillInterval = reader.ReadDouble();
		this.comboHealValue = reader.ReadDouble();
		this.comboFromBallColor = readString(reader);
		this.comboToBallColor = readString(reader);
		this.comboBallBuff = reader.ReadInt32();
		this.comboFromEnemyElement = readString(reader);
		this.comboToEnemyElement = readString(reader);
		this.comboOperationTime = reader.ReadInt32();
		this.comboGrade = readString(reader);
		this.comboElementType = readString(reader);
		this.comboJobClass = readString(reader);
		this.comboHPLower = reader.ReadInt32();
		this.comboHPUpper = reader.ReadInt32();
		this.comboTargetElemnet = readString(reader);
		this.comboChance = reader.ReadInt32();
		this.comboAtkType = reader.ReadInt32();
		this.comboAtkColor = readString(reader);
		this.comboRequireCombo = reader.ReadInt32();
		this.comboRequireCharge = reader.ReadInt32();
		this.comboRequireCharacter = readString(reader);
		this.comboRatio = reader.ReadDouble();
		this.comboATKRatio = reader.ReadDouble();
		this.comboDefRatio = reader.ReadDouble();
		this.comboHpRatio = reader.ReadDouble();
		this.comboHealRatio = reader.ReadDouble();
		this.comboSpecialRatio = reader.ReadDouble();
		this.comboIncreaseEnemyCD = reader.ReadInt32();
		this.comboIncreasePowerBar = reader.ReadInt32();
		this.comboGetEnemyDetail = reader.ReadInt32();
		this.comboBallWithHeal = readString(reader);
		this.comboHealWithAtk = readString(reader);
		this.comboStyle = reader.ReadInt32();
		this.comboAtkTimes = reader.ReadInt32();
		this.comboSingleAtk = reader.ReadInt32();
		this.comboIgnoreDef = reader.ReadInt32();
	}
	
	    /// <summary>
	    /// Reads a 4-byte length, then that many bytes in chunks of at most 4096, and decodes them
	    /// as UTF-8. For example, a length of 10000 is read as 4096, 4096 and 1808 bytes. A length
	    /// of 0 skips the loop and returns "".
	    /// </summary>
	    private static string readString(BinaryReader reader)
	    {
		int size = reader.ReadInt32();
		// A negative length is rejected before any buffer is made.
		if (size < 0) throw new ArgumentOutOfRangeException("size");
		// The initial capacity is capped at 4096, so a large declared length does not reserve all
		// its memory up front. The stream grows only as bytes actually arrive.
		MemoryStream buffer = new MemoryStream(Math.Min(size, 4096));
		while (buffer.Length < size)
		{
			// size - buffer.Length is a long. Capping it at 4096 keeps the cast to int in range.
			byte[] chunk = reader.ReadBytes((int) Math.Min(size - buffer.Length, 4096L));
			// BinaryReader.ReadBytes returns an empty array once the stream has no bytes left.
			// Without this check a truncated string would loop forever instead of failing.
			if (chunk == null || chunk.Length == 0) throw new EndOfStreamException();
			buffer.Write(chunk, 0, chunk.Length);
		}
		// GetBuffer returns the whole internal array, which can be longer than the data written.
		// Passing buffer.Length limits decoding to the bytes actually read.
		return Encoding.UTF8.GetString(buffer.GetBuffer(), 0, (int) buffer.Length);
	    }

	    /// <summary>
	    /// Same chunked read as the BinaryReader overload. How ReadInt32 and ReadBytes behave here
	    /// depends on BinaryReader2 itself.
	    /// </summary>
	    private static string readString(BinaryReader2 reader)
	    {
		int size = reader.ReadInt32();
		if (size < 0) throw new ArgumentOutOfRangeException("size");
		MemoryStream buffer = new MemoryStream(Math.Min(size, 4096));
		while (buffer.Length < size)
		{
			byte[] chunk = reader.ReadBytes((int) Math.Min(size - buffer.Length, 4096L));
			if (chunk == null || chunk.Length == 0) throw new EndOfStreamException();
			buffer.Write(chunk, 0, chunk.Length);
		}
		return Encoding.UTF8.GetString(buffer.GetBuffer(), 0, (int) buffer.Length);
	    }

	    /// <summary>
	    /// Returns a fresh default ComboProfile, not a copy of this one. Values are transferred
	    /// only by copyFrom.
	    /// </summary>
	    public override IContent NewInstance()  {
		return new ComboProfile();
	    }
	    
	    /// <summary>
	    /// Lower-case name, so it does not override object.ToString, and string formatting of the
	    /// object still uses the default. Values are appended with no separator: comboId 12
	    /// followed by comboType 3 gives "123". Doubles are formatted with the current culture.
	    /// </summary>
	    public string toString(  ) {
		string ret = string.Empty;
		ret += this.comboId;
		ret += this.comboType;
		ret += this.comboName;
		ret += this.comboDesc;
		ret += this.comboRequireHit;
		ret += this.comboPeriod;
		ret += this.comboStateType;
		ret += this.comboDamageValue;
		ret += this.comboDamagePrecentOfEnemyHP;
		ret += this.comboKillInterval;
		ret += this.comboHealValue;
		ret += this.comboFromBallColor;
		ret += this.comboToBallColor;
		ret += this.comboBallBuff;
		ret += this.comboFromEnemyElement;
		ret += this.comboToEnemyElement;
		ret += this.comboOperationTime;
		ret += this.comboGrade;
		ret += this.comboElementType;
		ret += this.comboJobClass;
		ret += this.comboHPLower;
		ret += this.comboHPUpper;
		ret += this.comboTargetElemnet;
		ret += this.comboChance;
		ret += this.comboAtkType;
		ret += this.comboAtkColor;
		ret += this.comboRequireCombo;
		ret += this.comboRequireCharge;
		ret += this.comboRequireCharacter;
		ret += this.comboRatio;
		ret += this.comboATKRatio;
		ret += this.comboDefRatio;
		ret += this.comboHpRatio;
		ret += this.comboHealRatio;
		ret += this.comboSpecialRatio;
		ret += this.comboIncreaseEnemyCD;
		ret += this.comboIncreasePowerBar;
		ret += this.comboGetEnemyDetail;
		ret += this.comboBallWithHeal;
		ret += this.comboHealWithAtk;
		ret += this.comboStyle;
		ret += this.comboAtkTimes;
		ret += this.comboSingleAtk;
		ret += this.comboIgnoreDef;
		return ret;
	    }
	    
	    /// <summary>
	    /// Copies every field from another ComboProfile. Strings share the source's references,
	    /// which is harmless because .NET strings are immutable.
	    /// </summary>
	    public override void copyFrom(IContent copyTarget) 
	    {
		// A null argument or one of another type fails this test, so the call returns with nothing
		// changed and no exception.
		if (copyTarget is ComboProfile)
		{
		ComboProfile ins = (ComboProfile) copyTarget;
			this.comboId = ins.getComboId();
			this.comboType = ins.getComboType();
			this.comboName = ins.getComboName();
			this.comboDesc = ins.getComboDesc();
			this.comboRequireHit = ins.getComboRequireHit();
			this.comboPeriod = ins.getComboPeriod();
			this.comboStateType = ins.getComboStateType();
			this.comboDamageValue = ins.getComboDamageValue();
			this.comboDamagePrecentOfEnemyHP = ins.getComboDamagePrecentOfEnemyHP();
			this.comboKillInterval = ins.getComboKillInterval();
			this.comboHealValue = ins.getComboHealValue();
			this.comboFromBallColor = ins.getComboFromBallColor();
			this.comboToBallColor = ins.getComboToBallColor();
			this.comboBallBuff = ins.getComboBallBuff();
			this.comboFromEnemyElement = ins.getComboFromEnemyElement();
			this.comboToEnemyElement = ins.getComboToEnemyElement();
			this.comboOperationTime = ins.getComboOperationTime();
			this.comboGrade = ins.getComboGrade();
			this.comboElementType = ins.getComboElementType();
			this.comboJobClass = ins.getComboJobClass();
			this.comboHPLower = ins.getComboHPLower();
			this.comboHPUpper = ins.getComboHPUpper();
			this.comboTargetElemnet = ins.getComboTargetElemnet();
			this.comboChance = ins.getComboChance();
			this.comboAtkType = ins.getComboAtkType();
			this.comboAtkColor = ins.getComboAtkColor();
			this.comboRequireCombo = ins.getComboRequireCombo();
			this.comboRequireCharge = ins.getComboRequireCharge();
			this.comboRequireCharacter = ins.getComboRequireCharacter();
			this.comboRatio = ins.getComboRatio();
			this.comboATKRatio = ins.getComboATKRatio();
			this.comboDefRatio = ins.getComboDefRatio();
			this.comboHpRatio = ins.getComboHpRatio();
			this.comboHealRatio = ins.getComboHealRatio();
			this.comboSpecialRatio = ins.getComboSpecialRatio();
			this.comboIncreaseEnemyCD = ins.getComboIncreaseEnemyCD();
			this.comboIncreasePowerBar = ins.getComboIncreasePowerBar();
			this.comboGetEnemyDetail = ins.getComboGetEnemyDetail();
			this.comboBallWithHeal = ins.getComboBallWithHeal();
			this.comboHealWithAtk = ins.getComboHealWithAtk();
			this.comboStyle = ins.getComboStyle();
			this.comboAtkTimes = ins.getComboAtkTimes();
			this.comboSingleAtk = ins.getComboSingleAtk();
			this.comboIgnoreDef = ins.getComboIgnoreDef();
		}
	}
	}
}

/*
 * Holds one hero skill (combo) as a serializable record: its id, type, level, required level,
 * effect and base effect, effect time and base effect time, per-level increments and cool-down.
 * serialize writes the base header first and then the fields in a fixed order, and deserialize
 * must read them back in exactly that order and with the same types. Adding or moving a field
 * therefore means changing both methods, and copyFrom and toString too. NewInstance gives a blank
 * record for a reader to fill, and copyFrom overwrites every field from another GameCombo.
 */
using System;
using System.IO;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject{
	/// <summary>
	/// A skill (combo) of a hero, kept in GameCharacter's skill map. Level, effect, times and
	/// cool-down are held as ObscuredDouble (plain doubles on the wire).
	/// </summary>
	[Serializable]
	public class GameCombo : AbstractContent
	{
		private int GameComboId;
		private int GameComboType;
		/// <summary>
		/// The 0 in each initializer converts implicitly to ObscuredDouble, so a fresh instance
		/// reads 0 for every numeric value until it is set or deserialized.
		/// </summary>
		private ObscuredDouble GameComboLevel = 0;
		private ObscuredDouble GameComboReqLevel = 0;
		private ObscuredDouble GameComboEffect = 0;
		private ObscuredDouble GameBaseComboEffect = 0;
		private ObscuredDouble GameComboEffectTime = 0;
		private ObscuredDouble GameBaseComboEffectTime = 0;
		private ObscuredDouble GameComboNextLevelAddValue = 0;
		private ObscuredDouble GameComboNextLevelAddTime = 0;
		private ObscuredDouble GameComboCoolDownSecond = 0;
		
		//constructor
		public GameCombo ()
		{
		
		}
		//getter
		public int getGameComboId()
		{
			return this.GameComboId;
		}
		public int getGameComboType()
		{
			return this.GameComboType;
		}
		public ObscuredDouble getGameComboLevel()
		{
			return this.GameComboLevel;
		}
		public ObscuredDouble getGameComboReqLevel()
		{
			return this.GameComboReqLevel;
		}
		public ObscuredDouble getGameComboEffect()
		{
			return this.GameComboEffect;
		}
		public ObscuredDouble getGameBaseComboEffect()
		{
			return this.GameBaseComboEffect;
		}
		public ObscuredDouble getGameComboEffectTime()
		{
			return this.GameComboEffectTime;
		}
		public ObscuredDouble getGameBaseComboEffectTime()
		{
			return this.GameBaseComboEffectTime;
		}
		public ObscuredDouble getGameComboNextLevelAddValue()
		{
			return this.GameComboNextLevelAddValue;
		}
		public ObscuredDouble getGameComboNextLevelAddTime()
		{
			return this.GameComboNextLevelAddTime;
		}
		public ObscuredDouble getGameComboCoolDownSecond()
		{
			return this.GameComboCoolDownSecond;
		}
		
		//setter
		public void setGameComboId(int value)
		{
			this.GameComboId = value;
		}
		public void setGameComboType(int value)
		{
			this.GameComboType = value;
		}
		public void setGameComboLevel(ObscuredDouble value)
		{
			this.GameComboLevel = value;
		}
		public void setGameComboReqLevel(ObscuredDouble value)
		{
			this.GameComboReqLevel = value;
		}
		public void setGameComboEffect(ObscuredDouble value)
		{
			this.GameComboEffect = value;
		}
		public void setGameBaseComboEffect(ObscuredDouble value)
		{
			this.GameBaseComboEffect = value;
		}
		public void setGameComboEffectTime(ObscuredDouble value)
		{
			this.GameComboEffectTime = value;
		}
		public void setGameBaseComboEffectTime(ObscuredDouble value)
		{
			this.GameBaseComboEffectTime = value;
		}
		public void setGameComboNextLevelAddValue(ObscuredDouble value)
		{
			this.GameComboNextLevelAddValue = value;
		}
		public void setGameComboNextLevelAddTime(ObscuredDouble value)
		{
			this.GameComboNextLevelAddTime = value;
		}
		public void setGameComboCoolDownSecond(ObscuredDouble value)
		{
			this.GameComboCoolDownSecond = value;
		}
		
		//transfer package to one stream
		public override void serialize(BinaryWriter writer)
		{
			// The base part goes first on the stream, and deserialize reads the base part first as
			// well, so the two methods stay symmetric.
			base.serialize(writer);
			// After the base part come two Int32 values and then nine doubles: 4 + 4 + 9 × 8 = 80
			// bytes per combo.
			writer.Write(GameComboId);
			writer.Write(GameComboType);
			// The explicit cast selects BinaryWriter.Write(double), so each obscured value takes
			// eight bytes as a plain double.
			writer.Write((double)GameComboLevel);
			writer.Write((double)GameComboReqLevel);
			writer.Write((double)GameComboEffect);
			writer.Write((double)GameBaseComboEffect);
			writer.Write((double)GameComboEffectTime);
			writer.Write((double)GameBaseComboEffectTime);
			writer.Write((double)GameComboNextLevelAddValue);
			writer.Write((double)GameComboNextLevelAddTime);
			writer.Write((double)GameComboCoolDownSecond);
		}
		
		//transfer one stream to one package
		public override void deserialize(BinaryReader reader)
		{
			base.deserialize(reader);
			// Fields are read in the same order serialize writes them; reading one out of place
			// shifts every later field.
			GameComboId = reader.ReadInt32();
			GameComboType = reader.ReadInt32();
			// The double from ReadDouble converts implicitly into the ObscuredDouble field.
			GameComboLevel = reader.ReadDouble();
			GameComboReqLevel = reader.ReadDouble();
			GameComboEffect = reader.ReadDouble();
			GameBaseComboEffect = reader.ReadDouble();
			GameComboEffectTime = reader.ReadDouble();
			GameBaseComboEffectTime = reader.ReadDouble();
			GameComboNextLevelAddValue = reader.ReadDouble();
			GameComboNextLevelAddTime = reader.ReadDouble();
			GameComboCoolDownSecond = reader.ReadDouble();
		}
		
		public override IContent NewInstance()
		{
			// Returns an empty combo, not a copy of this one; callers fill it with deserialize or
			// copyFrom.
			return new GameCombo();
		}
		
		public String toString()
		{
			// This is a method of its own and not an override of ToString, so string formatting of
			// the object does not call it. The values are joined with no separator (id 12 and type
			// 3 give "123..."), so the text cannot be split back into fields.
			String ret = String.Empty;
			ret += GameComboId;
			ret += GameComboType;
			ret += GameComboLevel;
			ret += GameComboReqLevel;
			ret += GameComboEffect;
			ret += GameBaseComboEffect;
			ret += GameComboEffectTime;
			ret += GameBaseComboEffectTime;
			ret += GameComboNextLevelAddValue;
			ret += GameComboNextLevelAddTime;
			ret += GameComboCoolDownSecond;
			return ret;
		}
		
		/// <summary>
		/// Copies field by field; the obscured values are struct copies. A source of any other type is ignored.
		/// </summary>
		public override void copyFrom (IContent copyTarget)
		{
			// The type test also accepts a subclass of GameCombo; for any other source this method
			// leaves every field unchanged.
			if (copyTarget is GameCombo) {
				GameCombo dataPackage = (GameCombo)copyTarget;
				this.GameComboId = dataPackage.getGameComboId();
				this.GameComboType = dataPackage.getGameComboType();
				this.GameComboLevel = dataPackage.getGameComboLevel();
				this.GameComboReqLevel = dataPackage.getGameComboReqLevel();
				this.GameComboEffect = dataPackage.getGameComboEffect();
				this.GameBaseComboEffect = dataPackage.getGameBaseComboEffect();
				this.GameComboEffectTime = dataPackage.getGameComboEffectTime();
				this.GameBaseComboEffectTime = dataPackage.getGameBaseComboEffectTime();
				this.GameComboNextLevelAddValue = dataPackage.getGameComboNextLevelAddValue();
				this.GameComboNextLevelAddTime = dataPackage.getGameComboNextLevelAddTime();
				this.GameComboCoolDownSecond = dataPackage.getGameComboCoolDownSecond();
			}
		}
	}
}

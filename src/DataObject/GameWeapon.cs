/*
 * Holds one weapon's data: identity, level cap and current level, up to three effect type/value
 * pairs, two resource type/amount pairs, purchase and unlock thresholds, and next-level cost and
 * gain figures. Numeric values other than the id, codes and level cap are kept as ObscuredDouble
 * from the anti-cheat library, which stores them scrambled in memory and converts implicitly to
 * and from double. serialize writes the fields after the AbstractContent part in a fixed order,
 * and deserialize reads that same order back. copyFrom copies every field from another GameWeapon.
 */
using System;
using System.IO;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject{
	[Serializable]
	public class GameWeapon : AbstractContent
	{
		/// <summary>
		/// Written and read as an 8-byte long, while the type and resource codes below are 4-byte
		/// ints.
		/// </summary>
		private long GameWeaponId;
		private String GameWeaponName = String.Empty;
		private int GameWeaponApplyTo;
		/// <summary>
		/// Kept as an int, though the current level it caps is a double. Nothing in this class
		/// checks that GameWeaponLevel stays within it.
		/// </summary>
		private int GameWeaponMaxLevel;
		/// <summary>
		/// ObscuredDouble fields are initialized from the int 0 through an implicit conversion. The
		/// level is a double here although GameWeaponMaxLevel is an int, so any comparison between
		/// them goes through double.
		/// </summary>
		private ObscuredDouble GameWeaponLevel = 0;
		
		/// <summary>
		/// Each type code pairs with the effect value declared just after it. The three pairs are
		/// serialized as int then double, 12 bytes each.
		/// </summary>
		private int GameWeaponType;
		private ObscuredDouble GameWeaponEffectValue = 0;
		
		private int GameWeaponType2;
		private ObscuredDouble GameWeaponEffectValue2 = 0;
		
		private int GameWeaponType3;
		private ObscuredDouble GameWeaponEffectValue3 = 0;
		
		/// <summary>
		/// Resource slots follow the same pattern as the effect slots, an int code plus a double
		/// amount, giving two pairs of 12 bytes.
		/// </summary>
		private int GameWeaponResource1;
		private ObscuredDouble GameWeaponResourceV1 = 0;
		
		private int GameWeaponResource2;
		private ObscuredDouble GameWeaponResourceV2 = 0;
		
		/// <summary>
		/// The purchase price and the two unlock thresholds sit together in the stream, right after
		/// the second resource pair.
		/// </summary>
		private ObscuredDouble GameWeaponPurchaseDiamond = 0;
		private ObscuredDouble GameWeaponUnlockLv = 0;
		private ObscuredDouble GameWeaponUnlockStage = 0;
		
		/// <summary>
		/// The cost fields and the add-value fields each come as a plain value plus two suffixed
		/// variants. Nothing in this class ties the R1/R2 or E1/E2 variants to the resource or
		/// effect slots.
		/// </summary>
		private ObscuredDouble GameWeaponNextLevelUpCost = 0;
		private ObscuredDouble GameWeaponNextLevelUpCostR1 = 0;
		private ObscuredDouble GameWeaponNextLevelUpCostR2 = 0;
		
		private ObscuredDouble GameWeaponNextLevelAddValue = 0;
		private ObscuredDouble GameWeaponNextLevelAddValueE1 = 0;
		private ObscuredDouble GameWeaponNextLevelAddValueE2 = 0;		
		
		//constructor
		public GameWeapon ()
		{
		
		}
		//getter
		public long getGameWeaponId()
		{
			return this.GameWeaponId;
		}
		public String getGameWeaponName()
		{
			return this.GameWeaponName;
		}
		public int getGameWeaponApplyTo()
		{
			return this.GameWeaponApplyTo;
		}
		public int getGameWeaponMaxLevel()
		{
			return this.GameWeaponMaxLevel;
		}
		public ObscuredDouble getGameWeaponLevel()
		{
			return this.GameWeaponLevel;
		}
		
		public int getGameWeaponType()
		{
			return this.GameWeaponType;
		}
		public ObscuredDouble getGameWeaponEffectValue()
		{
			return this.GameWeaponEffectValue;
		}
		
		public int getGameWeaponType2()
		{
			return this.GameWeaponType2;
		}
		public ObscuredDouble getGameWeaponEffectValue2()
		{
			return this.GameWeaponEffectValue2;
		}
		
		public int getGameWeaponType3()
		{
			return this.GameWeaponType3;
		}
		public ObscuredDouble getGameWeaponEffectValue3()
		{
			return this.GameWeaponEffectValue3;
		}
		
		public int getGameWeaponResource1()
		{
			return this.GameWeaponResource1;
		}
		public ObscuredDouble getGameWeaponResourceV1()
		{
			return this.GameWeaponResourceV1;
		}
		
		public int getGameWeaponResource2()
		{
			return this.GameWeaponResource2;
		}
		public ObscuredDouble getGameWeaponResourceV2()
		{
			return this.GameWeaponResourceV2;
		}
		
		public ObscuredDouble getGameWeaponPurchaseDiamond()
		{
			return this.GameWeaponPurchaseDiamond;
		}
		public ObscuredDouble getGameWeaponUnlockLv()
		{
			return this.GameWeaponUnlockLv;
		}
		public ObscuredDouble getGameWeaponUnlockStage()
		{
			return this.GameWeaponUnlockStage;
		}
		
		public ObscuredDouble getGameWeaponNextLevelUpCost()
		{
			return this.GameWeaponNextLevelUpCost;
		}
		public ObscuredDouble getGameWeaponNextLevelUpCostR1()
		{
			return this.GameWeaponNextLevelUpCostR1;
		}
		public ObscuredDouble getGameWeaponNextLevelUpCostR2()
		{
			return this.GameWeaponNextLevelUpCostR2;
		}
		
		public ObscuredDouble getGameWeaponNextLevelAddValue()
		{
			return this.GameWeaponNextLevelAddValue;
		}
		public ObscuredDouble getGameWeaponNextLevelAddValueE1()
		{
			return this.GameWeaponNextLevelAddValueE1;
		}
		public ObscuredDouble getGameWeaponNextLevelAddValueE2()
		{
			return this.GameWeaponNextLevelAddValueE2;
		}
		
		//setter
		public void setGameWeaponId(long value)
		{
			this.GameWeaponId = value;
		}
		public void setGameWeaponName(String value)
		{
			this.GameWeaponName = value;
		}
		public void setGameWeaponApplyTo(int value)
		{
			this.GameWeaponApplyTo = value;
		}
		public void setGameWeaponMaxLevel(int value)
		{
			this.GameWeaponMaxLevel = value;
		}
		/// <summary>
		/// A plain double argument also works here, since it converts implicitly to ObscuredDouble.
		/// No range check is applied.
		/// </summary>
		public void setGameWeaponLevel(ObscuredDouble value)
		{
			this.GameWeaponLevel = value;
		}
		
		public void setGameWeaponType(int value)
		{
			this.GameWeaponType = value;
		}
		public void setGameWeaponEffectValue(ObscuredDouble value)
		{
			this.GameWeaponEffectValue = value;
		}
		
		public void setGameWeaponType2(int value)
		{
			this.GameWeaponType2 = value;
		}
		public void setGameWeaponEffectValue2(ObscuredDouble value)
		{
			this.GameWeaponEffectValue2 = value;
		}
		
		public void setGameWeaponType3(int value)
		{
			this.GameWeaponType3 = value;
		}
		public void setGameWeaponEffectValue3(ObscuredDouble value)
		{
			this.GameWeaponEffectValue3 = value;
		}
		
		public void setGameWeaponResource1(int value)
		{
			this.GameWeaponResource1 = value;
		}
		public void setGameWeaponResourceV1(ObscuredDouble value)
		{
			this.GameWeaponResourceV1 = value;
		}
		
		public void setGameWeaponResource2(int value)
		{
			this.GameWeaponResource2 = value;
		}
		public void setGameWeaponResourceV2(ObscuredDouble value)
		{
			this.GameWeaponResourceV2 = value;
		}
		
		public void setGameWeaponPurchaseDiamond(ObscuredDouble value)
		{
			this.GameWeaponPurchaseDiamond = value;
		}
		public void setGameWeaponUnlockLv(ObscuredDouble value)
		{
			this.GameWeaponUnlockLv = value;
		}
		public void setGameWeaponUnlockStage(ObscuredDouble value)
		{
			this.GameWeaponUnlockStage = value;
		}
		
		public void setGameWeaponNextLevelUpCost(ObscuredDouble value)
		{
			this.GameWeaponNextLevelUpCost = value;
		}
		public void setGameWeaponNextLevelUpCostR1(ObscuredDouble value)
		{
			this.GameWeaponNextLevelUpCostR1 = value;
		}
		public void setGameWeaponNextLevelUpCostR2(ObscuredDouble value)
		{
			this.GameWeaponNextLevelUpCostR2 = value;
		}
		
		public void setGameWeaponNextLevelAddValue(ObscuredDouble value)
		{
			this.GameWeaponNextLevelAddValue = value;
		}
		public void setGameWeaponNextLevelAddValueE1(ObscuredDouble value)
		{
			this.GameWeaponNextLevelAddValueE1 = value;
		}
		public void setGameWeaponNextLevelAddValueE2(ObscuredDouble value)
		{
			this.GameWeaponNextLevelAddValueE2 = value;
		}
		
		//transfer package to one stream
		public override void serialize(BinaryWriter writer)
		{
			// After the base fields, a weapon takes 156 bytes plus its name. That is 8 for the id,
			// 4+4 for apply-to and max level, 8 for the level, 36 for three effect pairs, 24 for
			// two resource pairs and 72 for the nine cost, unlock and gain doubles. The name adds
			// its UTF-8 bytes, plus 4 if it is written as an Int32 count followed by the bytes, as
			// deserialize expects.
			base.serialize(writer);
			writer.Write(GameWeaponId);
			this.putString(GameWeaponName, writer);
			writer.Write(GameWeaponApplyTo);
			writer.Write(GameWeaponMaxLevel);
			// An ObscuredDouble goes out through its implicit conversion to double, so the stream
			// holds the plain 8-byte value, not the scrambled in-memory form.
			writer.Write(GameWeaponLevel);
			
			writer.Write(GameWeaponType);
			writer.Write(GameWeaponEffectValue);
			
			writer.Write(GameWeaponType2);
			writer.Write(GameWeaponEffectValue2);
			
			writer.Write(GameWeaponType3);
			writer.Write(GameWeaponEffectValue3);
			
			writer.Write(GameWeaponResource1);
			writer.Write(GameWeaponResourceV1);
			
			writer.Write(GameWeaponResource2);
			writer.Write(GameWeaponResourceV2);
			
			writer.Write(GameWeaponPurchaseDiamond);
			writer.Write(GameWeaponUnlockLv);
			writer.Write(GameWeaponUnlockStage);
			
			writer.Write(GameWeaponNextLevelUpCost);
			writer.Write(GameWeaponNextLevelUpCostR1);
			writer.Write(GameWeaponNextLevelUpCostR2);
			
			writer.Write(GameWeaponNextLevelAddValue);
			writer.Write(GameWeaponNextLevelAddValueE1);
			writer.Write(GameWeaponNextLevelAddValueE2);
		}
		
		//transfer one stream to one package
		public override void deserialize(BinaryReader reader)
		{
			base.deserialize(reader);
			// Reading resumes right after whatever base.deserialize consumed, so the base layout
			// must match what base.serialize wrote.
			GameWeaponId = reader.ReadInt64();
			int StringLength1 = reader.ReadInt32();
			// A zero byte count gives an empty name, and a negative count makes ReadBytes throw. A
			// stream that ends early returns fewer bytes and a shortened name.
			GameWeaponName = Encoding.UTF8.GetString(reader.ReadBytes(StringLength1));
			GameWeaponApplyTo = reader.ReadInt32();
			GameWeaponMaxLevel = reader.ReadInt32();
			// The result of ReadDouble is wrapped back into an ObscuredDouble by implicit
			// conversion, which scrambles it again in memory.
			GameWeaponLevel = reader.ReadDouble();
			
			GameWeaponType = reader.ReadInt32();
			GameWeaponEffectValue = reader.ReadDouble();
			
			GameWeaponType2 = reader.ReadInt32();
			GameWeaponEffectValue2 = reader.ReadDouble();
			
			GameWeaponType3 = reader.ReadInt32();
			GameWeaponEffectValue3 = reader.ReadDouble();
			
			GameWeaponResource1 = reader.ReadInt32();
			GameWeaponResourceV1 = reader.ReadDouble();
			
			GameWeaponResource2 = reader.ReadInt32();
			GameWeaponResourceV2 = reader.ReadDouble();
			
			// From here nine doubles follow with no int codes between them, so these reads must
			// stay in this exact sequence to line up with the writes in serialize.
			GameWeaponPurchaseDiamond = reader.ReadDouble();
			GameWeaponUnlockLv = reader.ReadDouble();
			GameWeaponUnlockStage = reader.ReadDouble();
			GameWeaponNextLevelUpCost = reader.ReadDouble();
			
			GameWeaponNextLevelUpCostR1 = reader.ReadDouble();
			GameWeaponNextLevelUpCostR2 = reader.ReadDouble();
			
			GameWeaponNextLevelAddValue = reader.ReadDouble();
			GameWeaponNextLevelAddValueE1 = reader.ReadDouble();
			GameWeaponNextLevelAddValueE2 = reader.ReadDouble();			
		}
		
		public override IContent NewInstance()
		{
			return new GameWeapon();
		}
		
		public String toString()
		{
			String ret = String.Empty;
			ret += GameWeaponId;
			ret += GameWeaponName;
			ret += GameWeaponApplyTo;
			ret += GameWeaponMaxLevel;
			// ObscuredDouble values are appended through their string form with no separators, so
			// the output is for display rather than for parsing back.
			ret += GameWeaponLevel;
			
			ret += GameWeaponType;
			ret += GameWeaponEffectValue;
			
			ret += GameWeaponType2;
			ret += GameWeaponEffectValue2;
			
			ret += GameWeaponType3;
			ret += GameWeaponEffectValue3;
			
			ret += GameWeaponResource1;
			ret += GameWeaponResourceV1;
			
			ret += GameWeaponResource2;
			ret += GameWeaponResourceV2;
			
			ret += GameWeaponPurchaseDiamond;
			ret += GameWeaponUnlockLv;
			ret += GameWeaponUnlockStage;
			ret += GameWeaponNextLevelUpCost;
			
			ret += GameWeaponNextLevelUpCostR1;
			ret += GameWeaponNextLevelUpCostR2;
			
			ret += GameWeaponNextLevelAddValue;
			ret += GameWeaponNextLevelAddValueE1;
			ret += GameWeaponNextLevelAddValueE2;
			return ret;
		}
		
		public override void copyFrom (IContent copyTarget)
		{
			// A null or non-GameWeapon argument fails the is check and leaves every field as it
			// was.
			if (copyTarget is GameWeapon) {
				GameWeapon dataPackage = (GameWeapon)copyTarget;
				this.GameWeaponId = dataPackage.getGameWeaponId();
				this.GameWeaponName = dataPackage.getGameWeaponName();
				this.GameWeaponApplyTo = dataPackage.getGameWeaponApplyTo();
				this.GameWeaponMaxLevel = dataPackage.getGameWeaponMaxLevel();
				this.GameWeaponLevel = dataPackage.getGameWeaponLevel();
				
				this.GameWeaponType = dataPackage.getGameWeaponType();
				this.GameWeaponEffectValue = dataPackage.getGameWeaponEffectValue();
				
				this.GameWeaponType2 = dataPackage.getGameWeaponType2();
				this.GameWeaponEffectValue2 = dataPackage.getGameWeaponEffectValue2();
				
				this.GameWeaponType3 = dataPackage.getGameWeaponType3();
				this.GameWeaponEffectValue3 = dataPackage.getGameWeaponEffectValue3();
				
				this.GameWeaponResource1 = dataPackage.getGameWeaponResource1();
				this.GameWeaponResourceV1 = dataPackage.getGameWeaponResourceV1();
				
				this.GameWeaponResource2 = dataPackage.getGameWeaponResource2();
				this.GameWeaponResourceV2 = dataPackage.getGameWeaponResourceV2();
				
				this.GameWeaponPurchaseDiamond = dataPackage.getGameWeaponPurchaseDiamond();
				this.GameWeaponUnlockLv = dataPackage.getGameWeaponUnlockLv();
				this.GameWeaponUnlockStage = dataPackage.getGameWeaponUnlockStage();
				
				this.GameWeaponNextLevelUpCost = dataPackage.getGameWeaponNextLevelUpCost();
				this.GameWeaponNextLevelUpCostR1 = dataPackage.getGameWeaponNextLevelUpCostR1();
				this.GameWeaponNextLevelUpCostR2 = dataPackage.getGameWeaponNextLevelUpCostR2();
				
				this.GameWeaponNextLevelAddValue = dataPackage.getGameWeaponNextLevelAddValue();
				this.GameWeaponNextLevelAddValueE1 = dataPackage.getGameWeaponNextLevelAddValueE1();
				this.GameWeaponNextLevelAddValueE2 = dataPackage.getGameWeaponNextLevelAddValueE2();
			}
		}
	}
}

/*
 * Holds the saved state of one castle building and turns it into and back out of a flat binary
 * record. The record covers its level, stock counters, work rates, upgrade timing and upgrade
 * costs. serialize writes the base content first and then every field in a fixed order. Both
 * deserialize overloads read the same order back into the same fields. copyFrom duplicates field
 * values from another CastleBuilding, and NewInstance gives a blank object for a caller to fill.
 * The writer and the two readers must list fields identically, or every value after the first
 * mismatch is read from the wrong bytes.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;

namespace DataObject
{
	/// <summary>
	/// A serializable data holder whose state lives entirely in private fields behind get/set
	/// pairs; none of the setters validate or clamp, so any int, long, double or string reference
	/// is stored exactly as passed.
	/// </summary>
	[System.Serializable]
	public class CastleBuilding : AbstractContent
	{
		private int CastleBuildingID;
		private int CastleBuildingType;
		private int CastleBuildingLevel;
		/// <summary>
		/// Kept as a 64-bit long, so it takes 8 bytes in the record, unlike the 4-byte int counters
		/// around it.
		/// </summary>
		private long CastleBuildingLastCollectTime;
		private int CastleBuildingCurrentInventory;
		private int CastleBuildingBaseInventory;
		/// <summary>
		/// The only floating-point field; it is written and read as an 8-byte double, and toString
		/// formats it with the current culture, so 1.5 may print as "1,5".
		/// </summary>
		private double CastleBuildingInventoryGrowth;
		/// <summary>
		/// Starts as an empty string rather than null, so a fresh instance has a defined name to
		/// write, copy and concatenate.
		/// </summary>
		private string CastleBuildingName = string.Empty;
		private int CastleBuildingWorkRatePerMin;
		private int CastleBuildingWorkRateGrowth;
		private int CastleBuildingWorkRateMulti;
		private long CastleBuildingWorkRateMultiTime;
		/// <summary>
		/// The finish, start and need times are three independent stored values; nothing in this
		/// class derives one from the others or checks that they agree.
		/// </summary>
		private long CastleBuildingUpgradeFinishTime;
		private long CastleBuildingUpgradeStartTime;
		private long CastleBuildingUpgradeNeedTime;
		private int CastleBuildingUpgradeNeedCoins;
		private int CastleBuildingUpgradeNeedDiamond;
		private int CastleBuildingUpgradeNeedWood;
		private int CastleBuildingUpgradeNeedSoul;
		
		/// <summary>
		/// Leaves every number at zero and the name empty; NewInstance relies on this to produce a
		/// blank object.
		/// </summary>
		public CastleBuilding() {}
		
		public int getCastleBuildingID() { return CastleBuildingID; }
		public void setCastleBuildingID( int value ) { CastleBuildingID = value; }
		
		public int getCastleBuildingType() { return CastleBuildingType; }
		public void setCastleBuildingType( int value ) { CastleBuildingType = value; }
		
		public int getCastleBuildingLevel() { return CastleBuildingLevel; }
		public void setCastleBuildingLevel( int value ) { CastleBuildingLevel = value; }
		
		public long getCastleBuildingLastCollectTime() { return CastleBuildingLastCollectTime; }
		public void setCastleBuildingLastCollectTime( long value ) { CastleBuildingLastCollectTime = value; }
		
		public int getCastleBuildingCurrentInventory() { return CastleBuildingCurrentInventory; }
		public void setCastleBuildingCurrentInventory( int value ) { CastleBuildingCurrentInventory = value; }
		
		public int getCastleBuildingBaseInventory() { return CastleBuildingBaseInventory; }
		public void setCastleBuildingBaseInventory( int value ) { CastleBuildingBaseInventory = value; }
		
		public double getCastleBuildingInventoryGrowth() { return CastleBuildingInventoryGrowth; }
		public void setCastleBuildingInventoryGrowth( double value ) { CastleBuildingInventoryGrowth = value; }
		
		public string getCastleBuildingName() { return CastleBuildingName; }
		/// <summary>
		/// Stores the reference as given, with no length or null check.
		/// </summary>
		public void setCastleBuildingName( string value ) { CastleBuildingName = value; }
		
		public int getCastleBuildingWorkRatePerMin() { return CastleBuildingWorkRatePerMin; }
		public void setCastleBuildingWorkRatePerMin( int value ) { CastleBuildingWorkRatePerMin = value; }
		
		public int getCastleBuildingWorkRateGrowth() { return CastleBuildingWorkRateGrowth; }
		public void setCastleBuildingWorkRateGrowth( int value ) { CastleBuildingWorkRateGrowth = value; }
		
		public int getCastleBuildingWorkRateMulti() { return CastleBuildingWorkRateMulti; }
		public void setCastleBuildingWorkRateMulti( int value ) { CastleBuildingWorkRateMulti = value; }
		
		public long getCastleBuildingWorkRateMultiTime() { return CastleBuildingWorkRateMultiTime; }
		public void setCastleBuildingWorkRateMultiTime( long value ) { CastleBuildingWorkRateMultiTime = value; }
		
		public long getCastleBuildingUpgradeFinishTime() { return CastleBuildingUpgradeFinishTime; }
		public void setCastleBuildingUpgradeFinishTime( long value ) { CastleBuildingUpgradeFinishTime = value; }
		
		public long getCastleBuildingUpgradeStartTime() { return CastleBuildingUpgradeStartTime; }
		public void setCastleBuildingUpgradeStartTime( long value ) { CastleBuildingUpgradeStartTime = value; }
		
		public long getCastleBuildingUpgradeNeedTime() { return CastleBuildingUpgradeNeedTime; }
		public void setCastleBuildingUpgradeNeedTime( long value ) { CastleBuildingUpgradeNeedTime = value; }
		
		public int getCastleBuildingUpgradeNeedCoins() { return CastleBuildingUpgradeNeedCoins; }
		public void setCastleBuildingUpgradeNeedCoins( int value ) { CastleBuildingUpgradeNeedCoins = value; }
		
		public int getCastleBuildingUpgradeNeedDiamond() { return CastleBuildingUpgradeNeedDiamond; }
		public void setCastleBuildingUpgradeNeedDiamond( int value ) { CastleBuildingUpgradeNeedDiamond = value; }
		
		public int getCastleBuildingUpgradeNeedWood() { return CastleBuildingUpgradeNeedWood; }
		public void setCastleBuildingUpgradeNeedWood( int value ) { CastleBuildingUpgradeNeedWood = value; }
		
		public int getCastleBuildingUpgradeNeedSoul() { return CastleBuildingUpgradeNeedSoul; }
		public void setCastleBuildingUpgradeNeedSoul( int value ) { CastleBuildingUpgradeNeedSoul = value; }
		
		/// <summary>
		/// After the base data, the fixed-width fields come to 100 bytes: 7 longs, 1 double and 11
		/// ints, plus a 4-byte name length. The name's UTF-8 bytes follow that length, so a name of
		/// "Farm" makes this part 104 bytes.
		/// </summary>
		override public void serialize( BinaryWriter writer )
		{
			// Base content goes first, so the readers must also call the base reader before
			// reading any field of this class.
			base.serialize( writer );
			writer.Write( CastleBuildingID );
			writer.Write( CastleBuildingType );
			writer.Write( CastleBuildingLevel );
			writer.Write( CastleBuildingLastCollectTime );
			writer.Write( CastleBuildingCurrentInventory );
			writer.Write( CastleBuildingBaseInventory );
			writer.Write( CastleBuildingInventoryGrowth );
			// The name sits between the inventory growth and the work rate per minute. Both
			// readers take a 4-byte length here followed by that many UTF-8 bytes. The string
			// writer has to produce that layout for the later fields to line up.
			putString( CastleBuildingName, writer );
			writer.Write( CastleBuildingWorkRatePerMin );
			writer.Write( CastleBuildingWorkRateGrowth );
			writer.Write( CastleBuildingWorkRateMulti );
			writer.Write( CastleBuildingWorkRateMultiTime );
			writer.Write( CastleBuildingUpgradeFinishTime );
			writer.Write( CastleBuildingUpgradeStartTime );
			writer.Write( CastleBuildingUpgradeNeedTime );
			writer.Write( CastleBuildingUpgradeNeedCoins );
			writer.Write( CastleBuildingUpgradeNeedDiamond );
			writer.Write( CastleBuildingUpgradeNeedWood );
			writer.Write( CastleBuildingUpgradeNeedSoul );
		}
		
		/// <summary>
		/// Reads fields back in exactly the order serialize wrote them and overwrites every one. An
		/// early end of stream makes ReadInt32, ReadInt64 or ReadDouble throw EndOfStreamException,
		/// leaving the fields read so far already changed.
		/// </summary>
		override public void deserialize( BinaryReader reader )
		{
			base.deserialize( reader );
			CastleBuildingID = reader.ReadInt32();
			CastleBuildingType = reader.ReadInt32();
			CastleBuildingLevel = reader.ReadInt32();
			CastleBuildingLastCollectTime = reader.ReadInt64();
			CastleBuildingCurrentInventory = reader.ReadInt32();
			CastleBuildingBaseInventory = reader.ReadInt32();
			CastleBuildingInventoryGrowth = reader.ReadDouble();
			// The stored length counts bytes, not characters, so a name with non-ASCII letters has
			// a byte count larger than its character count.
			int CastleBuildingNameLength = reader.ReadInt32();
			// A negative length makes BinaryReader.ReadBytes throw, and a length past the end of
			// the stream returns fewer bytes, which then shifts every later read.
			CastleBuildingName = Encoding.UTF8.GetString(reader.ReadBytes(CastleBuildingNameLength));
			CastleBuildingWorkRatePerMin = reader.ReadInt32();
			CastleBuildingWorkRateGrowth = reader.ReadInt32();
			CastleBuildingWorkRateMulti = reader.ReadInt32();
			CastleBuildingWorkRateMultiTime = reader.ReadInt64();
			CastleBuildingUpgradeFinishTime = reader.ReadInt64();
			CastleBuildingUpgradeStartTime = reader.ReadInt64();
			CastleBuildingUpgradeNeedTime = reader.ReadInt64();
			CastleBuildingUpgradeNeedCoins = reader.ReadInt32();
			CastleBuildingUpgradeNeedDiamond = reader.ReadInt32();
			CastleBuildingUpgradeNeedWood = reader.ReadInt32();
			CastleBuildingUpgradeNeedSoul = reader.ReadInt32();
		}
		
		/// <summary>
		/// Same layout and order as the BinaryReader overload; any field added or moved in
		/// serialize has to be changed in both readers.
		/// </summary>
		override public void deserialize( BinaryReader2 reader )
		{
			base.deserialize( reader );
			CastleBuildingID = reader.ReadInt32();
			CastleBuildingType = reader.ReadInt32();
			CastleBuildingLevel = reader.ReadInt32();
			CastleBuildingLastCollectTime = reader.ReadInt64();
			CastleBuildingCurrentInventory = reader.ReadInt32();
			CastleBuildingBaseInventory = reader.ReadInt32();
			CastleBuildingInventoryGrowth = reader.ReadDouble();
			int CastleBuildingNameLength = reader.ReadInt32();
			CastleBuildingName = Encoding.UTF8.GetString(reader.ReadBytes(CastleBuildingNameLength));
			CastleBuildingWorkRatePerMin = reader.ReadInt32();
			CastleBuildingWorkRateGrowth = reader.ReadInt32();
			CastleBuildingWorkRateMulti = reader.ReadInt32();
			CastleBuildingWorkRateMultiTime = reader.ReadInt64();
			CastleBuildingUpgradeFinishTime = reader.ReadInt64();
			CastleBuildingUpgradeStartTime = reader.ReadInt64();
			CastleBuildingUpgradeNeedTime = reader.ReadInt64();
			CastleBuildingUpgradeNeedCoins = reader.ReadInt32();
			CastleBuildingUpgradeNeedDiamond = reader.ReadInt32();
			CastleBuildingUpgradeNeedWood = reader.ReadInt32();
			CastleBuildingUpgradeNeedSoul = reader.ReadInt32();
		}
		
		/// <summary>
		/// Returns a fresh, empty CastleBuilding rather than a copy; the caller fills it by
		/// deserializing or by copyFrom.
		/// </summary>
		override public IContent NewInstance()
		{
			return new CastleBuilding();
		}
		
		/// <summary>
		/// Appends every field with no separator, so ID 12 followed by type 3 reads as "123". The
		/// result is for display only and cannot be parsed back. Being lowercase, it is not an
		/// override of ToString.
		/// </summary>
		public string toString()
		{
			string ret = string.Empty;
			ret += CastleBuildingID;
			ret += CastleBuildingType;
			ret += CastleBuildingLevel;
			ret += CastleBuildingLastCollectTime;
			ret += CastleBuildingCurrentInventory;
			ret += CastleBuildingBaseInventory;
			ret += CastleBuildingInventoryGrowth;
			ret += CastleBuildingName;
			ret += CastleBuildingWorkRatePerMin;
			ret += CastleBuildingWorkRateGrowth;
			ret += CastleBuildingWorkRateMulti;
			ret += CastleBuildingWorkRateMultiTime;
			ret += CastleBuildingUpgradeFinishTime;
			ret += CastleBuildingUpgradeStartTime;
			ret += CastleBuildingUpgradeNeedTime;
			ret += CastleBuildingUpgradeNeedCoins;
			ret += CastleBuildingUpgradeNeedDiamond;
			ret += CastleBuildingUpgradeNeedWood;
			ret += CastleBuildingUpgradeNeedSoul;
			return ret;
		}

		/// <summary>
		/// Copies all nineteen fields of this class from another CastleBuilding through its
		/// getters. It does not call the base copyFrom.
		/// </summary>
		override public void copyFrom(IContent copyTarget)
		{
			// Any argument that is not a CastleBuilding, including null, leaves this object
			// unchanged without raising an error.
			if (copyTarget is CastleBuilding)
			{
				CastleBuilding value = (CastleBuilding)copyTarget;
				CastleBuildingID = value.getCastleBuildingID();
				CastleBuildingType = value.getCastleBuildingType();
				CastleBuildingLevel = value.getCastleBuildingLevel();
				CastleBuildingLastCollectTime = value.getCastleBuildingLastCollectTime();
				CastleBuildingCurrentInventory = value.getCastleBuildingCurrentInventory();
				CastleBuildingBaseInventory = value.getCastleBuildingBaseInventory();
				CastleBuildingInventoryGrowth = value.getCastleBuildingInventoryGrowth();
				// The string reference is shared, which is harmless because .NET strings are
				// immutable.
				CastleBuildingName = value.getCastleBuildingName();
				CastleBuildingWorkRatePerMin = value.getCastleBuildingWorkRatePerMin();
				CastleBuildingWorkRateGrowth = value.getCastleBuildingWorkRateGrowth();
				CastleBuildingWorkRateMulti = value.getCastleBuildingWorkRateMulti();
				CastleBuildingWorkRateMultiTime = value.getCastleBuildingWorkRateMultiTime();
				CastleBuildingUpgradeFinishTime = value.getCastleBuildingUpgradeFinishTime();
				CastleBuildingUpgradeStartTime = value.getCastleBuildingUpgradeStartTime();
				CastleBuildingUpgradeNeedTime = value.getCastleBuildingUpgradeNeedTime();
				CastleBuildingUpgradeNeedCoins = value.getCastleBuildingUpgradeNeedCoins();
				CastleBuildingUpgradeNeedDiamond = value.getCastleBuildingUpgradeNeedDiamond();
				CastleBuildingUpgradeNeedWood = value.getCastleBuildingUpgradeNeedWood();
				CastleBuildingUpgradeNeedSoul = value.getCastleBuildingUpgradeNeedSoul();
			}
		}
	}
}

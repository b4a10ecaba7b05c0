/*
 * Holds a castle wall's level, its defending teams keyed by int, and its upgrade timing and costs,
 * and converts them to and from a binary record. The record nests a full CastleDefTeam record per
 * entry, and each team in turn nests its characters. serialize writes the level, then the team
 * count and each key-plus-team pair, then the upgrade fields. The two readers consume the same
 * sequence. copyFrom clones each team through CastleDefTeam.copyFrom.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.IO;

namespace DataObject
{
	[System.Serializable]
	public class CastleWall : AbstractContent
	{
		private int CastleWallLevel;
		/// <summary>
		/// Starts empty, so a new wall writes a team count of zero; the setter stores the caller's
		/// dictionary by reference.
		/// </summary>
		private Dictionary<int, CastleDefTeam> CastleWallDefTeamMap = new Dictionary<int, CastleDefTeam>();
		private long CastleWallUpgradeFinishTime;
		private long CastleWallUpgradeStartTime;
		private long CastleWallUpgradeNeedTime;
		private int CastleWallUpgradeNeedCoins;
		private int CastleWallUpgradeNeedDiamond;
		private int CastleWallUpgradeNeedWood;
		private int CastleWallUpgradeNeedSoul;
		
		public CastleWall() {}
		
		public int getCastleWallLevel() { return CastleWallLevel; }
		public void setCastleWallLevel( int value ) { CastleWallLevel = value; }
		
		public Dictionary<int, CastleDefTeam> getCastleWallDefTeamMap() { return CastleWallDefTeamMap; }
		public void setCastleWallDefTeamMap( Dictionary<int, CastleDefTeam> value ) { CastleWallDefTeamMap = value; }
		
		public long getCastleWallUpgradeFinishTime() { return CastleWallUpgradeFinishTime; }
		public void setCastleWallUpgradeFinishTime( long value ) { CastleWallUpgradeFinishTime = value; }
		
		public long getCastleWallUpgradeStartTime() { return CastleWallUpgradeStartTime; }
		public void setCastleWallUpgradeStartTime( long value ) { CastleWallUpgradeStartTime = value; }
		
		public long getCastleWallUpgradeNeedTime() { return CastleWallUpgradeNeedTime; }
		public void setCastleWallUpgradeNeedTime( long value ) { CastleWallUpgradeNeedTime = value; }
		
		public int getCastleWallUpgradeNeedCoins() { return CastleWallUpgradeNeedCoins; }
		public void setCastleWallUpgradeNeedCoins( int value ) { CastleWallUpgradeNeedCoins = value; }
		
		public int getCastleWallUpgradeNeedDiamond() { return CastleWallUpgradeNeedDiamond; }
		public void setCastleWallUpgradeNeedDiamond( int value ) { CastleWallUpgradeNeedDiamond = value; }
		
		public int getCastleWallUpgradeNeedWood() { return CastleWallUpgradeNeedWood; }
		public void setCastleWallUpgradeNeedWood( int value ) { CastleWallUpgradeNeedWood = value; }
		
		public int getCastleWallUpgradeNeedSoul() { return CastleWallUpgradeNeedSoul; }
		public void setCastleWallUpgradeNeedSoul( int value ) { CastleWallUpgradeNeedSoul = value; }
		
		/// <summary>
		/// After the base data the layout is level (4 bytes) and team count (4), then for each team
		/// a 4-byte key and that team's own record. Three 8-byte times and four 4-byte costs close
		/// it. With no teams, this part is 48 bytes.
		/// </summary>
		override public void serialize( BinaryWriter writer )
		{
			base.serialize( writer );
			writer.Write( CastleWallLevel );
			// The team entries come in the middle of the record, so the upgrade fields can only be
			// located after every nested team has been fully read.
			writer.Write(CastleWallDefTeamMap.Count);
			foreach( KeyValuePair<int, CastleDefTeam> pair in CastleWallDefTeamMap )
			{
				writer.Write( pair.Key );
				// Each team's serialize writes its own base content and member map, so the nesting
				// goes wall, then team, then character.
				pair.Value.serialize( writer );
			}
			writer.Write( CastleWallUpgradeFinishTime );
			writer.Write( CastleWallUpgradeStartTime );
			writer.Write( CastleWallUpgradeNeedTime );
			writer.Write( CastleWallUpgradeNeedCoins );
			writer.Write( CastleWallUpgradeNeedDiamond );
			writer.Write( CastleWallUpgradeNeedWood );
			writer.Write( CastleWallUpgradeNeedSoul );
		}
		
		/// <summary>
		/// Rebuilds the team map from a cleared state before reading the upgrade fields. A short
		/// team record or a duplicate key stops the read with an exception, leaving the map partly
		/// filled.
		/// </summary>
		override public void deserialize( BinaryReader reader )
		{
			base.deserialize( reader );
			CastleWallLevel = reader.ReadInt32();
			int CastleWallDefTeamCount = reader.ReadInt32();
			CastleWallDefTeamMap.Clear();
			for(int CastleWallDefTeamIndex = 0; CastleWallDefTeamIndex < CastleWallDefTeamCount; ++CastleWallDefTeamIndex)
			{
				int CastleWallDefTeamKey = reader.ReadInt32();
				var CastleWallDefTeamValue = new CastleDefTeam();
				// Reads the whole nested team, including its members, so the stream position lands
				// on the next key or on the upgrade finish time.
				CastleWallDefTeamValue.deserialize( reader );
				CastleWallDefTeamMap.Add( CastleWallDefTeamKey ,CastleWallDefTeamValue );
			}
			CastleWallUpgradeFinishTime = reader.ReadInt64();
			CastleWallUpgradeStartTime = reader.ReadInt64();
			CastleWallUpgradeNeedTime = reader.ReadInt64();
			CastleWallUpgradeNeedCoins = reader.ReadInt32();
			CastleWallUpgradeNeedDiamond = reader.ReadInt32();
			CastleWallUpgradeNeedWood = reader.ReadInt32();
			CastleWallUpgradeNeedSoul = reader.ReadInt32();
		}
		
		/// <summary>
		/// Same sequence as the BinaryReader overload; the nested call uses the team's
		/// BinaryReader2 overload, so both paths stay matched through every level.
		/// </summary>
		override public void deserialize( BinaryReader2 reader )
		{
			base.deserialize( reader );
			CastleWallLevel = reader.ReadInt32();
			int CastleWallDefTeamCount = reader.ReadInt32();
			CastleWallDefTeamMap.Clear();
			for(int CastleWallDefTeamIndex = 0; CastleWallDefTeamIndex < CastleWallDefTeamCount; ++CastleWallDefTeamIndex)
			{
				int CastleWallDefTeamKey = reader.ReadInt32();
				var CastleWallDefTeamValue = new CastleDefTeam();
				CastleWallDefTeamValue.deserialize( reader );
				CastleWallDefTeamMap.Add( CastleWallDefTeamKey ,CastleWallDefTeamValue );
			}
			CastleWallUpgradeFinishTime = reader.ReadInt64();
			CastleWallUpgradeStartTime = reader.ReadInt64();
			CastleWallUpgradeNeedTime = reader.ReadInt64();
			CastleWallUpgradeNeedCoins = reader.ReadInt32();
			CastleWallUpgradeNeedDiamond = reader.ReadInt32();
			CastleWallUpgradeNeedWood = reader.ReadInt32();
			CastleWallUpgradeNeedSoul = reader.ReadInt32();
		}
		
		override public IContent NewInstance()
		{
			return new CastleWall();
		}
		
		/// <summary>
		/// Joins the level and the seven upgrade values with no separator and leaves out the team
		/// map. Level 3 with a finish time of 0 starts as "30".
		/// </summary>
		public string toString()
		{
			string ret = string.Empty;
			ret += CastleWallLevel;
			ret += CastleWallUpgradeFinishTime;
			ret += CastleWallUpgradeStartTime;
			ret += CastleWallUpgradeNeedTime;
			ret += CastleWallUpgradeNeedCoins;
			ret += CastleWallUpgradeNeedDiamond;
			ret += CastleWallUpgradeNeedWood;
			ret += CastleWallUpgradeNeedSoul;
			return ret;
		}

		/// <summary>
		/// Copies the level and upgrade fields directly and makes a fresh CastleDefTeam per entry.
		/// That team in turn clones its characters, so the copy shares no nested objects with the
		/// source.
		/// </summary>
		override public void copyFrom(IContent copyTarget)
		{
			// Anything other than a CastleWall, including null, is ignored.
			if (copyTarget is CastleWall)
			{
				CastleWall value = (CastleWall)copyTarget;
				CastleWallLevel = value.getCastleWallLevel();
				foreach(KeyValuePair<int, CastleDefTeam> pair in value.getCastleWallDefTeamMap())
				{
					var clone = new CastleDefTeam();
					clone.copyFrom( (IContent)pair.Value );
					CastleWallDefTeamMap.Add( pair.Key, clone );
				}
				CastleWallUpgradeFinishTime = value.getCastleWallUpgradeFinishTime();
				CastleWallUpgradeStartTime = value.getCastleWallUpgradeStartTime();
				CastleWallUpgradeNeedTime = value.getCastleWallUpgradeNeedTime();
				CastleWallUpgradeNeedCoins = value.getCastleWallUpgradeNeedCoins();
				CastleWallUpgradeNeedDiamond = value.getCastleWallUpgradeNeedDiamond();
				CastleWallUpgradeNeedWood = value.getCastleWallUpgradeNeedWood();
				CastleWallUpgradeNeedSoul = value.getCastleWallUpgradeNeedSoul();
			}
		}
	}
}

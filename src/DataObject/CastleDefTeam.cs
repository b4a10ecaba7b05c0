/*
 * Describes one defending team as an ID, a cost limit and a map from an int key to a character,
 * and writes it to a binary stream and reads it back. serialize writes the scalars and then the
 * entry count, followed by each key and its nested character record. The readers clear the map and
 * rebuild it from that count. copyFrom copies the scalars and makes a fresh CharacterObject per
 * entry, so the copy does not share character objects with the source.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.IO;

namespace DataObject
{
	[System.Serializable]
	public class CastleDefTeam : AbstractContent
	{
		private int CastleDefTeamID;
		private int CastleDefTeamMaxCost;
		/// <summary>
		/// Starts as an empty dictionary, so a new team serializes with a member count of zero.
		/// </summary>
		private Dictionary<int, CharacterObject> CastleDefTeamMemberMap = new Dictionary<int, CharacterObject>();
		
		public CastleDefTeam() {}
		
		public int getCastleDefTeamID() { return CastleDefTeamID; }
		public void setCastleDefTeamID( int value ) { CastleDefTeamID = value; }
		
		public int getCastleDefTeamMaxCost() { return CastleDefTeamMaxCost; }
		public void setCastleDefTeamMaxCost( int value ) { CastleDefTeamMaxCost = value; }
		
		public Dictionary<int, CharacterObject> getCastleDefTeamMemberMap() { return CastleDefTeamMemberMap; }
		/// <summary>
		/// Stores the caller's dictionary itself, not a copy, so later edits by the caller show up
		/// here; a null map makes serialize throw when it reads Count.
		/// </summary>
		public void setCastleDefTeamMemberMap( Dictionary<int, CharacterObject> value ) { CastleDefTeamMemberMap = value; }
		
		override public void serialize( BinaryWriter writer )
		{
			base.serialize( writer );
			writer.Write( CastleDefTeamID );
			writer.Write( CastleDefTeamMaxCost );
			// The count goes before the entries so the readers know how many key/record pairs to
			// take. Dictionary enumeration order is not guaranteed, but rebuilding by key makes
			// the order irrelevant.
			writer.Write(CastleDefTeamMemberMap.Count);
			foreach( KeyValuePair<int, CharacterObject> pair in CastleDefTeamMemberMap )
			{
				writer.Write( pair.Key );
				pair.Value.serialize( writer );
			}
		}
		
		override public void deserialize( BinaryReader reader )
		{
			base.deserialize( reader );
			CastleDefTeamID = reader.ReadInt32();
			CastleDefTeamMaxCost = reader.ReadInt32();
			int CastleDefTeamMemberCount = reader.ReadInt32();
			// Clearing first means the result holds only what the stream lists; a key repeated in
			// the stream makes Dictionary.Add throw ArgumentException.
			CastleDefTeamMemberMap.Clear();
			for(int CastleDefTeamMemberIndex = 0; CastleDefTeamMemberIndex < CastleDefTeamMemberCount; ++CastleDefTeamMemberIndex)
			{
				int CastleDefTeamMemberKey = reader.ReadInt32();
				var CastleDefTeamMemberValue = new CharacterObject();
				CastleDefTeamMemberValue.deserialize( reader );
				CastleDefTeamMemberMap.Add( CastleDefTeamMemberKey ,CastleDefTeamMemberValue );
			}
		}
		
		/// <summary>
		/// Mirrors the BinaryReader overload step for step and must change whenever the writer's
		/// layout does.
		/// </summary>
		override public void deserialize( BinaryReader2 reader )
		{
			base.deserialize( reader );
			CastleDefTeamID = reader.ReadInt32();
			CastleDefTeamMaxCost = reader.ReadInt32();
			int CastleDefTeamMemberCount = reader.ReadInt32();
			CastleDefTeamMemberMap.Clear();
			for(int CastleDefTeamMemberIndex = 0; CastleDefTeamMemberIndex < CastleDefTeamMemberCount; ++CastleDefTeamMemberIndex)
			{
				int CastleDefTeamMemberKey = reader.ReadInt32();
				var CastleDefTeamMemberValue = new CharacterObject();
				CastleDefTeamMemberValue.deserialize( reader );
				CastleDefTeamMemberMap.Add( CastleDefTeamMemberKey ,CastleDefTeamMemberValue );
			}
		}
		
		override public IContent NewInstance()
		{
			return new CastleDefTeam();
		}
		
		/// <summary>
		/// Covers only the ID and max cost, joined with no separator, so ID 5 and cost 40 yield
		/// "540"; the member map is not included.
		/// </summary>
		public string toString()
		{
			string ret = string.Empty;
			ret += CastleDefTeamID;
			ret += CastleDefTeamMaxCost;
			return ret;
		}

		/// <summary>
		/// Each member is copied into a new CharacterObject, so later changes to the source's
		/// characters do not reach this team.
		/// </summary>
		override public void copyFrom(IContent copyTarget)
		{
			if (copyTarget is CastleDefTeam)
			{
				CastleDefTeam value = (CastleDefTeam)copyTarget;
				CastleDefTeamID = value.getCastleDefTeamID();
				CastleDefTeamMaxCost = value.getCastleDefTeamMaxCost();
				foreach(KeyValuePair<int, CharacterObject> pair in value.getCastleDefTeamMemberMap())
				{
					var clone = new CharacterObject();
					clone.copyFrom( (IContent)pair.Value );
					CastleDefTeamMemberMap.Add( pair.Key, clone );
				}
			}
		}
	}
}

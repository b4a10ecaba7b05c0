/*
 * Holds one region record (ids, element, mission, name and level) and converts it to and from a
 * binary stream, placing these fields after those of AbstractContent. The stream carries no field
 * tags, so serialize and both deserialize overloads must visit the fields in the same order.
 * NewInstance returns a blank GameRegion, and copyFrom fills one from another.
 */
using System;
using System.IO;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject{
	[Serializable]
	public class GameRegion : AbstractContent
	{
		private long uniqueId;
		private int regionId;
		private int regionElement;
		private int missionId;
		private String regionName = String.Empty;
		/// <summary>
		/// Starts at 1 rather than 0, but every deserialize or copyFrom overwrites it with the
		/// incoming value.
		/// </summary>
		private int level = 1;
		
		//constructor
		public GameRegion ()
		{
		
		}
		//getter
		public long getUniqueId()
		{
			return this.uniqueId;
		}
		public int getRegionId()
		{
			return this.regionId;
		}
		public String getRegionName()
		{
			return this.regionName;
		}
		public int getRegionElement()
		{
			return this.regionElement;
		}
		public int getMissionId()
		{
			return this.missionId;
		}
		public int getLevel()
		{
			return this.level;
		}
		
		//setter
		public void setUniqueId(long value)
		{
			uniqueId = value;
		}
		public void setRegionId(int value)
		{
			regionId = value;
		}
		public void setRegionName(String value)
		{
			regionName = value;
		}
		public void setRegionElement(int value)
		{
			this.regionElement = value;
		}
		public void setMissionId(int value)
		{
			this.missionId = value;
		}
		public void setLevel(int value)
		{
			this.level = value;
		}

		//transfer package to one stream
		public override void serialize(BinaryWriter writer)
		{
			base.serialize(writer);
			// After the base fields the record takes 28 bytes plus the name's UTF-8 bytes,
			// provided the name is written as an Int32 byte count followed by those bytes, which
			// is the layout both deserialize overloads read back.
			writer.Write(uniqueId);
			writer.Write(regionId);
			this.putString(regionName, writer);
			writer.Write(regionElement);
			writer.Write(missionId);
			writer.Write(level);
		}
		
		//transfer one stream to one package
		public override void deserialize(BinaryReader reader)
		{
			base.deserialize(reader);
			uniqueId = reader.ReadInt64();
			regionId = reader.ReadInt32();
			// A length of 0 yields an empty name, and a negative length makes ReadBytes throw. A
			// stream that ends early gives a shorter name instead of an error.
			int StringLength1 = reader.ReadInt32();
			regionName = Encoding.UTF8.GetString(reader.ReadBytes(StringLength1));
			regionElement = reader.ReadInt32();
			missionId = reader.ReadInt32();
			level = reader.ReadInt32();
		}

		public override void deserialize(BinaryReader2 reader)
		{
			base.deserialize(reader);
			uniqueId = reader.ReadInt64();
			regionId = reader.ReadInt32();
			int StringLength1 = reader.ReadInt32();
			regionName = Encoding.UTF8.GetString(reader.ReadBytes(StringLength1));
			regionElement = reader.ReadInt32();
			missionId = reader.ReadInt32();
			level = reader.ReadInt32();
		}
		
		public override IContent NewInstance()
		{
			return new GameRegion();
		}
		
		public String toString()
		{
			String ret = String.Empty;
			// Values are joined with no separator, so uniqueId 1 with regionId 23 gives the same
			// text as uniqueId 12 with regionId 3.
			ret += uniqueId;
			ret += regionId;
			ret += regionName;
			ret += regionElement;
			ret += missionId;
			ret += level;
			return ret;
		}
		
		public override void copyFrom (IContent copyTarget)
		{
			if (copyTarget is GameRegion) {
				GameRegion dataPackage = (GameRegion)copyTarget;
				this.uniqueId = dataPackage.getUniqueId();
				this.regionId = dataPackage.getRegionId();
				this.regionName = dataPackage.getRegionName();
				this.regionElement = dataPackage.getRegionElement();
				this.missionId = dataPackage.getMissionId();
				this.level = dataPackage.getLevel();
			}
		}
	}
}

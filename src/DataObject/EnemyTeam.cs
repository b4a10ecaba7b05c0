/*
 * Groups enemies under int keys together with the owning user's id, display name, level, hit
 * points and a command string, using the same binary stream scheme as EnemyObject. serialize
 * writes the base data, the user fields and then the map size. For each entry it writes the key
 * followed by that enemy's full serialized form. Both deserialize overloads read this back in the
 * same order, clearing the map first and building each enemy with new EnemyObject().
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

namespace DataObject
{
    [System.Serializable]
    public class EnemyTeam : AbstractContent
	{
		private string userId = string.Empty;
		private string userDisplayName = string.Empty;
		private int userOverallLevel;
		private int userOverallHitPoints;
		private string userCommand = string.Empty;
		/// <summary>
		/// Keys are written as plain Int32 values ahead of each enemy, and nothing here ties a key
		/// to the enemy's own position field.
		/// </summary>
		private Dictionary<int, EnemyObject> enemyMap = new Dictionary<int, EnemyObject>();

		public EnemyTeam()
        {

        }

		public string getUserId()
        {
			return this.userId;
        }

		public void setUserId(string value)
        {
			this.userId = value;
        }

		public string getUserDisplayName()
        {
			return this.userDisplayName;
        }

		public void setUserDisplayName(string value)
        {
			this.userDisplayName = value;
        }

		public int getUserOverallLevel()
        {
			return this.userOverallLevel;
        }

		public void setUserOverallLevel(int value)
        {
			this.userOverallLevel = value;
        }

		public int getUserOverallHitPoints()
        {
			return this.userOverallHitPoints;
        }

		public void setUserOverallHitPoints(int value)
        {
			this.userOverallHitPoints = value;
        }

		public string getUserCommand()
        {
			return this.userCommand;
        }

		public void setUserCommand(string value)
        {
			this.userCommand = value;
        }

		/// <summary>
		/// Returns the live dictionary, so callers that add or remove entries change what serialize
		/// writes.
		/// </summary>
		public Dictionary<int, EnemyObject> getEnemyMap()
        {
			return this.enemyMap;
        }

		public void setEnemyMap(Dictionary<int, EnemyObject> value)
        {
			this.enemyMap = value;
        }
		
		/// <summary>
		/// Entries go out in the dictionary's enumeration order, not sorted by key. Readers rebuild
		/// the map by key, so stream order doesn't affect the result.
		/// </summary>
		public override void serialize(BinaryWriter writer){
			base.serialize(writer);
			this.putString(this.userId, writer);
			this.putString(this.userDisplayName, writer);
			writer.Write(this.userOverallLevel);
			writer.Write(this.userOverallHitPoints);
			this.putString(this.userCommand, writer);
			writer.Write(this.enemyMap.Count);
			foreach(KeyValuePair<int, EnemyObject> kvp in this.enemyMap)
			{
				writer.Write(kvp.Key);
				kvp.Value.serialize(writer);
			}
		}

		/// <summary>
		/// Unlike EnemyObject and EventList, this clears its collection before reading, so repeated
		/// calls replace the team. Dictionary.Add throws ArgumentException if the stream holds the
		/// same key twice, leaving the map partly filled.
		/// </summary>
		public override void deserialize(BinaryReader reader){
			base.deserialize(reader);
			// Each string is an Int32 byte count followed by that many UTF-8 bytes, so a userId of
			// "abc" takes 4 + 3 = 7 bytes.
			int lenUserId = reader.ReadInt32();
			this.userId = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(lenUserId));
			int lenUserDisplayName = reader.ReadInt32();
			this.userDisplayName = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(lenUserDisplayName));
			this.userOverallLevel = reader.ReadInt32();
			this.userOverallHitPoints = reader.ReadInt32();
			int lenUserCommand = reader.ReadInt32();
			this.userCommand = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(lenUserCommand));
			int cEnemyMap = reader.ReadInt32();
			this.enemyMap.Clear();
			for(int ind = 0; ind < cEnemyMap; ind++)
			{
				int posCount = reader.ReadInt32();
				EnemyObject temp = new EnemyObject();
				temp.deserialize(reader);
				this.enemyMap.Add(posCount, temp);
			}			
		}

		/// <summary>
		/// Same layout as the BinaryReader overload; each enemy is read through EnemyObject's
		/// BinaryReader2 overload.
		/// </summary>
		public override void deserialize(BinaryReader2 reader){
			base.deserialize(reader);
			int lenUserId = reader.ReadInt32();
			this.userId = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(lenUserId));
			int lenUserDisplayName = reader.ReadInt32();
			this.userDisplayName = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(lenUserDisplayName));
			this.userOverallLevel = reader.ReadInt32();
			this.userOverallHitPoints = reader.ReadInt32();
			int lenUserCommand = reader.ReadInt32();
			this.userCommand = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(lenUserCommand));
			int cEnemyMap = reader.ReadInt32();
			this.enemyMap.Clear();
			for(int ind = 0; ind < cEnemyMap; ind++)
			{
				int posCount = reader.ReadInt32();
				EnemyObject temp = new EnemyObject();
				temp.deserialize(reader);
				this.enemyMap.Add(posCount, temp);
			}			
		}

		public override IContent NewInstance()
        {
			return new EnemyTeam();
        }

		/// <summary>
		/// Joins only the user fields, with no separators, and leaves out enemyMap:
		/// userOverallLevel 12 followed by userOverallHitPoints 300 gives "12300".
		/// </summary>
		public string toString()
        {
			string returnResult = string.Empty;
			returnResult += this.userId;
			returnResult += this.userDisplayName;
			returnResult += this.userOverallLevel;
			returnResult += this.userOverallHitPoints;
			returnResult += this.userCommand;
			return returnResult;
        }

		/// <summary>
		/// Copies the fields and gives each enemy a new EnemyObject under the same key. The map is
		/// cleared first, so the copied enemies replace any already held by this team.
		/// </summary>
		public override void copyFrom(IContent copyTarget)
        {
			if(copyTarget is EnemyTeam)
            {
				EnemyTeam copyObject = (EnemyTeam)copyTarget;
				this.userId = copyObject.getUserId();
				this.userDisplayName = copyObject.getUserDisplayName();
				this.userOverallLevel = copyObject.getUserOverallLevel();
				this.userOverallHitPoints = copyObject.getUserOverallHitPoints();
				this.userCommand = copyObject.getUserCommand();
				this.enemyMap.Clear();
				foreach(KeyValuePair<int, EnemyObject> kvp in copyObject.getEnemyMap())
				{
					EnemyObject newEnemy = new EnemyObject();
					newEnemy.copyFrom(kvp.Value);
					this.enemyMap.Add(kvp.Key, newEnemy);
				}
            }
        }
	}
}

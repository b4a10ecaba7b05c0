/*
 * Carries a user's teams, stored in a map keyed by int, together with a game id, a command string
 * and the fields dummyInt, dummyLong and dummyString, and converts them to and from a binary
 * stream. The wire order differs from BattleResult: userGameId and the team map come before
 * userCommand, followed by dummyInt, dummyLong and dummyString. serialize and both deserialize
 * overloads must keep that order in step. copyFrom clears this map before deep-copying the
 * source's teams.
 */
using System;
using System.IO;
using JsonFx.Json;
using Util;
using System.Text;
using System.Collections.Generic;

using UtilGameMessage = Util.GameMessage;

namespace DataObject
{
    [Serializable]
    public class CardManageRequest : AbstractContent
    {
        /// <summary>
        /// Starts empty, not null, so serialize can write it before setUserCommand runs.
        /// </summary>
        private String userCommand = String.Empty;

        private long userGameId;

        // PlayerTeam position, PlayerTeam
        private Dictionary<int, PlayerTeam> playerTeams = new Dictionary<int, PlayerTeam>();

        /// <summary>
        /// These are written and read like the other fields, and no method in this class uses them
        /// beyond that.
        /// </summary>
        private int dummyInt;
        private long dummyLong;
        private String dummyString = String.Empty;

        public CardManageRequest()
        : base()
        {
        }

        public long getUserGameId()
        {
            return userGameId;
        }

        public void setUserGameId(long value)
        {
            userGameId = value;
        }

        /// <summary>
        /// Returns the live dictionary, so edits made by the caller change what serialize writes.
        /// </summary>
        public Dictionary<int, PlayerTeam> getPlayerTeams()
        {
            return playerTeams;
        }

        public void setPlayerTeams(Dictionary<int, PlayerTeam> value)
        {
            playerTeams = value;
        }

        public String getUserCommand()
        {
            return userCommand;
        }

        public void setUserCommand(String value)
        {
            userCommand = value;
        }

        public int getDummyInt()
        {
            return dummyInt;
        }

        public void setDummyInt(int value)
        {
            dummyInt = value;
        }

        public long getDummyLong()
        {
            return dummyLong;
        }

        public void setDummyLong(long value)
        {
            dummyLong = value;
        }

        public String getDummyString()
        {
            return dummyString;
        }

        public void setDummyString(String value)
        {
            dummyString = value;
        }

        /// <summary>
        /// Layout after the base content: an Int64 userGameId, an Int32 team count, each team as an
        /// Int32 key plus its own fields, the userCommand string, an Int32 dummyInt, an Int64
        /// dummyLong and the dummyString string.
        /// </summary>
        public override void serialize(BinaryWriter writer)
        {
            base.serialize(writer);
            writer.Write(userGameId);
            writer.Write(playerTeams.Count);
            foreach (KeyValuePair<int, PlayerTeam> item in playerTeams)
            {
                writer.Write((int)item.Key);
                item.Value.serialize(writer);
            }

            putString(userCommand, writer);
            writer.Write(dummyInt);
            writer.Write(dummyLong);
            putString(dummyString, writer);
        }

        public override void deserialize(BinaryReader reader)
        {
            base.deserialize(reader);
            userGameId = reader.ReadInt64();

            int playerTeamSize = reader.ReadInt32();
            // The map is cleared first. A repeated key in the stream makes Dictionary.Add throw
            // ArgumentException.
            playerTeams.Clear();
            for (int i = 0; i < playerTeamSize; ++i)
            {
                int key = reader.ReadInt32();
                PlayerTeam value = new PlayerTeam();
                value.deserialize(reader);
                playerTeams.Add(key, value);
            }

            // Strings are read as an Int32 byte length and that many UTF-8 bytes, matching what
            // serialize wrote through putString. A zero length yields an empty string.
            int length = reader.ReadInt32();
            byte[] buf = reader.ReadBytes(length);
            userCommand = Encoding.UTF8.GetString(buf);
            dummyInt = reader.ReadInt32();
            dummyLong = reader.ReadInt64();
            length = reader.ReadInt32();
            buf = reader.ReadBytes(length);
            dummyString = Encoding.UTF8.GetString(buf);
        }

        /// <summary>
        /// Reads the same sequence as the BinaryReader overload, through BinaryReader2; the two
        /// must stay identical.
        /// </summary>
        public override void deserialize(BinaryReader2 reader)
        {
            base.deserialize(reader);
            userGameId = reader.ReadInt64();

            int playerTeamSize = reader.ReadInt32();
            playerTeams.Clear();
            for (int i = 0; i < playerTeamSize; ++i)
            {
                int key = reader.ReadInt32();
                PlayerTeam value = new PlayerTeam();
                value.deserialize(reader);
                playerTeams.Add(key, value);
            }

            int length = reader.ReadInt32();
            byte[] buf = reader.ReadBytes(length);
            userCommand = Encoding.UTF8.GetString(buf);
            dummyInt = reader.ReadInt32();
            dummyLong = reader.ReadInt64();
            length = reader.ReadInt32();
            buf = reader.ReadBytes(length);
            dummyString = Encoding.UTF8.GetString(buf);
        }

        public override IContent NewInstance()
        {
            return new CardManageRequest();
        }

    
		/// <summary>
		/// Concatenates the scalar fields without separators and leaves the team map out. For
		/// example, userGameId 5, userCommand "go", two zeros and an empty dummyString give
		/// "5go00".
		/// </summary>
		public string toString() {
            String ret = String.Empty;

			ret += userGameId ;
			ret += userCommand ;
			ret += dummyInt ;
			ret += dummyLong ;
			ret += dummyString ;

			return ret;
        }

        /// <summary>
        /// Only acts on a CardManageRequest. The existing map is cleared, then teams are copied into
        /// new PlayerTeam objects and added to it.
        /// </summary>
        public override void copyFrom(IContent copyTarget)
        {
            if (copyTarget is CardManageRequest)
            {
                CardManageRequest cmr = (CardManageRequest)copyTarget;
                userGameId = cmr.getUserGameId();
                this.playerTeams.Clear();
                foreach (KeyValuePair<int, PlayerTeam> item in cmr.getPlayerTeams())
                {
                    PlayerTeam i = new PlayerTeam();
                    i.copyFrom(item.Value);
                    this.playerTeams.Add(item.Key, i);
                }
                // Strings are assigned by reference. .NET strings are immutable, so sharing them
                // cannot let one request change the other's text.
                userCommand = cmr.getUserCommand();
                dummyInt = cmr.getDummyInt();
                dummyLong = cmr.getDummyLong();
                dummyString = cmr.getDummyString();
            }
        }
    }
}

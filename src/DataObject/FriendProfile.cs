/*
 * Carries two lists of CharacterLite entries, friendList and applyList, plus a command string and
 * searchGameId, through a binary stream. serialize writes each list as a 32-bit count followed by
 * every entry's own serialized form, then the string and the id. Both deserialize overloads read
 * the same sequence and leave each entry's layout to CharacterLite, so that layout must stay in
 * step on both sides. copyFrom builds fresh CharacterLite copies instead of sharing the source's
 * entries.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DataObject {
	[Serializable]
	public class FriendProfile: AbstractContent {
	
		private List<CharacterLite> friendList = new List<CharacterLite>();
		private List<CharacterLite> applyList = new List<CharacterLite>();
	
		///
		///<summary>
		///for i/o message in string type
		///</summary>
		private string userCommand = string.Empty;
		
		private long searchGameId ;
	
	
		public FriendProfile () {
		}
	
	
		/// <summary>
		/// Returns the live list, not a copy, so a caller who adds or removes entries changes what
		/// serialize will write.
		/// </summary>
		public List<CharacterLite> getFriendList () {
			return friendList;
		}
	
		/// <summary>
		/// Stores the given list by reference. serialize reads its Count directly, so the list set
		/// here must not be null when writing.
		/// </summary>
		public void setFriendList (List<CharacterLite> value) {
			friendList = value;
		}
	
		public List<CharacterLite> getApplyList () {
			return applyList;
		}
	
		public void setApplyList (List<CharacterLite> value) {
			applyList = value;
		}
	
		public string getUserCommand () {
			return userCommand;
		}
	
		public void setUserCommand (string value) {
			userCommand = value;
		}
	
		public long getSearchGameId () {
			return searchGameId;
		}
	
		public void setSearchGameId (long value) {
			searchGameId = value;
		}
	
		public override void serialize (BinaryWriter writer) {
			base.serialize(writer);
			
			// The count goes before the entries so the reader knows how many CharacterLite records
			// to parse. For example, 2 friends are written as the number 2 followed by two
			// records.
			writer.Write(friendList.Count);
			foreach (CharacterLite itemfriendList in friendList) {
				itemfriendList.serialize(writer);
			}
		
			writer.Write(applyList.Count);
			foreach (CharacterLite itemapplyList in applyList) {
				itemapplyList.serialize(writer);
			}
		
			putString(this.userCommand, writer);
			
			writer.Write(searchGameId);
		}
	
	
		public override void deserialize (BinaryReader reader) {
			base.deserialize(reader);
			
			// Entries are appended to whatever friendList already holds, so deserializing into a
			// fresh object yields exactly the streamed entries.
			int friendListSize = reader.ReadInt32();
			for (int friendListIndex=0;friendListIndex<friendListSize;friendListIndex++) {
				CharacterLite itemfriendList = new CharacterLite();
				itemfriendList.deserialize(reader);
				friendList.Add(itemfriendList);
			}
		
			int applyListSize = reader.ReadInt32();
			for (int applyListIndex=0;applyListIndex<applyListSize;applyListIndex++) {
				CharacterLite itemapplyList = new CharacterLite();
				itemapplyList.deserialize(reader);
				applyList.Add(itemapplyList);
			}
		
			int userCommandsize = reader.ReadInt32();
			userCommand = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(userCommandsize));
			searchGameId = reader.ReadInt64();
		}
	
		public override void deserialize (BinaryReader2 reader) {
			base.deserialize(reader);
			
			int friendListSize = reader.ReadInt32();
			for (int friendListIndex=0;friendListIndex<friendListSize;friendListIndex++) {
				CharacterLite itemfriendList = new CharacterLite();
				itemfriendList.deserialize(reader);
				friendList.Add(itemfriendList);
			}
		
			int applyListSize = reader.ReadInt32();
			for (int applyListIndex=0;applyListIndex<applyListSize;applyListIndex++) {
				CharacterLite itemapplyList = new CharacterLite();
				itemapplyList.deserialize(reader);
				applyList.Add(itemapplyList);
			}
		
			int userCommandsize = reader.ReadInt32();
			userCommand = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(userCommandsize));
			searchGameId = reader.ReadInt64();
		}
		
		public override IContent NewInstance () {
			return new FriendProfile();
		}
	
		/// <summary>
		/// Only the command and searchGameId are joined, and both lists are left out, so command
		/// "go" with id 42 gives "go42".
		/// </summary>
		public string toString () {
			string ret = string.Empty;
			
		    ret += this.userCommand;
			 		ret += this.searchGameId;
			return ret;
		}
	
		public override void copyFrom (IContent copyTarget) {
			if (copyTarget is FriendProfile) {
				FriendProfile copyFromVar = (FriendProfile)copyTarget;
				// Each source entry is cloned into a new CharacterLite and appended, so later
				// edits to the source's entries don't reach this object. Any entries already in
				// this object's lists remain in place.
				foreach (CharacterLite itemfriendListcopy in copyFromVar.getFriendList()) {
					CharacterLite charfriendListcopy = new CharacterLite();
					charfriendListcopy.copyFrom(itemfriendListcopy);
					this.friendList.Add(charfriendListcopy);
				}
			
				foreach (CharacterLite itemapplyListcopy in copyFromVar.getApplyList()) {
					CharacterLite charapplyListcopy = new CharacterLite();
					charapplyListcopy.copyFrom(itemapplyListcopy);
					this.applyList.Add(charapplyListcopy);
				}
			
				userCommand = copyFromVar.getUserCommand();
				searchGameId = copyFromVar.getSearchGameId();
			}
		}
	
	}
}

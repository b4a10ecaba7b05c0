/*
 * Holds one story step: an ID, two choice flags, an event value, a diamond requirement, a command
 * string and an ordered list of Chat items. serialize writes the base content, the scalars, a
 * count and then each Chat through its own serialize, and the deserialize overloads read them back
 * in that order, creating one Chat per counted entry. copyFrom rebuilds the chats as new Chat
 * objects copied from the source's.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

namespace DataObject{
	[System.Serializable]
	public class StoryChat : AbstractContent {
		private long storyID;
		/// <summary>
		/// getStoryChatList returns this same list object, so changes a caller makes to it show
		/// here; setting null makes serialize fail when it reads Count.
		/// </summary>
		private List<Chat> storyChatList = new List<Chat>();
		private bool storyHasChoice;
		private bool storyFinalChoice;
		private int storyEventHappen;
		private int storyRequireDiamond;
		private string userCommand = string.Empty;

		public StoryChat(){}

		public long getStoryID() {
			return this.storyID;
		}
		public void setStoryID(long value) {
			this.storyID=value;
		}
		public bool getStoryHasChoice() {
			return this.storyHasChoice;
		}
		public void setStoryHasChoice(bool value) {
			this.storyHasChoice=value;
		}
		public bool getStoryFinalChoice() {
			return this.storyFinalChoice;
		}
		public void setStoryFinalChoice(bool value) {
			this.storyFinalChoice=value;
		}
		public int getStoryEventHappen() {
			return this.storyEventHappen;
		}
		public void setStoryEventHappen(int value) {
			this.storyEventHappen=value;
		}
		public List<Chat> getStoryChatList() {
			return this.storyChatList;
		}
		public void setStoryChatList(List<Chat> value) {
			this.storyChatList=value;
		}
		public int getStoryRequireDiamond() {
			return this.storyRequireDiamond;
		}
		public void setStoryRequireDiamond(int value) {
			this.storyRequireDiamond=value;
		}
		public string getUserCommand() {
			return this.userCommand;
		}
		public void setUserCommand(string value) {
			this.userCommand=value;
		}
		public override void serialize(BinaryWriter writer){
			base.serialize (writer);
			// The ID takes 8 bytes, each bool 1 byte and the event value 4 bytes, ahead of the
			// chat count.
			writer.Write (this.storyID);
			writer.Write (this.storyHasChoice);
			writer.Write (this.storyFinalChoice);
			writer.Write (this.storyEventHappen);
			// The count goes before the items so deserialize knows how many Chat records to read;
			// a count of 0 writes no items.
			writer.Write (this.storyChatList.Count);
			foreach(Chat serializeObj_0 in  this.storyChatList) {
				serializeObj_0.serialize(writer);
			}
			writer.Write (this.storyRequireDiamond);
			putString(this.userCommand,writer);
		}
		public override void deserialize(BinaryReader reader){
			base.deserialize (reader);
			this.storyID = reader.ReadInt64 ();
			this.storyHasChoice = reader.ReadBoolean ();
			this.storyFinalChoice = reader.ReadBoolean ();
			this.storyEventHappen = reader.ReadInt32 ();
			// Each decoded Chat is added to the list this object already holds, so on a fresh
			// instance the list ends with exactly count_0 entries; a count of 0 or less runs no
			// loop.
			int count_0 = reader.ReadInt32 ();
			for (int i_0=0; i_0<count_0; i_0++) {
				Chat newInstance_0 = new Chat ();
				newInstance_0.deserialize (reader);
				this.storyChatList.Add(newInstance_0);
			}
			this.storyRequireDiamond = reader.ReadInt32 ();
			int length_0 = reader.ReadInt32 ();
			this.userCommand = Encoding.UTF8.GetString (reader.ReadBytes (length_0));
		}
		/// <summary>
		/// Same order as the BinaryReader overload; each Chat reads from this same reader,
		/// continuing where the scalars left off.
		/// </summary>
		public override void deserialize(BinaryReader2 reader){
			base.deserialize (reader);
			this.storyID = reader.ReadInt64 ();
			this.storyHasChoice = reader.ReadBoolean ();
			this.storyFinalChoice = reader.ReadBoolean ();
			this.storyEventHappen = reader.ReadInt32 ();
			int count_0 = reader.ReadInt32 ();
			for (int i_0=0; i_0<count_0; i_0++) {
				Chat newInstance_0 = new Chat ();
				newInstance_0.deserialize (reader);
				this.storyChatList.Add(newInstance_0);
			}
			this.storyRequireDiamond = reader.ReadInt32 ();
			int length_0 = reader.ReadInt32 ();
			this.userCommand = Encoding.UTF8.GetString (reader.ReadBytes (length_0));
		}
		public override IContent NewInstance(){
			return new  StoryChat();
		}

		/// <summary>
		/// The chat list is not part of the result; the six scalar values are joined with no
		/// separator, with the bools as "True" or "False".
		/// </summary>
		public string toString(){
			string str= string.Empty;
			str+=this.storyID;
			str+=this.storyHasChoice;
			str+=this.storyFinalChoice;
			str+=this.storyEventHappen;
			str+=this.storyRequireDiamond;
			str+=this.userCommand;
			return str;
		}


		public override void copyFrom (IContent copyTarget){
			if (copyTarget is StoryChat) {
				StoryChat copyObject=(StoryChat)copyTarget;
				this.storyID = copyObject.getStoryID();
				this.storyHasChoice = copyObject.getStoryHasChoice();
				this.storyFinalChoice = copyObject.getStoryFinalChoice();
				this.storyEventHappen = copyObject.getStoryEventHappen();
				// Each source Chat is copied into a new Chat and added to this object's list, so
				// later edits to the source's Chat objects do not show here.
				foreach(Chat copyObjItem_0 in copyObject.getStoryChatList()) {
					Chat newInstance_0 = new Chat();
					newInstance_0.copyFrom (copyObjItem_0);
					this.storyChatList.Add (newInstance_0);
				}
				this.storyRequireDiamond = copyObject.getStoryRequireDiamond();
				this.userCommand = copyObject.getUserCommand();
			}
		}
	}
}

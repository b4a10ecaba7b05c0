/*
 * Holds one story content entry (an ID, an order number, a card number, a text and a background
 * value) with get/set pairs, a binary write, two matching reads, a blank-instance factory and a
 * field copy from another StoryProfile.
 */
using System;
using System.IO;
using System.Text;

namespace DataObject{
	[System.Serializable]
	public class StoryProfile : AbstractContent {
		private int storyId;
		/// <summary>
		/// Unlike the other fields this one is public, so it can be changed directly as well as
		/// through setStoryContentOrder; both paths write the same field.
		/// </summary>
		public int storyContentOrder;
		private int storyCardNo;
		private string storyContent = string.Empty;
		private int storyBackground;

		public StoryProfile(){}

		public int getStoryId() {
			return this.storyId;
		}
		public void setStoryId(int value) {
			this.storyId=value;
		}
		public int getStoryContentOrder() {
			return this.storyContentOrder;
		}
		public void setStoryContentOrder(int value) {
			this.storyContentOrder=value;
		}
		public int getStoryCardNo() {
			return this.storyCardNo;
		}
		public void setStoryCardNo(int value) {
			this.storyCardNo=value;
		}
		public string getStoryContent() {
			return this.storyContent;
		}
		public void setStoryContent(string value) {
			this.storyContent=value;
		}
		public int getStoryBackground() {
			return this.storyBackground;
		}
		public void setStoryBackground(int value) {
			this.storyBackground=value;
		}
		/// <summary>
		/// After the base content come three 4-byte ints, the text, then one more int; deserialize
		/// expects the text as a 32-bit UTF-8 byte count plus the bytes.
		/// </summary>
		public override void serialize(BinaryWriter writer){
			base.serialize (writer);
			writer.Write (this.storyId);
			writer.Write (this.storyContentOrder);
			writer.Write (this.storyCardNo);
			putString(this.storyContent,writer);
			writer.Write (this.storyBackground);
		}
		public override void deserialize(BinaryReader reader){
			base.deserialize (reader);
			this.storyId = reader.ReadInt32 ();
			this.storyContentOrder = reader.ReadInt32 ();
			this.storyCardNo = reader.ReadInt32 ();
			int length_0 = reader.ReadInt32 ();
			this.storyContent = Encoding.UTF8.GetString (reader.ReadBytes (length_0));
			this.storyBackground = reader.ReadInt32 ();
		}
		/// <summary>
		/// Same reads as the BinaryReader overload, in the same order; keep both in step with
		/// serialize.
		/// </summary>
		public override void deserialize(BinaryReader2 reader){
			base.deserialize (reader);
			this.storyId = reader.ReadInt32 ();
			this.storyContentOrder = reader.ReadInt32 ();
			this.storyCardNo = reader.ReadInt32 ();
			int length_0 = reader.ReadInt32 ();
			this.storyContent = Encoding.UTF8.GetString (reader.ReadBytes (length_0));
			this.storyBackground = reader.ReadInt32 ();
		}
		public override IContent NewInstance(){
			return new  StoryProfile();
		}

		/// <summary>
		/// Joins values with no separator: ID 7, order 2, card 15, text "Hi" and background 3 give
		/// "7215Hi3".
		/// </summary>
		public string toString(){
			string str= string.Empty;
			str+=this.storyId;
			str+=this.storyContentOrder;
			str+=this.storyCardNo;
			str+=this.storyContent;
			str+=this.storyBackground;
			return str;
		}


		/// <summary>
		/// Copies the five fields only when copyTarget is a StoryProfile; other types leave this
		/// object unchanged.
		/// </summary>
		public override void copyFrom (IContent copyTarget){
			if (copyTarget is StoryProfile) {
				StoryProfile copyObject=(StoryProfile)copyTarget;
				this.storyId = copyObject.getStoryId();
				this.storyContentOrder = copyObject.getStoryContentOrder();
				this.storyCardNo = copyObject.getStoryCardNo();
				this.storyContent = copyObject.getStoryContent();
				this.storyBackground = copyObject.getStoryBackground();
			}
		}
	}
}

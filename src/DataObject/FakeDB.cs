/*
 * Wraps a single long, fakeID, so it can pass through the same serialize, deserialize, NewInstance
 * and copyFrom flow as the other content types; after the base data it writes just the 8-byte id.
 */
using System.IO;

namespace DataObject {
	public class FakeDB: AbstractContent {
	
		private long fakeID ;
	
		public FakeDB () {
		}
	
	
		public long getFakeID () {
			return fakeID;
		}
	
		public void setFakeID (long value) {
			fakeID = value;
		}
	
		public override void serialize (BinaryWriter writer) {
			base.serialize(writer);
			writer.Write(fakeID);
		}
	
	
		public override void deserialize (BinaryReader reader) {
			base.deserialize(reader);
			fakeID = reader.ReadInt64();
		}
		
		public override IContent NewInstance () {
			return new FakeDB();
		}
	
		public string toString () {
			string ret = string.Empty;
			ret += this.fakeID;
			return ret;
		}
	
		public override void copyFrom (IContent copyTarget) {
			if (copyTarget is FakeDB) {
				FakeDB copyFromVar = (FakeDB)copyTarget;
				fakeID = copyFromVar.getFakeID();
			}
		}
	
	}
}

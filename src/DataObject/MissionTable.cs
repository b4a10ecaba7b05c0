/*
 * Holds a list of MissionSet entries and a command string, and writes them to or reads them from a
 * binary stream after the base class's data. The layout is a 32-bit count, each set's own bytes in
 * list order, then the string as a length-prefixed UTF-8 block. Both deserialize overloads create
 * a MissionSet for each counted entry and let it read its own fields, so this layout depends on
 * MissionSet's. copyFrom adds a fresh MissionSet copy for each source entry.
 */
using UnityEngine;
using System; 
using System.IO;
using System.Text;              
using System.Collections.Generic; 

namespace DataObject
{    
	[System.Serializable]
	public class MissionTable : AbstractContent
	{                                           
		//========================    = MissionTable  = ====================//     
		private List<MissionSet> missionMap = new List<MissionSet>(); 
		private string userCommand = string.Empty ;
                                             
		//=====================   =   Constructor   =   ======================//// 
		public MissionTable()
		{               
		}
                        
		//=============   =   MissionTable   Accessors   =   ===============//// 
		//    对应session             
		public List<MissionSet> getMissionMap()
		{
			return missionMap;
		} 
		public void setMissionMap(List<MissionSet> value)
		{
			missionMap = value;
		} 
		//    userCommand              
		public string getUserCommand()
		{
			return userCommand;
		}
		public void setUserCommand(string value)
		{
			userCommand = value;
		} 
		//======================   =   AbstractContent   Functions   =   =================////                        

		public override void serialize(BinaryWriter writer)
		{   	
			base.serialize(writer);   
										
		    	
		    //For MissionSet             
			writer.Write(missionMap.Count);
            // No index or separator goes between sets. The reader relies on the count alone and on
            // each set consuming exactly its own bytes.
            foreach (MissionSet obj in missionMap)
			{
				obj.serialize(writer);
			}

			putString(userCommand,writer);
		}
		
		public override void deserialize(BinaryReader reader)
		{
			base.deserialize(reader);   		                                
		               

            {
                //Read MissionSet           
				int count = reader.ReadInt32();       
				// A count of zero skips the loop, and so does a negative count, since the
				// condition fails at once.
				for(int i = 0 ; i < count ; i++)
				{
					MissionSet content = new MissionSet();
					content.deserialize(reader);
					missionMap.Add( content );
				}              
			} 					                                                
	        // The command's byte count comes right after the last set's bytes, so it is only found
	        // if every set read exactly what it wrote.
	        Int32 userCommandSize = reader.ReadInt32();      
	        userCommand = Encoding.UTF8.GetString(reader.ReadBytes(userCommandSize));	            
		}                      
		
		public override void	deserialize(BinaryReader2 reader)
		{
			base.deserialize(reader);   		                                
		               

            {
                //Read MissionSet           
				int count = reader.ReadInt32();       
				for(int i = 0 ; i < count ; i++)
				{
					MissionSet content = new MissionSet();
					content.deserialize(reader);
					missionMap.Add( content );
				}              
			} 					                                                
	        Int32 userCommandSize = reader.ReadInt32();      
	        userCommand = Encoding.UTF8.GetString(reader.ReadBytes(userCommandSize));		
		}   
						          
		public override IContent NewInstance()
		{
			return new MissionTable();
		}                                       
		/// <summary>
		/// Only the command string is returned; the sets are not included.
		/// </summary>
		public string toString()           
		{
			string toDebug = string.Empty;
			toDebug += userCommand;
			return toDebug;
		}   
		public override void copyFrom(IContent copyTarget)
		{                                                             
			if((copyTarget is MissionTable))
			{
					MissionTable missionTable = (MissionTable)copyTarget ;
						                                               
                     //--for array       
                   	 foreach (MissionSet Obj in missionTable.getMissionMap()) 
					{                    
						// A new MissionSet per source entry, filled by MissionSet.copyFrom, so the
						// two tables don't share set objects.
						MissionSet newObj = new MissionSet();
		              		newObj.copyFrom(Obj);
						missionMap.Add( newObj );
					}
					userCommand = missionTable.getUserCommand(); 					                                                
			}
		}
	}                   
}                        

//EOF    

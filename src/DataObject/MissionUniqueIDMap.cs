/*
 * Records a 64-bit session ID together with completion, card count, coins, experience and a
 * card-gain string, and carries them through a binary stream after the base class's data.
 * serialize writes the five numbers and then the string. Both deserialize overloads read them back
 * in that order, taking the string as a 32-bit byte count followed by UTF-8 bytes. copyFrom copies
 * every field from another instance of this type, and toString joins them without separators.
 */
using UnityEngine;
using System; 
using System.IO;
using System.Text;              

namespace DataObject
{    
	[System.Serializable]
	public  class MissionUniqueIDMap  : AbstractContent
	{                                           
		//========================    = MissionUniqueIDMap  = ====================//        
		private long SessionUniqueId ;     
		/// <summary>
		/// An int rather than a bool, written and read as four bytes, so any number the caller sets
		/// passes through unchanged.
		/// </summary>
		private int SessionComplete ;     
		private int SessionCardNumber ;   
		private int SessionCoins ;     
		private int SessionExp ;     
		/// <summary>
		/// Free text that nothing here parses; it is read back using the byte count written in
		/// front of it.
		/// </summary>
		private string SessionCardGain = string.Empty ;

		//=====================   =   Constructor   =   ======================//// 
		public MissionUniqueIDMap()
		{         
		}
                        
		//=============   =   MissionUniqueIDMap   Accessors   =   ===============//// 
		//    SessionUniqueId              
		public long getSessionUniqueId()
		{
			return SessionUniqueId;
		}
		public void setSessionUniqueId(long value)
		{
			SessionUniqueId = value;
		} 
		//    SessionComplete              
		public int getSessionComplete()
		{
			return SessionComplete;
		}
		public void setSessionComplete(int value)
		{
			SessionComplete = value;
		} 
		//    SessionCardNumber              
		public int getSessionCardNumber()
		{
			return SessionCardNumber;
		}
		public void setSessionCardNumber(int value)
		{
			SessionCardNumber = value;
		} 
		//    SessionCoins              
		public int getSessionCoins()
		{
			return SessionCoins;
		}
		public void setSessionCoins(int value)
		{
			SessionCoins = value;
		} 
		//    SessionExp              
		public int getSessionExp()
		{
			return SessionExp;
		}
		public void setSessionExp(int value)
		{
			SessionExp = value;
		} 
		//    SessionCardGain              
		public string getSessionCardGain()
		{
			return SessionCardGain;
		}
		public void setSessionCardGain(string value)
		{
			SessionCardGain = value;
		}   
		//======================   =   AbstractContent   Functions   =   =================////                        

		public override void serialize(BinaryWriter writer)
		{   	
			base.serialize(writer);
			                                                                
			// After the base data the layout is 8 bytes of ID, four 4-byte ints, then the string.
			// That puts 24 bytes ahead of the string's length prefix.
			writer.Write(SessionUniqueId); 			                                                 
			writer.Write(SessionComplete);   
			writer.Write(SessionCardNumber); 	
			writer.Write(SessionCoins);  
			writer.Write(SessionExp); 			                                                 
			putString(SessionCardGain,writer);  
		}
		                         
		public override void deserialize(BinaryReader reader)
		{
			base.deserialize(reader);    
			                    
			SessionUniqueId = reader.ReadInt64(); 			                                     
			SessionComplete = reader.ReadInt32(); 			                                     
			SessionCardNumber = reader.ReadInt32(); 			                                     
			SessionCoins = reader.ReadInt32(); 			                                     
			SessionExp = reader.ReadInt32();       
	        // The prefix counts bytes, not characters. A negative count makes ReadBytes throw, and
	        // a stream that ends early yields a shorter string.
	        Int32 SessionCardGainsize = reader.ReadInt32();      
	        SessionCardGain = Encoding.UTF8.GetString(reader.ReadBytes(SessionCardGainsize));	
		}                      
		
		/// <summary>
		/// Same order and widths as the BinaryReader overload, so the two readers have to be
		/// changed together.
		/// </summary>
		public override void	deserialize(BinaryReader2 reader)
		{
			base.deserialize(reader);    
			                    
			SessionUniqueId = reader.ReadInt64(); 			                                     
			SessionComplete = reader.ReadInt32(); 			                                     
			SessionCardNumber = reader.ReadInt32(); 			                                     
			SessionCoins = reader.ReadInt32(); 			                                     
			SessionExp = reader.ReadInt32();       
	        Int32 SessionCardGainsize = reader.ReadInt32();      
	        SessionCardGain = Encoding.UTF8.GetString(reader.ReadBytes(SessionCardGainsize));		
		}   
		          
		public override IContent NewInstance()
		{
			return new MissionUniqueIDMap();
		}                                       
		/// <summary>
		/// No separators: ID 9, complete 1, cards 3, coins 50, exp 20 and an empty gain give
		/// "9135020".
		/// </summary>
		public string toString()           
		{
			string toDebug = string.Empty;
			
			toDebug += SessionUniqueId;
			toDebug += SessionComplete;
			toDebug += SessionCardNumber;
			toDebug += SessionCoins;
			toDebug += SessionExp;
			toDebug += SessionCardGain;

			return toDebug;
		}   
		public override void copyFrom(IContent copyTarget)
		{                                                             
			// Any other content type is ignored and this object keeps its values.
			if((copyTarget is MissionUniqueIDMap))
			{
					MissionUniqueIDMap missionUniqueIDMap = (MissionUniqueIDMap)copyTarget ;
				
					SessionUniqueId = missionUniqueIDMap.getSessionUniqueId();  			                                                   
					SessionComplete = missionUniqueIDMap.getSessionComplete();  
					SessionCardNumber = missionUniqueIDMap.getSessionCardNumber();  	
					SessionCoins = missionUniqueIDMap.getSessionCoins(); 
					SessionExp = missionUniqueIDMap.getSessionExp();  					
					SessionCardGain = missionUniqueIDMap.getSessionCardGain();  			

			}
		}

	}
	                   
	//EOF       
}                        

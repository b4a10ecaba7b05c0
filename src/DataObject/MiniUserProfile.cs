/*
 * Holds one user's name, IP, ID, last-online text and an online flag, and moves them through a
 * binary stream after the base class's own data. serialize writes the four strings through
 * putString and then the flag. Both deserialize overloads read the same fields back in the same
 * order, taking each string as a 32-bit byte count followed by that many UTF-8 bytes. A change to
 * the order or types in one of these three methods must be made in all of them. copyFrom and
 * NewInstance let callers clone or create profiles without knowing the concrete type.
 */
using UnityEngine;
using System; 
using System.IO;
using System.Text;              

namespace DataObject
{    
	[System.Serializable]
	public  class MiniUserProfile  : AbstractContent
	{                                           
		//========================    = MiniUserProfile  = ====================//             
		private bool userIsOnline;   
		/// <summary>
		/// The strings start empty rather than null, so a profile that was never filled still hands
		/// non-null strings to putString and toString.
		/// </summary>
		private string userName = string.Empty;     
		private string userIP = string.Empty ;     
		private string userID = string.Empty;                 
		/// <summary>
		/// The last-online time is kept as free text and nothing here parses or checks it, so
		/// whatever string is set is written and read back unchanged.
		/// </summary>
		private string userlastOnlineTime = string.Empty;   
		
		//=====================   =   Constructor   =   ======================//// 
		public MiniUserProfile()
		{                         
		}
                        
		//=============   =   MiniUserProfile   Accessors   =   ===============//// 
		//    userName              
		public string getUserName()
		{
			return userName;
		}
		public void setUserName(string value)
		{
			userName = value;
		}        
		//    userIP               
		public string getUserIP()
		{
			return userIP;
		}
		public void setUserIP(string value)
		{
			userIP = value;
		} 
		//    userID              
		public string getUserID()
		{
			return userID;
		}
		public void setUserID(string value)
		{
			userID = value;
		} 
		//    lastOnlineTime              
		public string getUserlastOnlineTime()
		{
			return userlastOnlineTime;
		}
		public void setUserlastOnlineTime(string value)
		{
			userlastOnlineTime = value;
		}       
        //    userIsOnline              
        public bool getUserIsOnline()
        {
            return userIsOnline;
        }
        public void setUserIsOnline(bool value)
        {
            userIsOnline = value;
        }
		//======================   =   AbstractContent   Functions   =   =================////                        

		public override void serialize(BinaryWriter writer)
		{   	
			// The base class's data comes first here, and deserialize reads it first too; putting
			// the field writes before this call would shift every later read.
			base.serialize(writer);
			                                             
			putString(userName,writer);
			putString(userIP,writer);
			putString(userID,writer);
			putString(userlastOnlineTime,writer);			                                                
			// BinaryWriter stores a bool as a single byte, which ReadBoolean below consumes.
			writer.Write(userIsOnline);
		}
		                         
		public override void deserialize(BinaryReader reader)
		{
			base.deserialize(reader);    
			                                                                        
            // The prefix counts bytes, not characters, so "abc" gives 3 but non-ASCII letters take
            // several UTF-8 bytes each. A negative count makes ReadBytes throw, and a stream that
            // ends early gives fewer bytes and a shorter string.
            Int32 userNamesize = reader.ReadInt32();      
	        userName = Encoding.UTF8.GetString(reader.ReadBytes(userNamesize));  
	             
			Int32 userIPsize = reader.ReadInt32();      
	        userIP = Encoding.UTF8.GetString(reader.ReadBytes(userIPsize));  
	            
			Int32 userIDsize = reader.ReadInt32();      
	        userID = Encoding.UTF8.GetString(reader.ReadBytes(userIDsize));	        
	            
			Int32 userlastOnlineTimesize = reader.ReadInt32();      
	        userlastOnlineTime = Encoding.UTF8.GetString(reader.ReadBytes(userlastOnlineTimesize));	        
	            
			userIsOnline = reader.ReadBoolean(); 
		}                      
		
		/// <summary>
		/// Same field order and decoding as the BinaryReader overload, for the other reader type,
		/// so the two bodies have to change together.
		/// </summary>
		public override void	deserialize(BinaryReader2 reader)
		{
			base.deserialize(reader);    
			                                                                        
            Int32 userNamesize = reader.ReadInt32();      
	        userName = Encoding.UTF8.GetString(reader.ReadBytes(userNamesize));  
	             
			Int32 userIPsize = reader.ReadInt32();      
	        userIP = Encoding.UTF8.GetString(reader.ReadBytes(userIPsize));  
	            
			Int32 userIDsize = reader.ReadInt32();      
	        userID = Encoding.UTF8.GetString(reader.ReadBytes(userIDsize));	        
	            
			Int32 userlastOnlineTimesize = reader.ReadInt32();      
	        userlastOnlineTime = Encoding.UTF8.GetString(reader.ReadBytes(userlastOnlineTimesize));	        
	            
			userIsOnline = reader.ReadBoolean(); 		
		}   
		          
		public override IContent NewInstance()
		{
			return new MiniUserProfile();
		}                                       
		/// <summary>
		/// C# names are case-sensitive, so this does not override Object.ToString. Values are
		/// joined with no separators: name "ab", IP "1.2", ID "7", an empty time and online true
		/// give "ab1.27True".
		/// </summary>
		public string toString()           
		{
			string toDebug = string.Empty;
			
			toDebug += userName;
			toDebug += userIP;
			toDebug += userID;
			toDebug += userlastOnlineTime;		
			toDebug += userIsOnline;

			return toDebug;
		}   	                                                 
		public override void copyFrom(IContent copyTarget)
		{                                                             
			// Any other content type is ignored, leaving this profile unchanged. Strings are
			// immutable, so sharing them with the source is harmless.
			if((copyTarget is MiniUserProfile))
			{
					MiniUserProfile miniUserProfile = (MiniUserProfile)copyTarget ;
				
					userName = miniUserProfile.getUserName();     
					userIP = miniUserProfile.getUserIP();     
					userID = miniUserProfile.getUserID();                 
					userlastOnlineTime = miniUserProfile.getUserlastOnlineTime();	
					userIsOnline = miniUserProfile.getUserIsOnline();                                  		
			}
		}

	}
	                   
	//EOF       
}                        

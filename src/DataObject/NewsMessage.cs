/*
 * Holds a news text, a command string and a 64-bit message ID, and moves them through a binary
 * stream after the base class's data. The two strings come first, each read back as a 32-bit byte
 * count followed by UTF-8 bytes, then the ID as eight bytes. Both deserialize overloads follow
 * that order. NewsSet relies on each message consuming exactly its own bytes when it reads a list
 * of them.
 */
using UnityEngine;
using System; 
using System.IO;
using System.Text;              

namespace DataObject
{    
	[System.Serializable]
	public  class NewsMessage  : AbstractContent
	{                                           
		//========================    = NewsMessage  = ====================//             
		private string news = string.Empty ; 
		/// <summary>
		/// Opaque text; nothing here interprets it.
		/// </summary>
		private string newsCommand = string.Empty ; 
		private long messageID;

		//=====================   =   Constructor   =   ======================//// 
		public NewsMessage()
		{                
		}
                        
		//=============   =   NewsMessage   Accessors   =   ===============//// 
		//    news              
		public string getNews()
		{
			return news;
		}
		public void setNews(string value)
		{
			news = value;
		} 
		//    newsCommand              
		public string getNewsCommand()
		{
			return newsCommand;
		}
		public void setNewsCommand(string value)
		{
			newsCommand = value;
		}      
		//    messageID              
		public long getMessageID()
		{
			return messageID;
		}
		public void setMessageID(long value)
		{
			messageID = value;
		}  
		//======================   =   AbstractContent   Functions   =   =================////                        

		public override void serialize(BinaryWriter writer)
		{   	
			base.serialize(writer);
			                                             
			putString(news,writer);
			putString(newsCommand,writer);			                                             
			// The ID is written after both strings, so readers must read it last, as eight bytes.
			writer.Write(messageID);
		}
		                         
		public override void deserialize(BinaryReader reader)
		{
			base.deserialize(reader);    
			                                                                        
            // The prefix is a UTF-8 byte count: "hi" is preceded by 2. A negative count makes
            // ReadBytes throw, and an early stream end gives a shorter string.
            Int32 newssize = reader.ReadInt32();      
	        news = Encoding.UTF8.GetString(reader.ReadBytes(newssize));  
	             
			Int32 newsCommandsize = reader.ReadInt32();      
	        newsCommand = Encoding.UTF8.GetString(reader.ReadBytes(newsCommandsize));	        
				                                                            
			messageID = reader.ReadInt64(); 
		}                      
		
		/// <summary>
		/// Mirrors the BinaryReader overload; the two must keep the same order.
		/// </summary>
		public override void	deserialize(BinaryReader2 reader)
		{
			base.deserialize(reader);    
			                                                                        
            Int32 newssize = reader.ReadInt32();      
	        news = Encoding.UTF8.GetString(reader.ReadBytes(newssize));  
	             
			Int32 newsCommandsize = reader.ReadInt32();      
	        newsCommand = Encoding.UTF8.GetString(reader.ReadBytes(newsCommandsize));	        
				                                                            
			messageID = reader.ReadInt64();  		
		}   
		          
		public override IContent NewInstance()
		{
			return new NewsMessage();
		}                                       
		/// <summary>
		/// Fields are joined without separators: news "hi", command "go" and ID 7 give "higo7".
		/// </summary>
		public string toString()           
		{
			string toDebug = string.Empty;
			
			toDebug += news;
			toDebug += newsCommand;
			toDebug += messageID;

			return toDebug;
		}   
		public override void copyFrom(IContent copyTarget)
		{                                                             
			// Any other content type is ignored, leaving this message unchanged.
			if((copyTarget is NewsMessage))
			{
					NewsMessage newsMessage = (NewsMessage)copyTarget ;
				
					news = newsMessage.getNews();  			                                   
					newsCommand = newsMessage.getNewsCommand();  				                                                                       
					messageID = newsMessage.getMessageID(); 			                                   
			}
		}
	}
	                   
	//EOF       
}                        

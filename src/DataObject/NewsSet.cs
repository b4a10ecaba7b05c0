/*
 * Groups NewsMessage objects in a list with a command string and a 64-bit set ID, and writes them
 * to or reads them from a binary stream after the base class's data. The layout is a 32-bit count,
 * each message's own bytes in list order, the command as a length-prefixed UTF-8 string, and the
 * ID as eight bytes. Both deserialize overloads read that same order. copyFrom adds a new
 * NewsMessage copy for each source message.
 */
using UnityEngine;
using System; 
using System.IO;
using System.Text;              
using System.Collections.Generic; 

namespace DataObject
{    
	[System.Serializable]
	public class NewsSet : AbstractContent
	{                                           
		//========================    = NewsSet  = ====================//
		private List<NewsMessage> newsList = new List<NewsMessage>(); 
		private string newsCommand = string.Empty ; 
		private long setID;
                                             
		//=====================   =   Constructor   =   ======================//// 
		public NewsSet()
		{             
		}
                        
		//=============   =   NewsSet   Accessors   =   ===============//// 
		//    newsList             
		public List<NewsMessage> getNewsList()
		{
			return newsList;
		} 
		/// <summary>
		/// The caller's list itself is stored, so the caller's later changes to it show up in this
		/// set.
		/// </summary>
		public void setNewsList(List<NewsMessage> value)
		{
			newsList = value;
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
		//    setId              
		public long getSetID()
		{
			return setID;
		}
		public void setSetID(long value)
		{
			setID = value;
		} 
		//======================   =   AbstractContent   Functions   =   =================////                        

		public override void serialize(BinaryWriter writer)
		{   	
			base.serialize(writer);   
										
		    	
		    //For NewsMessage             
			writer.Write(newsList.Count);
            // Messages follow the count with nothing between them, so the reader finds each
            // boundary only by each message reading exactly what it wrote.
            foreach (NewsMessage obj in newsList)
			{
				obj.serialize(writer);
			}

			putString(newsCommand,writer);			                                             
			// The ID comes after the command string and is read last as eight bytes.
			writer.Write(setID);

		}
		
		public override void deserialize(BinaryReader reader)
		{
			base.deserialize(reader);   		                                
		               

            {
                //Read NewsMessage           
				int count = reader.ReadInt32();       
				// A zero or negative count skips the loop and no messages are read.
				for(int i = 0 ; i < count ; i++)
				{
					NewsMessage content = new NewsMessage();
					content.deserialize(reader);
					newsList.Add( content );
				}              
			} 					                                                
	        Int32 newsCommandsize = reader.ReadInt32();      
	        newsCommand = Encoding.UTF8.GetString(reader.ReadBytes(newsCommandsize));	                                                            
			// Reads the ID's eight bytes; the ID is only found correctly if all earlier reads
			// lined up.
			setID = reader.ReadInt64();
		}                      
		
		public override void	deserialize(BinaryReader2 reader)
		{
			base.deserialize(reader);   		                                
		               

            {
                //Read NewsMessage           
				int count = reader.ReadInt32();       
				for(int i = 0 ; i < count ; i++)
				{
					NewsMessage content = new NewsMessage();
					content.deserialize(reader);
					newsList.Add( content );
				}              
			} 					                                                
	        Int32 newsCommandsize = reader.ReadInt32();      
	        newsCommand = Encoding.UTF8.GetString(reader.ReadBytes(newsCommandsize));	                                                            
			setID = reader.ReadInt64(); 	
		}   
						          
		public override IContent NewInstance()
		{
			return new NewsSet();
		}                           
		/// <summary>
		/// Only the command and ID are joined, and the messages are left out: "go" and 12 give
		/// "go12".
		/// </summary>
		public string toString()           
		{
			string toDebug = string.Empty;
			toDebug += newsCommand;
			toDebug += setID;
			return toDebug;
		}   
		public override void copyFrom(IContent copyTarget)
		{                                                             
			if((copyTarget is NewsSet))
			{
					NewsSet newsSet = (NewsSet)copyTarget ;
						                                               
                     //--for array       
                   	 foreach (NewsMessage Obj in newsSet.getNewsList()) 
					{                    
						// Each source message is copied into a new NewsMessage, so the two sets
						// don't share message objects.
						NewsMessage newObj = new NewsMessage();
		              		newObj.copyFrom(Obj);
						newsList.Add( newObj );
					}
					newsCommand = newsSet.getNewsCommand(); 
					setID = newsSet.getSetID();  					                                                
			}
		}
	}                   
}                        

//EOF    

/*
 * Describes one mission entry and carries it through a binary stream after the base class's data.
 * The entry holds IDs, two titles, a map of MissionSession objects, background and music numbers,
 * enemy and boss levels, cost and reward numbers, and a command string. serialize writes the
 * fields in a fixed order and nests each MissionSession's own bytes inside the map section. Both
 * deserialize overloads read that same order back, so an added field has to go into serialize,
 * both readers and copyFrom at the same position. copyFrom builds a new MissionSession for each
 * map entry instead of sharing the source's, and toString gives a separator-free dump of the
 * scalar fields.
 */
using UnityEngine;
using System; 
using System.IO;
using System.Text;              
using System.Collections.Generic; 

namespace DataObject
{    
	[System.Serializable]
	public  class MissionSet  : AbstractContent
	{                                           
		//========================    = MissionSet  = ====================//             
		private long missionUniqueSessionId ;                              
		private int missionRegion ; 
		/// <summary>
		/// A plain int, separate from the MissionSession objects held in missionMap. The
		/// deserialize loops declare a local with this same name.
		/// </summary>
		private int missionSession ;   
		private int missionId ;          
		private string missionTitle = string.Empty ; 
		private string sessionTitle = string.Empty ; 
		private int subBattle ;
		/// <summary>
		/// Keyed by int, and each value is a full MissionSession with its own enemy maps, so this
		/// is the deepest nesting in the set's stream. Keys are written with their sessions, so
		/// enumeration order does not matter when reading back.
		/// </summary>
		private Dictionary<int, MissionSession> missionMap = new Dictionary<int, MissionSession>();
		private int missionBackground ; 
		private int missionBattleMusic ; 
		private int missionBossBattleMusic ; 
		/// <summary>
		/// Takes one byte in the stream and sits between the music numbers and energyCost, where
		/// the neighbouring fields take four bytes each.
		/// </summary>
		private bool hasFinish ;                                                     
		private int energyCost ; 
		/// <summary>
		/// The rank is text, so it uses the length-prefixed string layout in the middle of the
		/// integer block.
		/// </summary>
		private string missionRank = string.Empty ; 
		/// <summary>
		/// Nothing here checks that minEnemyLv is at most maxEnemyLv; both are stored and sent as
		/// given.
		/// </summary>
		private int minEnemyLv ; 
		private int maxEnemyLv ; 
		private int boss1Lv ; 
		private int boss2Lv ; 
		private int randomPool ;   
		/// <summary>
		/// Carried as opaque text and written after randomPool, the last string in the layout.
		/// </summary>
		private string userCommand = string.Empty ; 
		private int requiredMissionState ; 
		private int missionHasStory ; 
		private int missionGiveCoins ; 
		private int missionGiveDiamond ;

		//=====================   =   Constructor   =   ======================//// 
		public MissionSet()
		{               
		}
                        
		//=============   =   MissionSet   Accessors   =   ===============//// 
		//    missionUniqueSessionId              
		public long getMissionUniqueSessionId()
		{
			return missionUniqueSessionId;
		}
		public void setMissionUniqueSessionId(long value)
		{
			missionUniqueSessionId = value;
		} 
		//    missionRegion              
		public int getMissionRegion()
		{
			return missionRegion;
		}
		public void setMissionRegion(int value)
		{
			missionRegion = value;
		} 
		//    根據此編號開啟Session        
		public int getMissionSession()
		{
			return missionSession;
		}
		public void setMissionSession(int value)
		{
			missionSession = value;
		} 
		//    missionId              
		public int getMissionId()
		{
			return missionId;
		}
		public void setMissionId(int value)
		{
			missionId = value;
		} 
		//    missionTitle              
		public string getMissionTitle()
		{
			return missionTitle;
		}
		public void setMissionTitle(string value)
		{
			missionTitle = value;
		}  
		//    sessionTitle              
		public string getSessionTitle()
		{
			return sessionTitle;
		}
		public void setSessionTitle(string value)
		{
			sessionTitle = value;
		}   
		//    subBattle              
		public int getSubBattle()
		{
			return subBattle;
		}
		public void setSubBattle(int value)
		{
			subBattle = value;
		}    
		//    missionMap              
		public Dictionary<int, MissionSession> getMissionMap()
		{
			return missionMap;
		}
		/// <summary>
		/// The caller's dictionary itself is stored, so the caller's later edits show up here. A
		/// null would make serialize, deserialize and another set's copyFrom throw when they touch
		/// the map.
		/// </summary>
		public void setMissionMap(Dictionary<int, MissionSession> value)
		{
			missionMap = value;
		}
		//    missionBackground              
		public int getMissionBackground()
		{
			return missionBackground;
		}
		public void setMissionBackground(int value)
		{
			missionBackground = value;
		} 
		//    missionBattleMusic              
		public int getMissionBattleMusic()
		{
			return missionBattleMusic;
		}
		public void setMissionBattleMusic(int value)
		{
			missionBattleMusic = value;
		} 
		//    missionBossBattleMusic              
		public int getMissionBossBattleMusic()
		{
			return missionBossBattleMusic;
		}
		public void setMissionBossBattleMusic(int value)
		{
			missionBossBattleMusic = value;
		} 
		//    hasFinish              
		public bool getHasFinish()
		{
			return hasFinish;
		}
		public void setHasFinish(bool value)
		{
			hasFinish = value;
		}     

		//    energyCost              
		public int getEnergyCost()
		{
			return energyCost;
		}
		public void setEnergyCost(int value)
		{
			energyCost = value;
		} 
		//    missionRank              
		public string getMissionRank()
		{
			return missionRank;
		}
		public void setMissionRank(string value)
		{
			missionRank = value;
		}      
		//    minEnemyLv              
		public int getMinEnemyLv()
		{
			return minEnemyLv;
		}
		public void setMinEnemyLv(int value)
		{
			minEnemyLv = value;
		} 
		//    maxEnemyLv              
		public int getMaxEnemyLv()
		{
			return maxEnemyLv;
		}
		public void setMaxEnemyLv(int value)
		{
			maxEnemyLv = value;
		}
		//    boss1Lv              
		public int getBoss1Lv()
		{
			return boss1Lv;
		}
		public void setBoss1Lv(int value)
		{
			boss1Lv = value;
		} 
		//    boss2Lv              
		public int getBoss2Lv()
		{
			return boss2Lv;
		}
		public void setBoss2Lv(int value)
		{
			boss2Lv = value;
		} 
		//    randomPool              
		public int getRandomPool()
		{
			return randomPool;
		}
		public void setRandomPool(int value)
		{
			randomPool = value;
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
        //    requiredMissionState              
        public int getRequiredMissionState()
        {
            return requiredMissionState;
        }
        public void setRequiredMissionState(int value)
        {
            requiredMissionState = value;
        } 
        //    missionHasStory              
        public int getMissionHasStory()
        {
            return missionHasStory;
        }
        public void setMissionHasStory(int value)
        {
            missionHasStory = value;
        } 
		//    missionGiveCoins              
		public int getMissionGiveCoins()
		{
			return missionGiveCoins;
		}
		public void setMissionGiveCoins(int value)
		{
			missionGiveCoins = value;
		}  
		//    missionGiveDiamond              
		public int getMissionGiveDiamond()
		{
			return missionGiveDiamond;
		}
		public void setMissionGiveDiamond(int value)
		{
			missionGiveDiamond = value;
		} 
		//======================   =   AbstractContent   Functions   =   =================////                        

		public override void serialize(BinaryWriter writer)
		{   	
			// The base class's data goes first, matching the base.deserialize call that starts
			// both readers.
			base.serialize(writer);     
			                                                                 
			writer.Write(missionUniqueSessionId); 			                                   
			writer.Write(missionRegion);  
			writer.Write(missionSession);    
			writer.Write(missionId);   
			putString(missionTitle,writer);               
			putString(sessionTitle,writer);               
			writer.Write(subBattle);
			                                 
            // Map section: a 4-byte count, then per entry a 4-byte key and the session's own
            // bytes. One session under key 2 gives count 1, key 2, then that session's payload,
            // including its enemy maps.
            writer.Write(missionMap.Count);
            foreach ( KeyValuePair<int , MissionSession> pair in missionMap )
			{
				writer.Write(pair.Key); 

					pair.Value.serialize(writer);  
				
			}

			writer.Write(missionBackground); 			                                                 
			writer.Write(missionBattleMusic);  
			writer.Write(missionBossBattleMusic);    
		   	// One byte for the flag, read back by ReadBoolean in the same position.
		   	writer.Write(hasFinish);                                           

			writer.Write(energyCost); 			                                                 
			// Rank goes through putString, so the readers expect a byte count and UTF-8 bytes
			// here, not an int.
			putString(missionRank,writer);  
			writer.Write(minEnemyLv);    
			writer.Write(maxEnemyLv);   	
			writer.Write(boss1Lv);  
			writer.Write(boss2Lv); 			                                                 
			writer.Write(randomPool); 
			putString(userCommand,writer);                                                 
		   	writer.Write(requiredMissionState);  
			writer.Write(missionHasStory);    
			writer.Write(missionGiveCoins);   	
			// This is the last field. When sets sit one after another in a MissionTable stream,
			// the next read belongs to the following set.
			writer.Write(missionGiveDiamond);	
		}
		                         
		public override void deserialize(BinaryReader reader)
		{
			base.deserialize(reader);     
			                                   
			// Reads eight bytes, matching the long written first; every later read depends on this
			// width.
			missionUniqueSessionId = reader.ReadInt64(); 			                                   
			missionRegion = reader.ReadInt32(); 	
			missionSession = reader.ReadInt32(); 	
			missionId = reader.ReadInt32(); 
	        // The prefix counts UTF-8 bytes. A negative count makes ReadBytes throw, and a count
	        // past the end of the stream gives fewer bytes, after which the following reads fail
	        // or misread.
	        Int32 missionTitlesize = reader.ReadInt32();      
	        missionTitle = Encoding.UTF8.GetString(reader.ReadBytes(missionTitlesize));	              
	        Int32 sessionTitlesize = reader.ReadInt32();      
	        sessionTitle = Encoding.UTF8.GetString(reader.ReadBytes(sessionTitlesize));	        
			subBattle = reader.ReadInt32();

			         
		   //--for MissionSession            
            Int32 missionMapCount = reader.ReadInt32();  
                  
            // Clearing first means a reused instance holds only the stream's sessions afterwards.
            missionMap.Clear();
			for(int i = 0 ; i < missionMapCount ; i++)
			{                      
				int missionMapIdx = reader.ReadInt32();        

					// Inside this loop the name denotes this new local object; the int field with
					// the same name was already read earlier in this method.
					MissionSession missionSession = new MissionSession();
					missionSession.deserialize(reader);  
					// Dictionary.Add throws if the stream repeats a key, stopping the read partway
					// through this set.
					missionMap.Add(missionMapIdx ,missionSession);
				                         
				
			} 
			                                   
			missionBackground = reader.ReadInt32(); 			                                     
			missionBattleMusic = reader.ReadInt32(); 			                                     
			missionBossBattleMusic = reader.ReadInt32(); 
			// One byte, matching the single-byte bool that serialize writes.
			hasFinish = reader.ReadBoolean();                                         

			                                     
			energyCost = reader.ReadInt32(); 
	        Int32 missionRanksize = reader.ReadInt32();      
	        missionRank = Encoding.UTF8.GetString(reader.ReadBytes(missionRanksize));	                                     
			minEnemyLv = reader.ReadInt32(); 			                                     
			maxEnemyLv = reader.ReadInt32(); 			                                     
			boss1Lv = reader.ReadInt32(); 			                                     
			boss2Lv = reader.ReadInt32(); 			                                     
			randomPool = reader.ReadInt32();      
	        Int32 userCommandSize = reader.ReadInt32();      
	        userCommand = Encoding.UTF8.GetString(reader.ReadBytes(userCommandSize));	                                     
			requiredMissionState = reader.ReadInt32(); 			                                     
			missionHasStory = reader.ReadInt32(); 			                                     
			missionGiveCoins = reader.ReadInt32(); 			                                     
			missionGiveDiamond = reader.ReadInt32(); 	
		}                      
		
		/// <summary>
		/// Same order as the BinaryReader overload. The nested sessions are handed this
		/// BinaryReader2 as well, so every level reads with the same reader type.
		/// </summary>
		public override void	deserialize(BinaryReader2 reader)
		{
			base.deserialize(reader);     
			                                   
			missionUniqueSessionId = reader.ReadInt64(); 			                                   
			missionRegion = reader.ReadInt32(); 	
			missionSession = reader.ReadInt32(); 	
			missionId = reader.ReadInt32(); 
	        Int32 missionTitlesize = reader.ReadInt32();      
	        missionTitle = Encoding.UTF8.GetString(reader.ReadBytes(missionTitlesize));	              
	        Int32 sessionTitlesize = reader.ReadInt32();      
	        sessionTitle = Encoding.UTF8.GetString(reader.ReadBytes(sessionTitlesize));	        
			subBattle = reader.ReadInt32();

			         
		   //--for MissionSession            
            Int32 missionMapCount = reader.ReadInt32();  
                  
            missionMap.Clear();
			for(int i = 0 ; i < missionMapCount ; i++)
			{                      
				int missionMapIdx = reader.ReadInt32();        

					MissionSession missionSession = new MissionSession();
					missionSession.deserialize(reader);  
					missionMap.Add(missionMapIdx ,missionSession);
				                         
				
			} 
			                                   
			missionBackground = reader.ReadInt32(); 			                                     
			missionBattleMusic = reader.ReadInt32(); 			                                     
			missionBossBattleMusic = reader.ReadInt32(); 
			hasFinish = reader.ReadBoolean();                                         

			                                     
			energyCost = reader.ReadInt32(); 
	        Int32 missionRanksize = reader.ReadInt32();      
	        missionRank = Encoding.UTF8.GetString(reader.ReadBytes(missionRanksize));	                                     
			minEnemyLv = reader.ReadInt32(); 			                                     
			maxEnemyLv = reader.ReadInt32(); 			                                     
			boss1Lv = reader.ReadInt32(); 			                                     
			boss2Lv = reader.ReadInt32(); 			                                     
			randomPool = reader.ReadInt32();      
	        Int32 userCommandSize = reader.ReadInt32();      
	        userCommand = Encoding.UTF8.GetString(reader.ReadBytes(userCommandSize));	                                     
			requiredMissionState = reader.ReadInt32(); 			                                     
			missionHasStory = reader.ReadInt32(); 			                                     
			missionGiveCoins = reader.ReadInt32(); 			                                     
			missionGiveDiamond = reader.ReadInt32(); 		
		}   
		          
		public override IContent NewInstance()
		{
			return new MissionSet();
		}                                       
		/// <summary>
		/// Scalars are joined with no separators and missionMap is skipped. Unique ID 10, region 1,
		/// session 2 and mission 5 start the result as "10125", so neighbouring numbers can't be
		/// told apart.
		/// </summary>
		public string toString()           
		{
			string toDebug = string.Empty;
			
			toDebug += missionUniqueSessionId;
			toDebug += missionRegion;
			toDebug += missionSession;
			toDebug += missionId;
			toDebug += missionTitle;
			toDebug += sessionTitle;
			toDebug += subBattle;
			toDebug += missionBackground;
			toDebug += missionBattleMusic;
			toDebug += missionBossBattleMusic;
			toDebug += hasFinish;
			toDebug += energyCost;
			toDebug += missionRank;
			toDebug += minEnemyLv;
			toDebug += maxEnemyLv;
			toDebug += boss1Lv;
			toDebug += boss2Lv;
			toDebug += randomPool;
			toDebug += userCommand;
			toDebug += requiredMissionState;
			toDebug += missionHasStory;
			toDebug += missionGiveCoins;
			toDebug += missionGiveDiamond;

			return toDebug;
		}   
		public override void copyFrom(IContent copyTarget)
		{                                                             
			// Any other content type is ignored and leaves this set unchanged.
			if((copyTarget is MissionSet))
			{
					MissionSet missionSet = (MissionSet)copyTarget ;
				
					missionUniqueSessionId = missionSet.getMissionUniqueSessionId();  			                                                   
					missionRegion = missionSet.getMissionRegion();  
					missionSession = missionSet.getMissionSession();  					
					missionId = missionSet.getMissionId();  
					missionTitle = missionSet.getMissionTitle();  					
					sessionTitle = missionSet.getSessionTitle();  					
					subBattle = missionSet.getSubBattle(); 
                     //--for MissionSession       
                   	 var sourceMap = new List<KeyValuePair<int , MissionSession>>(missionSet.getMissionMap());
                   	 missionMap.Clear();
                   	 foreach ( KeyValuePair<int , MissionSession> obj in sourceMap) 
					{                    
						// Each entry gets its own MissionSession filled by
						// MissionSession.copyFrom, which in turn builds new EnemyObject instances,
						// so the copy shares no sessions or enemies with the source.
						var chainContent = new MissionSession();
		              		chainContent.copyFrom(obj.Value);
						missionMap.Add(obj.Key , chainContent);
					} 					                                                   
					missionBackground = missionSet.getMissionBackground();  
					missionBattleMusic = missionSet.getMissionBattleMusic();  
					missionBossBattleMusic = missionSet.getMissionBossBattleMusic();  
					hasFinish = missionSet.getHasFinish();  					                                                   
					energyCost = missionSet.getEnergyCost();  
					missionRank = missionSet.getMissionRank();  
					minEnemyLv = missionSet.getMinEnemyLv();  
					maxEnemyLv = missionSet.getMaxEnemyLv();  
					boss1Lv = missionSet.getBoss1Lv();  
					boss2Lv = missionSet.getBoss2Lv();  
					randomPool = missionSet.getRandomPool();  
					userCommand = missionSet.getUserCommand();  					                                                   
					requiredMissionState = missionSet.getRequiredMissionState();  
					missionHasStory = missionSet.getMissionHasStory();  
					missionGiveCoins = missionSet.getMissionGiveCoins();  
					missionGiveDiamond = missionSet.getMissionGiveDiamond();  
			}
		}

	}
	                   
	//EOF       
}                        

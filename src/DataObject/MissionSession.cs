/*
 * Describes one session as a number, two int-keyed maps of EnemyObject (enemyMap and boss), a flag
 * and a layout type, and writes them to or reads them from a binary stream after the base class's
 * data. Each map is stored as a 32-bit count followed by key and enemy pairs, and each enemy
 * writes and reads its own bytes, so EnemyObject payloads sit nested inside this one. Deserialize
 * empties each map before filling it with new enemies, and copyFrom builds new enemies too, so
 * neither path leaves two sessions holding the same EnemyObject instances.
 */
using UnityEngine;
using System; 
using System.IO;
using System.Collections.Generic; 

namespace DataObject
{    
	[System.Serializable]
	public  class MissionSession  : AbstractContent
	{                                           
		//========================    = MissionSession  = ====================//       
		private int sessionNumber ;
		/// <summary>
		/// Each key is written beside its enemy and read back with it, so the keys survive a round
		/// trip whatever order the dictionary yields its pairs in.
		/// </summary>
		private Dictionary<int , EnemyObject> enemyMap = new Dictionary<int, EnemyObject>();
		/// <summary>
		/// Same layout and handling as enemyMap. The isBoss flag is stored on its own, and nothing
		/// here ties it to whether this map has entries.
		/// </summary>
		private Dictionary<int , EnemyObject> boss = new Dictionary<int, EnemyObject>();
		private bool isBoss ;
		private int layoutType;

		//=====================   =   Constructor   =   ======================//// 
		public MissionSession()
		{     
		}
                        
		//=============   =   MissionSession   Accessors   =   ===============//// 
		//    sessionNumber              
		public int getSessionNumber()
		{
			return sessionNumber;
		}
		public void setSessionNumber(int value)
		{
			sessionNumber = value;
		} 
		//    enemyMap              
		public Dictionary<int , EnemyObject> getEnemyMap()
		{
			return enemyMap;
		}
		/// <summary>
		/// The given dictionary itself is stored, so later changes the caller makes to it show up
		/// in this session.
		/// </summary>
		public void setEnemyMap(Dictionary<int , EnemyObject> value)
		{
			enemyMap = value;
		} 
		//    boss              
		public Dictionary<int , EnemyObject> getBoss()
		{
			return boss;
		}
		public void setBoss(Dictionary<int , EnemyObject> value)
		{
			boss = value;
		} 
		//    isBoss              
		public bool getIsBoss()
		{
			return isBoss;
		}
		public void setIsBoss(bool value)
		{
			isBoss = value;
		}           
		//    layoutType           
		public int getLayoutType()
		{
			return layoutType;
		}
		public void setLayoutType(int value)
		{
			layoutType = value;
		}         
		//======================   =   AbstractContent   Functions   =   =================////                        

		public override void serialize(BinaryWriter writer)
		{   	
			base.serialize(writer);
			                                                                       
            writer.Write(sessionNumber);
            
            // Each map is laid out as a 4-byte count, then per entry a 4-byte key and the enemy's
            // own bytes. Two enemies under keys 1 and 4 give: count 2, key 1, enemy, key 4, enemy.
            writer.Write(enemyMap.Count);
            foreach ( KeyValuePair<int , EnemyObject> pair in enemyMap )
			{
				writer.Write(pair.Key); 

					// The enemy writes itself here, so a null value in the map would throw at this
					// point.
					pair.Value.serialize(writer);  
				
			}

			             
            writer.Write(boss.Count);
            foreach ( KeyValuePair<int , EnemyObject> pair in boss )
			{
				writer.Write(pair.Key); 

					pair.Value.serialize(writer);  
				
			}

			                                             
			writer.Write(isBoss);			                                                 
			writer.Write(layoutType);		
		}
		                         
		public override void deserialize(BinaryReader reader)
		{
			base.deserialize(reader);    
			                                     
            sessionNumber = reader.ReadInt32(); 

			         
		   //--for Enemy            
            int enemyMapCount = reader.ReadInt32();  
                  
            // Clearing first means a reused instance ends up with exactly the stream's entries
            // rather than a mix of old and new ones.
            enemyMap.Clear();
			for(int i = 0 ; i < enemyMapCount ; i++)
			{                      
				int enemyMapIdx = reader.ReadInt32();        

					EnemyObject enemy = new EnemyObject();
					enemy.deserialize(reader);  
					// Dictionary.Add throws ArgumentException if the stream repeats a key, which
					// leaves the reader partway through this object.
					enemyMap.Add(enemyMapIdx ,enemy);
				                         
				
			}

			             
		   //--for Enemy            
            int enemyMapCount1 = reader.ReadInt32();  
                  
            boss.Clear();
			for(int i = 0 ; i < enemyMapCount1 ; i++)
			{                      
				int enemyMapIdx = reader.ReadInt32();        

					EnemyObject enemy = new EnemyObject();
					enemy.deserialize(reader);  
					boss.Add(enemyMapIdx ,enemy);
				                         
				
			}

			                                     
			isBoss = reader.ReadBoolean(); 			                                     
			layoutType = reader.ReadInt32(); 	
		}                      
		
		/// <summary>
		/// Mirrors the BinaryReader overload step for step. The nested enemies are handed the same
		/// BinaryReader2, so their matching overload does the reading.
		/// </summary>
		public override void	deserialize(BinaryReader2 reader)
		{
			base.deserialize(reader);    
			                                     
            sessionNumber = reader.ReadInt32(); 

			         
		   //--for Enemy            
            int enemyMapCount = reader.ReadInt32();  
                  
            enemyMap.Clear();
			for(int i = 0 ; i < enemyMapCount ; i++)
			{                      
				int enemyMapIdx = reader.ReadInt32();        

					EnemyObject enemy = new EnemyObject();
					enemy.deserialize(reader);  
					enemyMap.Add(enemyMapIdx ,enemy);
				                         
				
			}

			             
		   //--for Enemy            
            int enemyMapCount1 = reader.ReadInt32();  
                  
            boss.Clear();
			for(int i = 0 ; i < enemyMapCount1 ; i++)
			{                      
				int enemyMapIdx = reader.ReadInt32();        

					EnemyObject enemy = new EnemyObject();
					enemy.deserialize(reader);  
					boss.Add(enemyMapIdx ,enemy);
				                         
				
			}

			                                     
			isBoss = reader.ReadBoolean(); 			                                     
			layoutType = reader.ReadInt32(); 		
		}   
		          
		public override IContent NewInstance()
		{
			return new MissionSession();
		}                                       
		/// <summary>
		/// Only the three scalar fields are joined, with no separators, and the enemy maps are left
		/// out: session 3, isBoss true and layout 2 give "3True2".
		/// </summary>
		public string toString()           
		{
			string toDebug = string.Empty;
			
			toDebug += sessionNumber;
			toDebug += isBoss;
			toDebug += layoutType;

			return toDebug;
		}   
		public override void copyFrom(IContent copyTarget)
		{                                                             
			// The current maps are cleared first, so they hold only the source's entries afterwards.
			// Each entry gets a new EnemyObject, so the
			// two sessions do not share enemy objects.
			if((copyTarget is MissionSession))
			{
					MissionSession missionSession = (MissionSession)copyTarget ;
				
					sessionNumber = missionSession.getSessionNumber();                                                   
                     //--for Enemy       
                     enemyMap.Clear();
                   	 foreach ( KeyValuePair<int , EnemyObject> obj in missionSession.getEnemyMap()) 
					{                    
						var chainContent = new EnemyObject();
		              		chainContent.copyFrom(obj.Value);
						enemyMap.Add(obj.Key , chainContent);
					}
                     //--for Enemy       
                     boss.Clear();
                   	 foreach ( KeyValuePair<int , EnemyObject> obj in missionSession.getBoss()) 
					{                    
						var chainContent = new EnemyObject();
		              		chainContent.copyFrom(obj.Value);
						boss.Add(obj.Key , chainContent);
					}

					isBoss = missionSession.getIsBoss();  					                                                   
					layoutType = missionSession.getLayoutType();  
			}
		}

	}
	                   
	//EOF       
}                        

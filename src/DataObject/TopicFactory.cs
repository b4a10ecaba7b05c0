/*
 * Keeps a static map from topic codes to prototype content objects, filled once by the static
 * constructor.
 */
using System.Collections.Generic;

namespace DataObject{
	public class TopicFactory {

		public const long TOURNAMENTMASSAGE_REQUEST=1001L;
		public const long TOURNAMENTMASSAGE_REQUEST_REPLY=1002L;
		public const long GAMEUSERSTATISTICS_REQUEST=1011L;
		public const long ERROR_MESSAGE_LOG=3333L;

		public static Dictionary<long,IContent> factoryMap=new Dictionary<long,IContent>();

		/// <summary>
		/// Codes 1001 and 1002 each get their own TournamentMessage; a repeated key here would make
		/// Dictionary.Add throw.
		/// </summary>
		static TopicFactory () {
			factoryMap.Add(1L,new TopicResolution());
			factoryMap.Add(TOURNAMENTMASSAGE_REQUEST,new TournamentMessage());
			factoryMap.Add(TOURNAMENTMASSAGE_REQUEST_REPLY,new TournamentMessage());
			factoryMap.Add(GAMEUSERSTATISTICS_REQUEST,new GameUserStatistics());
		}
	}
}

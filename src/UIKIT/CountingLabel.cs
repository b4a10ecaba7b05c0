/*
 * Holds the state for a counting label: current and end values, frame and step counters, a queue
 * of ints, a counting flag, and format, prefix and postfix strings.
 */
using System.Collections;
using System.Collections.Generic;
using XmlDataManager;
using PublicDefine;
using UnityEngine;


namespace UIKIT
{
	public class CountingLabel : MonoBehaviour
	{
		public int							currentValue	= 0;
		public int							endValue		= 0;
		public int							currentFrame	= 0;
		public int							delta			= 0;
		public Queue<int>					countList		= new Queue<int>();
		public bool							isCounting		= false;
		public string						currentFormat	= null;
		public string						prefix = null;
		public string						postfix = null;
	}
}

/*
 * Concrete, serializable record type built from the priority-level base.
 */
using System;

namespace testing.Business {
	[Serializable]
	public class PriorityLevelRecord : BasePriorityLevelRecord
	{
		public PriorityLevelRecord() : base() {}
	}
	

}

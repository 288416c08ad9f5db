/*
 * Concrete priority-level record that adds only a public parameterless constructor to its base.
 */
using System;

namespace velnelio.Business {
	[Serializable]
	public class PriorityLevelRecord : BasePriorityLevelRecord
	{
		public PriorityLevelRecord() : base() {}
	}
	

}

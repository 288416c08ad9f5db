/*
 * Concrete status record that adds only a public parameterless constructor to its base.
 */
using System;

namespace velnelio.Business {
	[Serializable]
	public class StatusRecord : BaseStatusRecord
	{
		public StatusRecord() : base() {}
	}
	

}

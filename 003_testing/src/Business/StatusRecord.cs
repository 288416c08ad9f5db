/*
 * Serializable record type that adds only a parameterless constructor to BaseStatusRecord.
 */
using System;

namespace testing.Business {
	[Serializable]
	public class StatusRecord : BaseStatusRecord
	{
		public StatusRecord() : base() {}
	}
	

}

/*
 * Concrete, serializable record type built on BaseRolesRecord.
 */
using System;

namespace testing.Business {
	[Serializable]
	public class RolesRecord : BaseRolesRecord
	{
		public RolesRecord() : base() {}
	}
	

}

/*
 * Subclasses BaseRolesRecord without adding members, only marking it serializable.
 */
using System;

namespace buglog.Business
{
	[Serializable()]
	public class RolesRecord : BaseRolesRecord
	{
  }
}

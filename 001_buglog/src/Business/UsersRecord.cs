using System;

namespace buglog.Business
{
/// <summary>
/// The default implementation of the <see cref="BaseUsersRecord"/> class, a place for custom code.
/// </summary>
[Serializable]
public class UsersRecord : BaseUsersRecord
{
}
}

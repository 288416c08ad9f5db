namespace testing.Business {
  
  // The UsersRecord business object (row)
  [System.Serializable()]
	public class UsersRecord : BaseUsersRecord
	{
		// To customize, override this class and make your modifications there.
    public UsersRecord() {}
	}
}

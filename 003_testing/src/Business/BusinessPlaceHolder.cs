using testing.Data;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Security;
using BaseClasses.Utils;

namespace testing.Business
{
/// <summary> 
/// The BussinessPlaceHolder class is a dummy class whose purpose is to reserve the namespace. 
/// This class actually never gets instantiated.
/// </summary>
public class BusinessPlaceHolder
{
}

   

         
}

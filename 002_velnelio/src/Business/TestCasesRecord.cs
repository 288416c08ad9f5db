#region "Using directives"

using System;
using System.Data.SqlClient;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Utils;


using velnelio.Business;
#endregion

namespace velnelio.Business
{
/// <summary>
/// The TestCasesRecord class provides the ability to manipulate a single 
/// row of data in the  TestCases table.
/// <para>
/// Layer: Business Logic
/// </para>
/// <para>
/// This layer contains the custom, table-specific business logic and validation code.
/// </para>
/// </summary>
/// <remarks>
/// Other classes related to the TestCasesRecord are:  <see cref="TestCasesTable"/>.
/// </remarks>
/// <seealso cref="TestCasesTable"/>
   

  [Serializable]
  public class TestCasesRecord : BaseTestCasesRecord
  {
  }
  
}

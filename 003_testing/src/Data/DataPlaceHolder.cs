using System.Data.Sql;
using System.Data.SqlClient;
using System.Data.OleDb;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Utils;

namespace testing.Data
{
/// <summary> 
/// The DataPlaceHolder class is a dummy class whose purpose is to reserve the namespace. 
/// This class actually never gets instantiated.
/// </summary>
public class DataPlaceHolder
{
}
}

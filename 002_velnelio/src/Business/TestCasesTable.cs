/*
 * Makes TestCasesTable a process-wide singleton: the constructor is private, Instance is created
 * once at type initialization, and serialization substitutes a helper that resolves back to that
 * same Instance.
 */
namespace velnelio.Business
{
	

#region Using Statements

using System;
using BaseClasses.Data;


#endregion

	
/// <summary>
/// Represents the database table TestCases.
/// </summary>
[Serializable()]
public class TestCasesTable : BaseTestCasesTable, System.Runtime.Serialization.ISerializable, BaseClasses.ISingleton
{
	
#region Constructor


	private TestCasesTable(){}
	
	
#endregion

#region ISerializable Helper


    /// <summary>
    /// Only the helper type is written out, with no table state, so a serialized table carries
    /// nothing but a reference to be resolved again.
    /// </summary>
    void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
	{
		info.SetType(typeof(TestCasesTable_SerializationHelper));
	}

	[Serializable]
	private class TestCasesTable_SerializationHelper: System.Runtime.Serialization.IObjectReference
	{
		/// <summary>
		/// On deserialization the runtime replaces the helper with this object, so the singleton is
		/// never duplicated.
		/// </summary>
		public virtual object GetRealObject(System.Runtime.Serialization.StreamingContext context)
		{
			return TestCasesTable.Instance;
		}
		
	}
	
#endregion
	
	
	
	/// <summary>
	/// All static methods of BaseTestCasesTable go through this single instance.
	/// </summary>
	public readonly static TestCasesTable Instance = new TestCasesTable();
}
	
}

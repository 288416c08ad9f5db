/*
 * Exposes one shared TestResultsTable, created once through a private constructor, and keeps it
 * unique across serialization: only a helper type is written, and reading it back resolves to that
 * same Instance.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.Runtime.Serialization;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Utils;

namespace velnelio.Business
{
[Serializable]
public class TestResultsTable : BaseTestResultsTable, System.Runtime.Serialization.ISerializable, BaseClasses.ISingleton
{
    void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
        // No field data is stored, so deserialization yields whatever Instance exists in the
        // receiving process.
        info.SetType(typeof(TestResultsTable.TestResultsTable_SerializationHelper));
    }

    private TestResultsTable()
      : base()
    {
    }

    public static readonly TestResultsTable Instance = new TestResultsTable();

    [Serializable]
    private class TestResultsTable_SerializationHelper
       : IObjectReference
    {
      public virtual object GetRealObject(StreamingContext context)
      {
        return TestResultsTable.Instance;
      }
    }
}

}

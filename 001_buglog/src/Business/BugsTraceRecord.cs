using System;
using System.Data.SqlClient;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;

namespace buglog.Business
{
/// <summary>
/// The default implementation of the <see cref="BaseBugsTraceRecord"/> class.
/// </summary>
/// <remarks>
/// The <c>BugsTraceRecord</c> class is blank and is provided as a place for custom code,
/// separate from the generated business object layer.
/// The rest of the record-level methods can be found first in the <c>BaseBugsTraceRecord</c> class
/// and then in the base framework class <c>PrimaryKeyRecord</c>.
/// </remarks>
/// <seealso cref="BaseBugsTraceRecord"/>
/// <seealso cref="BugsTraceRecord.TableUtils"/>
[Serializable]
public class BugsTraceRecord : BaseBugsTraceRecord
{
}

}

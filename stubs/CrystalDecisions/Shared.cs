// Stands in for the Crystal Reports shared types (CrystalDecisions.Shared): the enumerations and
// logon classes that the client passes to the report engine stand-in.
namespace CrystalDecisions.Shared
{
	public enum OpenReportMethod
	{
		OpenReportByDefault
	}

	public enum ExportFormatType
	{
		PortableDocFormat
	}

	public class ConnectionInfo
	{
		public string ServerName = "";
		public string DatabaseName = "";
		public string UserID = "";
		public string Password = "";
	}

	public class TableLogOnInfo
	{
		public ConnectionInfo ConnectionInfo = new ConnectionInfo();
	}
}

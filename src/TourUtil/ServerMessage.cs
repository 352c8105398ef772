namespace TourUtil
{
	public enum MessageType
	{
		Information, Warning, Error, FatalError
	}

	/// <summary>
	/// A message a register sends to the server's log.
	/// </summary>
	public class ServerMessage
	{
		public string Register;
		public string Message;
		public MessageType Type;
		public string UserName;
	}
}

namespace TourClient
{
	/// <summary>
	/// Summary description for PhoneTypeEnum.
	/// </summary>
	public enum PhoneTypeEnum
	{
		/// <summary>
		/// Values start at 1, so a default (0) PhoneTypeEnum matches neither named member.
		/// </summary>
		Hotel = 1, Agency = 2
	}
}

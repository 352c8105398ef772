using System;
using System.Globalization;

namespace TourUtil
{
	public class Utility
	{
		/// <summary>
		/// Reads an Accpac date (yyyyMMdd as a number) as a DateTime.
		/// </summary>
		public static DateTime FormatAccpacDateToDate(decimal AccpacDate)
		{
			return DateTime.ParseExact(decimal.Truncate(AccpacDate).ToString(), "yyyyMMdd", CultureInfo.InvariantCulture);
		}
	}
}

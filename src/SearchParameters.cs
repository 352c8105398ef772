using System;

namespace TourClient
{
	/// <summary>
	/// Summary description for SearchParameters.
	/// </summary>
	public struct SearchParameters
	{
		/// <summary>
		/// A date range plus name, company and phone fields for searching bookings.
		/// </summary>
		public DateTime FromDate;
		public DateTime ToDate;
		public string LastName;
		public string FirstName;
		public string Company;
		public string Phone;
	}


}

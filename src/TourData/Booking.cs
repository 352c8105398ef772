namespace TourData
{
	/// <summary>
	/// A booking on a trip, with the one price line of its tickets.
	/// </summary>
	public class Booking
	{
		public long BookingID;
		public long TripID;
		public string TripTime;
		public string FirstName;
		public string LastName;
		public string Company;
		public string Phone;
		public int PhoneType;
		public string Email;
		public int SeatQty;
		public int Status;
		public string Notes;
		public string PriceCode;
		public string PriceCategory;
		public decimal Price;
	}
}

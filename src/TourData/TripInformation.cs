using System;

namespace TourData
{
	/// <summary>
	/// What the schedule holds of one trip; each trip cell carries it serialized in the column
	/// beside it.
	/// </summary>
	[Serializable]
	public class TripInformation
	{
		public long TripID;
		public int SeatsAvailable;
		public int Booked;
		public int Capacity;
		public bool Private;
		public int TentativeSeats;
		public TripStatus Status;
		public bool HasFoodTicket;
		public bool Locked;
	}
}

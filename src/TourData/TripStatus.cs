namespace TourData
{
	/// <summary>
	/// The status of a trip. OPEN and Open name one value, LOCKED and Closed the other.
	/// </summary>
	public enum TripStatus
	{
		OPEN = 0, Open = 0, LOCKED = 1, Closed = 1
	}
}

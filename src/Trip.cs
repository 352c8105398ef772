namespace TourClient
{
	/// <summary>
    /// Class which defines the properties of any given trip record in the DB.
	/// </summary>
	public class Trip
	{
		public Trip()
		{
		}
		#region properties - defined in global defines
        /// <summary>
        /// Same fields as TripInfo, kept private with no accessors; tripStatus is a bool, so it
        /// holds only two states.
        /// </summary>
        private string tripTime;
		private string Equipment;
        private long tripID;
        private int seatsAvailable;
        private int tripCapacity;
        private int seatsBooked;
		private bool tripIsPrivate;
        private int tentativeCount;
        private int tripRow;
        private int tripColumn;
        private string tourID;
        private string tripDuration;
		private bool tripStatus;
		#endregion
	}
}

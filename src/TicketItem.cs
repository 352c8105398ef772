/*
 * Adds the details of a tour ticket to the Item base class, stored as plain get/set values that
 * are never checked or converted.
 */
namespace TourClient
{
	/// <summary>
	/// Summary description for TicketItem.
	/// </summary>
	public class TicketItem: Item
	{
		private string tourName;
		
		private int tourSeats;
		private string tourEquip;
		private string tourDate;

		private string priceCode;
		private string tourDuration;
		private string ticketName;
		/// <summary>
		/// Sets every string to empty and the seat count to zero, so a ticket that is built but
		/// never filled in reads as blank rather than null.
		/// </summary>
		public TicketItem() 
		{
			tourName = "";
			tourSeats = 0;
			tourEquip = "";
			tourDate = "";
			priceCode = "";
			tourDuration = "";
			ticketName = "";
		}

		public string TourName
		{
			get { return this.tourName; }
			set { this.tourName = value; }
		}

		public int SeatCount
		{
			get { return this.tourSeats; }
			set { this.tourSeats = value; }
		}

		public string Equipment
		{
			get { return this.tourEquip; }
			set { this.tourEquip = value; }
		}

		/// <summary>
		/// Stored as a string, not a DateTime, so any text is accepted and no date format is
		/// enforced.
		/// </summary>
		public string TourDate
		{
			get { return this.tourDate; }
			set { this.tourDate = value; }
		}

		public string PriceCode
		{
			get { return this.priceCode; }
			set { this.priceCode = value; }
		}

		public string Duration
		{
			get { return this.tourDuration; }
			set { this.tourDuration = value; }
		}

		public string TicketName
		{
			get { return this.ticketName; }
			set { this.ticketName = value; }
		}
	}
}

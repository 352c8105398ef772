namespace TourClient
{
	/// <summary>
	/// Summary description for Item.
	/// </summary>
	public class Item
	{
		private string itemType;
		private string categoryCode;
		private string itemDescr;
		private decimal itemPrice;
		private decimal itemDiscount;
		private decimal itemDiscPer;
		private decimal depositAmount;
		private int itemQuantity;
		private long bookingID;
		private long tripID;
		private string tourTime;
		private string tourID;

		/// <summary>
		/// Every field starts at an empty string or zero, so a default Item never hands null to
		/// code that reads its strings or amounts.
		/// </summary>
		public Item()
		{
			itemType = "";
			categoryCode = "";
			itemDescr = "";
			itemPrice = 0M;
			itemDiscount = 0M;
			itemDiscPer = 0m;
			depositAmount = 0M;
			itemQuantity = 0;
			bookingID = 0;
			tripID = 0;
			tourTime = "";
			tourID = "";
		}

		/// <summary>
		/// This constructor leaves BookingID and TripID at 0 and TourTime as null, because it never
		/// assigns them; callers must set them afterwards if needed.
		/// </summary>
		public Item(string LineType, string CatCode, string ItemDescr, decimal ItemPrice, decimal ItemDisc, decimal ItemDiscPer, decimal DepAmount, int Qty, string TourID)
		{
			this.itemType = LineType;
			this.categoryCode = CatCode;
			this.itemDescr = ItemDescr;
			this.itemPrice = ItemPrice;
			this.itemDiscount = ItemDisc;
			this.itemDiscPer = ItemDiscPer;
			this.depositAmount = DepAmount;
			this.itemQuantity = Qty;
			this.tourID = TourID;
		}

		public string ItemType
		{
			get { return this.itemType; }
			set { this.itemType = value; }
		}

		public string CategoryCode
		{
			get { return this.categoryCode; }
			set { this.categoryCode = value; }
		}

		public string Description
		{
			get { return this.itemDescr; }
			set { this.itemDescr = value; }
		}

		public decimal Price
		{
			get { return this.itemPrice; }
			set { this.itemPrice = value; }
		}

		public decimal Discount
		{
			get { return this.itemDiscount; }
			set { this.itemDiscount = value; }
		}

		/// <summary>
		/// Discount and DiscountPercent are stored separately, and this class never derives one
		/// from the other, so keep them in step wherever they are set.
		/// </summary>
		public decimal DiscountPercent
		{
			get { return this.itemDiscPer; }
			set { this.itemDiscPer = value; }
		}

		public decimal Deposit
		{
			get { return this.depositAmount; }
			set { this.depositAmount = value; }
		}

		public int Quantity
		{
			get { return this.itemQuantity; }
			set { this.itemQuantity = value; }
		}

		public long BookingID
		{
			get { return this.bookingID; }
			set { this.bookingID = value; }
		}

		public long TripID
		{
			get { return this.tripID; }
			set { this.tripID = value; }
		}

		public string TourTime
		{
			get { return this.tourTime; }
			set { this.tourTime = value; }
		}

		public string TourID
		{
			get { return this.tourID; }
			set { this.tourID = value; }
		}
	}
}

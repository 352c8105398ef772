/*
 * Holds one sale line's values as plain properties: category, description, price, quantity,
 * discount, deposit and booking and trip references. The Discount and DiscountPercent setters each
 * recompute the other from Price, so Price must be set first.
 */
using System;

namespace TourClient
{
	/// <summary>
	/// Summary description for Item.
	/// </summary>
	public class Item
	{
		private string iCatCode;
		private string iDescr;
		private decimal iPrice;
		private int iQty;
		private decimal iDiscount;
		private decimal iDiscountPercent;
		private long iBookingID;
		private int iBookingLineNo;
		private decimal iDeposit;
		private string iItemType;
		private long tripID;
		private string tourTime;
		private string tourID;

		/// <summary>
		/// Starts every string as empty and every amount and ID at zero, so any property can be
		/// read before it is set.
		/// </summary>
		public Item()
		{
			iItemType = "";
			iCatCode = "";
			iDescr = "";
			iPrice = 0M;
			iDiscount = 0M;
			iDiscountPercent = 0m;
			iDeposit = 0M;
			iQty = 0;
			iBookingID = 0;
			tripID = 0;
			tourTime = "";
			tourID = "";
		}

		/// <summary>
		/// Stores the given values as they are and derives no discount. BookingID and TripID keep
		/// zero, and TourTime stays null.
		/// </summary>
		public Item(string LineType, string CatCode, string ItemDescr, decimal ItemPrice, decimal ItemDisc, decimal ItemDiscPer, decimal DepAmount, int Qty, string TourID)
		{
			this.iItemType = LineType;
			this.iCatCode = CatCode;
			this.iDescr = ItemDescr;
			this.iPrice = ItemPrice;
			this.iDiscount = ItemDisc;
			this.iDiscountPercent = ItemDiscPer;
			this.iDeposit = DepAmount;
			this.iQty = Qty;
			this.tourID = TourID;
		}

		public string ItemType
		{
			get {return(iItemType);}
			set {iItemType = value;}
		}

		public string CategoryCode
		{
			get	{return(iCatCode);}
			set	{iCatCode = value;}
		}

		public string Description
		{
			get	{return(iDescr);}
			set	{iDescr = value;}
		}

		public Decimal Price
		{
			get	{return(iPrice);}
			set	{iPrice = value;}
		}

		public int Quantity
		{
			get	{return(iQty);}
			set	{iQty = value;}
		}

		public decimal Discount
		{
			get	{return(iDiscount);}
			// Derives DiscountPercent as a fraction of Price, and only when Price is above 0. A
			// discount of 5 on a price of 20 gives 0.25, and a discount of 0 or less gives 0.
			set	{
					iDiscount = value;
					if (iPrice > 0)
						if (iDiscount > 0)
							iDiscountPercent = iDiscount / iPrice;
						else
							iDiscountPercent = 0;
				}
		}

		public decimal Deposit
		{
			get	{return(iDeposit);}
			set	{iDeposit = value;}
		}

		public decimal DiscountPercent
		{
			get	{return(iDiscountPercent);}
			// Takes a whole-number percent and derives Discount only when both values are above 0:
			// 25 on a price of 20 gives 5. Otherwise Discount keeps its old value.
			set	{
					iDiscountPercent = value;
					if (iDiscountPercent > 0)
						if (iPrice > 0)
							iDiscount = iPrice * (iDiscountPercent / 100);
				}
		}

		public long BookingID
		{
			get	{return(iBookingID);}
			set	{iBookingID = value;}
		}

		public int BookingLineNo
		{
			get	{return(iBookingLineNo);}
			set	{iBookingLineNo = value;}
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

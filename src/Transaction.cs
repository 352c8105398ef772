/*
 * Keeps a point-of-sale transaction as rows in one DataSet table, TRANS, which also feeds a
 * C1FlexGrid. The Add methods build item, deposit, ticket, refund and payment rows, fill their tax
 * columns from a Taxes lookup and append them. Table events stamp each new row with the
 * transaction ID and the next line number, then rerun CalculateTotals. That method rebuilds
 * subtotal, tax, payments, change, amount due and per-authority tax sums from the rows. Init gives
 * a fresh ID, date and time; AddItem calls it when no ID is set, and Clear resets rows and totals.
 */
using System;
using System.Data;
using System.Configuration;
using C1.Win.C1FlexGrid;
using GlobalDefines;


namespace TourClient
{
	/// <summary>
	/// Summary description for Transaction.
	/// </summary>
	public class Transaction
	{
		private string				transID;
		/// <summary>
		/// Set by Init. The date is the year, two-digit month and two-digit day joined and read as
		/// a number. The time is the unpadded hour, padded minute and second, then two zeros.
		/// </summary>
		private decimal				transDate;
		private decimal				transTime;
		/// <summary>
		/// LINENO that OnRowChanged gives the next added row. It starts at 1, Init and Clear reset
		/// it, and deletions never lower it.
		/// </summary>
		private int					nextLineNum;
		private string				registerID;
		private decimal				discountTotal;
		private decimal				subTotal;
		private decimal				taxTotal;
		private decimal				transTotal;
		private decimal				transTotalDue;
		private decimal				transChange;
		private decimal				paymentTotal;
		private Taxes				transTaxes;
		/// <summary>
		/// Per-authority tax sums, with index 0 to 4 matching AMTTAX1 to AMTTAX5. CalculateTotals
		/// rebuilds them on every call.
		/// </summary>
		private decimal[]			authorityTotals = new decimal[5]{0,0,0,0,0};
		private int					ticketCount;
		private Defines.DBConnectionStrings	dbConnStrings;
		private string				userName;
		private string				regLocation;
		private decimal				exchangeRate;
		/// <summary>
		/// Its first table is TRANS. Init, Clear and TransactionLines reach it as Tables[0], so
		/// TRANS must stay the first table.
		/// </summary>
		public  DataSet				Lines;
			
		/// <summary>
		/// Builds a copy of another transaction. Lines.Copy gives a separate DataSet, so later
		/// edits to either one do not reach the other; its table gets this copy's own handlers.
		/// </summary>
		public Transaction(Transaction SourceTrans)
		{
			// CopyTo writes into this object's own array, which the field initializer created, so
			// the two transactions do not share authority totals.
			SourceTrans.AuthorityTotals.CopyTo(AuthorityTotals,0);
			dbConnStrings = SourceTrans.dbConnStrings;
			discountTotal = SourceTrans.discountTotal;
			transChange = SourceTrans.transChange;
			exchangeRate = SourceTrans.exchangeRate;
			nextLineNum = SourceTrans.nextLineNum;
			paymentTotal = SourceTrans.paymentTotal;
			registerID = SourceTrans.registerID;
			regLocation = SourceTrans.regLocation;
			subTotal = SourceTrans.subTotal;
			taxTotal = SourceTrans.taxTotal;
			ticketCount = SourceTrans.ticketCount;
			transChange = SourceTrans.transChange;
			transDate = SourceTrans.transDate;
			transID = SourceTrans.transID;
			transTime = SourceTrans.transTime;
			transTotal = SourceTrans.transTotal;
			transTotalDue = SourceTrans.transTotalDue;
			userName = SourceTrans.userName;
			Lines = SourceTrans.Lines.Copy();
			Lines.Tables["TRANS"].RowChanged +=new DataRowChangeEventHandler(OnRowChanged);
			Lines.Tables["TRANS"].RowDeleted +=new DataRowChangeEventHandler(Transaction_RowDeleted);
			Lines.Tables["TRANS"].RowDeleting += new DataRowChangeEventHandler(Transaction_RowDeleting);
			transTaxes = new Taxes(SourceTrans.transTaxes);
		}

		/// <summary>
		/// BuildTransactionDataSet must create TRANS before Clear touches Tables[0]. transID stays
		/// empty and transDate and transTime stay 0 until Init runs, which happens on the first
		/// AddItem.
		/// </summary>
		public Transaction(string RegisterCode, string UserID)
		{
			dbConnStrings = Defines.GetConnectionStrings();
			transID = "";
			nextLineNum = 1;
			registerID = RegisterCode;
			userName = UserID;
			ticketCount = 0;
			subTotal = 0;
			taxTotal = 0;
			transTotal = 0;
			transTotalDue = 0;
			transChange = 0;
			paymentTotal = 0;
			Lines = new DataSet();
			BuildTransactionDataSet();
			Clear();
			transTaxes = new Taxes();
		}

		private decimal GetExchangeRate()
		{
			decimal xRate = 0;

			return(xRate);
		}

		/// <summary>
		/// Starts a new transaction with a clock-based ID, line numbering back at 1 and all rows
		/// removed. This method does not reset the total fields itself.
		/// </summary>
		public void Init()
		{
			transID = CreateID();
	
			nextLineNum = 1;
			Lines.Tables[0].Clear();

			// A month of 3 and a day of 5 add the digits 0305 after the year.
			transDate = Convert.ToDecimal(DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString().PadLeft(2,'0') + DateTime.Now.Day.ToString().PadLeft(2,'0'));
			// The hour is not padded, so 9:05:07 gives 9050700 and 14:05:07 gives 14050700.
			transTime = Convert.ToDecimal(DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString().PadLeft(2,'0') + DateTime.Now.Second.ToString().PadLeft(2,'0') + "00");
		}

		/// <summary>
		/// Binds the grid to TRANS and sets visibility, captions, widths and formats. Lines that
		/// use an index depend on the grid's column order following the order built in
		/// BuildTransactionDataSet, while lines that use a name do not.
		/// </summary>
		public void InitGrid(ref C1FlexGrid Grid)
		{
			//SOURCE THE FLEX TO THE TRANS TABLE
			Grid.DataSource = Lines;
			Grid.DataMember = "TRANS";

			//HIDE UNSED COLUMNS
			Grid.Cols[0].Visible = false;
			Grid.Cols[1].Visible = false;
			Grid.Cols[3].Visible = false; //Category
			//Descr = 4
			//Amount = 5
			//Qty = 6
			//DiscPercent = 7
			Grid.Cols[7].Visible = false;
			//DiscAmt = 8
			//Subtotal = 9
			Grid.Cols["TAXTOTAL"].Visible = false;
			Grid.Cols["IDBOOK"].Visible = false;
			Grid.Cols["IDTRIP"].Visible = false;
			Grid.Cols["TRIPTIME"].Visible = false;
			Grid.Cols["AMTTAX1"].Visible = false;
			Grid.Cols["AMTTAX2"].Visible = false;
			Grid.Cols["AMTTAX3"].Visible = false;
			Grid.Cols["AMTTAX4"].Visible = false;
			Grid.Cols["AMTTAX5"].Visible = false;
			Grid.Cols["BASETAX1"].Visible = false;
			Grid.Cols["BASETAX2"].Visible = false;
			Grid.Cols["BASETAX3"].Visible = false;
			Grid.Cols["BASETAX4"].Visible = false;
			Grid.Cols["BASETAX5"].Visible = false;
			Grid.Cols["RATETAX1"].Visible = false;
			Grid.Cols["RATETAX2"].Visible = false;
			Grid.Cols["RATETAX3"].Visible = false;
			Grid.Cols["RATETAX4"].Visible = false;
			Grid.Cols["RATETAX5"].Visible = false;
			Grid.Cols["SWTAXINCL1"].Visible = false;
			Grid.Cols["SWTAXINCL2"].Visible = false;
			Grid.Cols["SWTAXINCL3"].Visible = false;
			Grid.Cols["SWTAXINCL4"].Visible = false;
			Grid.Cols["SWTAXINCL5"].Visible = false;
			Grid.Cols["TAXSTTS1"].Visible = false;
			Grid.Cols["TAXSTTS2"].Visible = false;
			Grid.Cols["TAXSTTS3"].Visible = false;
			Grid.Cols["TAXSTTS4"].Visible = false;
			Grid.Cols["TAXSTTS5"].Visible = false;
			Grid.Cols["TOUR"].Visible = false;
			Grid.Cols["SEATS"].Visible = false;
			Grid.Cols["EQUIP"].Visible = false;
			Grid.Cols["TRIPDATE"].Visible = false;
			Grid.Cols["PRICECODE"].Visible = false;
			Grid.Cols["DURATION"].Visible = false;
			Grid.Cols["FCURAMT"].Visible = false;
			Grid.Cols["NAME"].Visible = false;
			Grid.Cols["FCUR"].Visible = false;

			Grid.Cols["DESCR"].AllowEditing = true;

			Grid.Cols["TOURID"].Visible = false;

            //Captions
			Grid.Cols[2].Caption = "Type";
			Grid.Cols[3].Caption = "Category";
			Grid.Cols["DESCR"].Caption = "Description";
			Grid.Cols[5].Caption = "Price";
			Grid.Cols[6].Caption = "Qty";
			Grid.Cols[7].Caption = "Disc. Percnt";
			Grid.Cols[8].Caption = "Disc. Amt";
			Grid.Cols[9].Caption = "SubTotal";

			//Column Widths
			Grid.Cols["DESCR"].Width = 283;
			Grid.Cols[5].Width = 100;

			//Column Formats
			Grid.Cols[5].Format = "0.00";
			// P is the standard percent format, so a stored 0.25 shows as 25 percent.
			Grid.Cols[7].Format = "P";
			Grid.Cols[8].Format = "0.00";
			Grid.Cols[9].Format = "0.00";
		}

		/// <summary>
		/// Empties the rows and zeroes every total. transID becomes empty, so the next AddItem
		/// calls Init. Register, user, date and time are left as they were.
		/// </summary>
		public void Clear()
		{
			transID = "";
			nextLineNum = 1;
			Lines.Tables[0].Rows.Clear();
			for(int i = 0; i < 5; i ++)
				authorityTotals[i] = 0;
			taxTotal = 0;
			transTotal = 0;
			transTotalDue = 0;
			subTotal = 0;
			transChange = 0;
			paymentTotal = 0;
			discountTotal = 0;
			ticketCount = 0;
		}		

		/// <summary>
		/// NewRow and AddLine let callers build their own rows. Rows.Add still fires OnRowChanged,
		/// which stamps IDTRANS and LINENO and recalculates, but nothing is validated or taxed and
		/// Init is not called.
		/// </summary>
		public DataRow NewRow()
		{
			return(Lines.Tables["TRANS"].NewRow());
		}

		public void AddLine(DataRow NewLine)
		{
			Lines.Tables["TRANS"].Rows.Add(NewLine);
		}

		/// <summary>
		/// Fills AMOUNT, SUBTOTAL, TAXTOTAL and every tax column on a row before it is added.
		/// CalculateTax gets the unit price after discount and the quantity. With price 20,
		/// discount 5 and quantity 3 the taxable amount is 15 and SUBTOTAL is 45. TAXTOTAL is the
		/// sum of the five tax amounts.
		/// </summary>
		private void CalculateTaxes(ref DataRow row, ref Item NewItem, TransactionType TransType)
		{
			Taxes TaxInfo = new Taxes();
			decimal TaxableAmount;
			decimal SubTotal;
			decimal TaxTotal = 0;

			// A refund negates the amounts before tax is worked out: AMOUNT is -20, the taxable
			// amount -15 and SUBTOTAL -45, and CalculateTax receives -15.
			if (TransType == TransactionType.REFUND)
			{
				row["AMOUNT"] = -NewItem.Price;
				TaxableAmount =  -(NewItem.Price - NewItem.Discount);
				SubTotal = TaxableAmount * NewItem.Quantity;
				TaxInfo.CalculateTax(NewItem.CategoryCode,TaxableAmount,NewItem.Quantity);
			}
			else
			{
				row["AMOUNT"] = NewItem.Price;
				TaxableAmount = NewItem.Price - NewItem.Discount;
				TaxInfo.CalculateTax(NewItem.CategoryCode,TaxableAmount,NewItem.Quantity);
				SubTotal = TaxableAmount * NewItem.Quantity;
			}

			row["SUBTOTAL"] = SubTotal;

			row["AMTTAX1"] = TaxInfo.TaxAmounts[0];
			row["AMTTAX2"] = TaxInfo.TaxAmounts[1];
			row["AMTTAX3"] = TaxInfo.TaxAmounts[2];
			row["AMTTAX4"] = TaxInfo.TaxAmounts[3];
			row["AMTTAX5"] = TaxInfo.TaxAmounts[4];
			// Base amounts are always stored as 0. Only amounts, rates, included flags and classes
			// come from the lookup.
			row["BASETAX1"] = 0;
			row["BASETAX2"] = 0;
			row["BASETAX3"] = 0;
			row["BASETAX4"] = 0;
			row["BASETAX5"] = 0;
			row["RATETAX1"] = TaxInfo.TaxRates[0];
			row["RATETAX2"] = TaxInfo.TaxRates[1];
			row["RATETAX3"] = TaxInfo.TaxRates[2];
			row["RATETAX4"] = TaxInfo.TaxRates[3];
			row["RATETAX5"] = TaxInfo.TaxRates[4];
			row["SWTAXINCL1"] = TaxInfo.TaxIncluded[0];
			row["SWTAXINCL2"] = TaxInfo.TaxIncluded[1];
			row["SWTAXINCL3"] = TaxInfo.TaxIncluded[2];
			row["SWTAXINCL4"] = TaxInfo.TaxIncluded[3];
			row["SWTAXINCL5"] = TaxInfo.TaxIncluded[4];
			row["TAXSTTS1"] = TaxInfo.TaxClasses[0];
			row["TAXSTTS2"] = TaxInfo.TaxClasses[1];
			row["TAXSTTS3"] = TaxInfo.TaxClasses[2];
			row["TAXSTTS4"] = TaxInfo.TaxClasses[3];
			row["TAXSTTS5"] = TaxInfo.TaxClasses[4];
			for (int Tax = 0; Tax < 5; Tax ++)
				TaxTotal += TaxInfo.TaxAmounts[Tax];
			row["TAXTOTAL"] = TaxTotal;

		}

		/// <summary>
		/// Follows the same steps as the Item overload but for a TicketItem. Keep the two in step
		/// when changing either one.
		/// </summary>
		private void CalculateTaxes(ref DataRow row, ref TicketItem NewItem, TransactionType TransType)
		{
			Taxes TaxInfo = new Taxes();
			decimal TaxableAmount;
			decimal SubTotal;
			decimal TaxTotal = 0;

			if (TransType == TransactionType.REFUND)
			{
				row["AMOUNT"] = -NewItem.Price;
				TaxableAmount =  -(NewItem.Price - NewItem.Discount);
				SubTotal = TaxableAmount * NewItem.Quantity;
				TaxInfo.CalculateTax(NewItem.CategoryCode,TaxableAmount,NewItem.Quantity);
			}
			else
			{
				row["AMOUNT"] = NewItem.Price;
				TaxableAmount = NewItem.Price - NewItem.Discount;
				TaxInfo.CalculateTax(NewItem.CategoryCode,TaxableAmount,NewItem.Quantity);
				SubTotal = TaxableAmount * NewItem.Quantity;
			}

			row["SUBTOTAL"] = SubTotal;

			row["AMTTAX1"] = TaxInfo.TaxAmounts[0];
			row["AMTTAX2"] = TaxInfo.TaxAmounts[1];
			row["AMTTAX3"] = TaxInfo.TaxAmounts[2];
			row["AMTTAX4"] = TaxInfo.TaxAmounts[3];
			row["AMTTAX5"] = TaxInfo.TaxAmounts[4];
			row["BASETAX1"] = 0;
			row["BASETAX2"] = 0;
			row["BASETAX3"] = 0;
			row["BASETAX4"] = 0;
			row["BASETAX5"] = 0;
			row["RATETAX1"] = TaxInfo.TaxRates[0];
			row["RATETAX2"] = TaxInfo.TaxRates[1];
			row["RATETAX3"] = TaxInfo.TaxRates[2];
			row["RATETAX4"] = TaxInfo.TaxRates[3];
			row["RATETAX5"] = TaxInfo.TaxRates[4];
			row["SWTAXINCL1"] = TaxInfo.TaxIncluded[0];
			row["SWTAXINCL2"] = TaxInfo.TaxIncluded[1];
			row["SWTAXINCL3"] = TaxInfo.TaxIncluded[2];
			row["SWTAXINCL4"] = TaxInfo.TaxIncluded[3];
			row["SWTAXINCL5"] = TaxInfo.TaxIncluded[4];
			row["TAXSTTS1"] = TaxInfo.TaxClasses[0];
			row["TAXSTTS2"] = TaxInfo.TaxClasses[1];
			row["TAXSTTS3"] = TaxInfo.TaxClasses[2];
			row["TAXSTTS4"] = TaxInfo.TaxClasses[3];
			row["TAXSTTS5"] = TaxInfo.TaxClasses[4];
			for (int Tax = 0; Tax < 5; Tax ++)
				TaxTotal += TaxInfo.TaxAmounts[Tax];
			row["TAXTOTAL"] = TaxTotal;

		}


		/// <summary>
		/// Validates the item, starts the transaction if it has no ID, adds the item row and, when
		/// Deposit is above 0, a second Deposit row. Any failure inside the try is rethrown as a
		/// plain Exception that carries only the message.
		/// </summary>
		public void AddItem(Item NewItem, TransactionType transType)
		{
			DataRow row = Lines.Tables["TRANS"].NewRow();
			decimal depositAmt;
			string retStr;
			if (!ItemIsValid(ref NewItem,out retStr))
				throw (new Exception(retStr));

			Taxes TaxInfo = new Taxes();
			// Init must come before Rows.Add because OnRowChanged stamps IDTRANS with the current
			// transID.
			if (this.transID == "")
				this.Init();


			try
			{
				//ADD INFO FOR THIS ITEM
				row["TRANSTYPE"] = NewItem.ItemType;
				row["IDCAT"] = NewItem.CategoryCode;
				row["DESCR"] = NewItem.Description;
				row["QTY"] = NewItem.Quantity;
				row["DISCPER"] = NewItem.DiscountPercent;
				// decimal.Round uses banker's rounding, so 2.345 is stored as 2.34. CalculateTaxes
				// still uses the unrounded Discount.
				row["DISCAMT"] = decimal.Round(NewItem.Discount,2);
				row["IDBOOK"] = NewItem.BookingID;
		
				// Taxes must be filled before Rows.Add. The RowChanged recalculation reads every
				// tax column with Convert.ToDecimal, which throws on the DBNull these columns
				// start with.
				CalculateTaxes(ref row,ref NewItem,transType);
				Lines.Tables["TRANS"].Rows.Add(row);

				//ADD THE DEPOSIT (IF ANY)
				if (NewItem.Deposit > 0)
				{
					//Create a new row
					row = Lines.Tables["TRANS"].NewRow();
					row["TRANSTYPE"] = "Deposit";
					row["IDCAT"] = ConfigurationSettings.AppSettings["DepositCategory"];
					row["DESCR"] = "Bottle Deposit";
					// Item is a class, so the negated Deposit is visible in the caller's object.
					// If the same object is passed again it has a negative Deposit and adds no
					// deposit row.
					if (transType == TransactionType.REFUND) 
						NewItem.Deposit = -NewItem.Deposit;
					row["AMOUNT"] = NewItem.Deposit;
					row["QTY"] = NewItem.Quantity;
					row["DISCPER"] = 0;
					row["DISCAMT"] = 0;
					row["IDBOOK"] = 0;
					// Zeroes the tax columns for the same reason the item row needs CalculateTaxes
					// first.
					this.InitTaxFields(ref row);
					// A deposit of 0.10 on quantity 6 gives 0.60, or -0.60 on a refund.
					depositAmt = NewItem.Deposit * NewItem.Quantity;
					row["SUBTOTAL"] = depositAmt;
					row["TAXTOTAL"] = 0;
					Lines.Tables["TRANS"].Rows.Add(row);
				}
				CalculateTotals();
			
			}
			catch (Exception exAddException)
			{
				throw (new Exception(exAddException.Message));
			}
		}

		/// <summary>
		/// Zeroes every tax column on rows that carry no tax, such as deposits and payments, so the
		/// sums in CalculateTotals never meet DBNull.
		/// </summary>
		private void InitTaxFields(ref DataRow row)
		{
			row["AMTTAX1"] = 0;
			row["AMTTAX2"] = 0;
			row["AMTTAX3"] = 0;
			row["AMTTAX4"] = 0;
			row["AMTTAX5"] = 0;
			row["BASETAX1"] = 0;
			row["BASETAX2"] = 0;
			row["BASETAX3"] = 0;
			row["BASETAX4"] = 0;
			row["BASETAX5"] = 0;
			row["RATETAX1"] = 0;
			row["RATETAX2"] = 0;
			row["RATETAX3"] = 0;
			row["RATETAX4"] = 0;
			row["RATETAX5"] = 0;
			row["SWTAXINCL1"] = 0;
			row["SWTAXINCL2"] = 0;
			row["SWTAXINCL3"] = 0;
			row["SWTAXINCL4"] = 0;
			row["SWTAXINCL5"] = 0;
			row["TAXSTTS1"] = 0;
			row["TAXSTTS2"] = 0;
			row["TAXSTTS3"] = 0;
			row["TAXSTTS4"] = 0;
			row["TAXSTTS5"] = 0;
			row["TAXTOTAL"] = 0;
		}
		
		/// <summary>
		/// CalculateTotals counts this row as a payment only if Payment.ItemType is exactly
		/// "Payment"; otherwise its SUBTOTAL goes into the subtotal. AMOUNT keeps the tendered sum,
		/// which becomes part of paymentTotal.
		/// </summary>
		public void AddPayment(PaymentItem Payment)
		{
			DataRow row = Lines.Tables["TRANS"].NewRow();
			string retStr;
			if (!this.PaymentIsValid(ref Payment,out retStr))
				throw(new Exception(retStr));

			try
			{
				row["TRANSTYPE"] = Payment.ItemType;
				row["IDCAT"] = Payment.CategoryCode;
				row["DESCR"] = Payment.Description;
				row["QTY"] = 0;
				row["DISCPER"] = 0;
				row["DISCAMT"] = 0;
				InitTaxFields(ref row);

				// A negative total means money is paid out, so AMOUNT and SUBTOTAL are negated. A
				// 30 payout stores -30, and no exchange rate applies on this path.
				if (transTotal < 0)
				{
					row["AMOUNT"] = -Payment.Price;
					row["SUBTOTAL"] = -Payment.Price;
				}
				else
				{
					if (Payment.USCurrency)
					{
						// For foreign tender, FCURAMT keeps the tendered amount and AMOUNT the
						// converted amount rounded to 2 places. Payment.Price is overwritten with
						// the converted value, so the comparison below uses it. Tendering 20 at a
						// rate of 1.25 gives 25.00.
						decimal exRate = Lookups.GetExchangeRate();
						row["FCURAMT"] = Payment.Price;
						row["AMOUNT"] = decimal.Round(Payment.Price * exRate,2);
						Payment.Price = decimal.Round(Payment.Price * exRate,2);
						row["FCUR"] = true;
					}
					else
					{
						row["AMOUNT"] = Payment.Price;
						row["FCURAMT"] = Payment.Price;
						row["FCUR"] = false;
					}
					// SUBTOTAL is capped at the amount due: with 45 due and 50 tendered, SUBTOTAL
					// is 45 and AMOUNT is 50.
					if (Payment.Price > this.TotalDue)
						row["SUBTOTAL"] = this.TotalDue;
					else
						row["SUBTOTAL"] = Payment.Price;
				}

				row["TAXTOTAL"] = 0;
				Lines.Tables["TRANS"].Rows.Add(row);
				CalculateTotals();
			
			}
			catch (Exception exAddException)
			{
				throw (new Exception(exAddException.Message));
			}
		}

		/// <summary>
		/// Neither validates the ticket nor calls Init. TAXTOTAL and SUBTOTAL are first set from
		/// the undiscounted price, but CalculateTaxes then overwrites AMOUNT, SUBTOTAL, TAXTOTAL
		/// and all tax columns from the discounted price and transType, so its values are the ones
		/// kept. TRANSTYPE is fixed as "Ticket", which BookingExists and the ticket count depend
		/// on.
		/// </summary>
		public void AddTicket(TicketItem Ticket, TransactionType transType)
		{
			DataRow row = Lines.Tables["TRANS"].NewRow();
			Taxes TaxInfo = new Taxes();

			try
			{
				row["TRANSTYPE"] = "Ticket";
				row["IDCAT"] = Ticket.CategoryCode;
				row["DESCR"] = Ticket.Description;
				row["AMOUNT"] = Ticket.Price;
				row["QTY"] = Ticket.Quantity;
				row["DISCPER"] = 0;
				row["DISCAMT"] = Ticket.Discount;
				row["TAXTOTAL"] = TaxInfo.CalculateTax(Ticket.CategoryCode, Ticket.Price, Ticket.Quantity) * Ticket.Quantity;
				row["SUBTOTAL"] = Ticket.Price * Ticket.Quantity;
				row["IDBOOK"] = Ticket.BookingID;
				row["IDTRIP"] = Ticket.TripID;
				row["TRIPTIME"] = Ticket.TourTime;
				row["SEATS"] = Ticket.SeatCount;
				row["TRIPDATE"] = Ticket.TourDate;
				row["TOUR"] = Ticket.TourName;
				row["PRICECODE"] = Ticket.PriceCode;
				row["EQUIP"] = Ticket.Equipment;
				row["DURATION"] = Ticket.Duration;
				row["NAME"] = Ticket.TicketName.Trim();
				row["TOURID"] = Ticket.TourID;
				CalculateTaxes(ref row,ref Ticket,transType);
				Lines.Tables["TRANS"].Rows.Add(row);
				CalculateTotals();
			}
			catch (Exception ex)
			{
				throw(new Exception(ex.Message));
			}

		}

		/// <summary>
		/// Stores negative amounts, and then CalculateTaxes with REFUND overwrites AMOUNT, SUBTOTAL
		/// and the tax columns. With price 20, discount 5 and quantity 2, AMOUNT is -20, SUBTOTAL
		/// -30 and DISCAMT -5, which adds -10 to the discount total. Seats, date, tour and price
		/// code keep their column defaults.
		/// </summary>
		public void AddTicketRefund(TicketItem Ticket)
		{
			DataRow row = Lines.Tables["TRANS"].NewRow();
			Taxes TaxInfo = new Taxes();

			try
			{
				row["TRANSTYPE"] = "Ticket";
				row["IDCAT"] = Ticket.CategoryCode;
				row["DESCR"] = Ticket.Description;
				row["AMOUNT"] = -Ticket.Price;
				row["QTY"] = Ticket.Quantity;
				row["DISCPER"] = 0;
				row["DISCAMT"] = -decimal.Round(Ticket.Discount,2);
				row["TAXTOTAL"] = -(TaxInfo.CalculateTax(Ticket.CategoryCode, Ticket.Price, Ticket.Quantity) * Ticket.Quantity);
				row["SUBTOTAL"] = -((Ticket.Price - Ticket.Discount) * Ticket.Quantity);
				row["IDBOOK"] = Ticket.BookingID;
				row["IDTRIP"] = Ticket.TripID;
				row["TRIPTIME"] = Ticket.TourTime;
				row["NAME"] = Ticket.TicketName.Trim();
				CalculateTaxes(ref row,ref Ticket, TransactionType.REFUND);
				Lines.Tables["TRANS"].Rows.Add(row);
				CalculateTotals();
			}
			catch (Exception ex)
			{
				throw(new Exception(ex.Message));
			}
		}

		/// <summary>
		/// Checks only rows whose trimmed type is Ticket. IDBOOK is a string column read with
		/// Convert.ToInt32, so an empty or non-numeric value throws FormatException and a value
		/// beyond int range throws OverflowException.
		/// </summary>
		public bool BookingExists(long IDBook)
		{
			foreach(DataRow row in Lines.Tables["TRANS"].Rows)
			{
				if (row["TRANSTYPE"].ToString().Trim() == "Ticket")
					if (Convert.ToInt32(row["IDBOOK"]) == IDBook)
						return(true);
			}
			return(false);
		}

		/// <summary>
		/// Builds a 14-digit clock string: year, then month, day, hour, minute and second, each
		/// padded to two digits, so 9:05:07 adds 090507. Two transactions started in the same
		/// second get the same ID.
		/// </summary>
		private string CreateID()
		{
			//CREATE THE TRANSACTION ID
			string id = DateTime.Now.Year.ToString().PadLeft(2,'0') + DateTime.Now.Month.ToString().PadLeft(2,'0') + DateTime.Now.Day.ToString().PadLeft(2,'0');
			id += DateTime.Now.Hour.ToString().PadLeft(2,'0') + DateTime.Now.Minute.ToString().PadLeft(2,'0') + DateTime.Now.Second.ToString().PadLeft(2,'0');

			return(id);
		}

		/// <summary>
		/// Columns added with Columns.Add have no default and start as DBNull, so each Add method
		/// fills them before Rows.Add. Columns added through AddColumn get defaults. The column
		/// order here is the one that InitGrid's index-based lines depend on.
		/// </summary>
		private void BuildTransactionDataSet()
		{
			//ADD THE TABLE
			Lines.Tables.Add("TRANS");

			//ATTACH EVENTS
			Lines.Tables["TRANS"].RowChanged +=new DataRowChangeEventHandler(OnRowChanged);
			Lines.Tables["TRANS"].RowDeleted +=new DataRowChangeEventHandler(Transaction_RowDeleted);
			Lines.Tables["TRANS"].RowDeleting += new DataRowChangeEventHandler(Transaction_RowDeleting);

			//ADD THE COLUMNS
			Lines.Tables["TRANS"].Columns.Add("IDTRANS",typeof(string));
			Lines.Tables["TRANS"].Columns.Add("LINENO",typeof(int));
			Lines.Tables["TRANS"].Columns.Add("TRANSTYPE",typeof(string));
			Lines.Tables["TRANS"].Columns.Add("IDCAT",typeof(string));
			Lines.Tables["TRANS"].Columns.Add("DESCR",typeof(string));
			Lines.Tables["TRANS"].Columns.Add("AMOUNT",typeof(decimal));
			Lines.Tables["TRANS"].Columns.Add("QTY",typeof(int));
			Lines.Tables["TRANS"].Columns.Add("DISCPER",typeof(decimal));
			Lines.Tables["TRANS"].Columns.Add("DISCAMT",typeof(decimal));
			Lines.Tables["TRANS"].Columns.Add("SUBTOTAL",typeof(decimal));
			Lines.Tables["TRANS"].Columns.Add("TAXTOTAL",typeof(decimal));
			// IDBOOK and IDTRIP hold long IDs as strings, so BookingExists has to convert them
			// back.
			Lines.Tables["TRANS"].Columns.Add("IDBOOK",typeof(string));
			Lines.Tables["TRANS"].Columns.Add("IDTRIP",typeof(string));
			Lines.Tables["TRANS"].Columns.Add("TRIPTIME",typeof(string));

			Lines.Tables["TRANS"].Columns.Add("AMTTAX1",typeof(decimal));
			Lines.Tables["TRANS"].Columns.Add("AMTTAX2",typeof(decimal));
			Lines.Tables["TRANS"].Columns.Add("AMTTAX3",typeof(decimal));
			Lines.Tables["TRANS"].Columns.Add("AMTTAX4",typeof(decimal));
			Lines.Tables["TRANS"].Columns.Add("AMTTAX5",typeof(decimal));
			Lines.Tables["TRANS"].Columns.Add("BASETAX1",typeof(decimal));
			Lines.Tables["TRANS"].Columns.Add("BASETAX2",typeof(decimal));
			Lines.Tables["TRANS"].Columns.Add("BASETAX3",typeof(decimal));
			Lines.Tables["TRANS"].Columns.Add("BASETAX4",typeof(decimal));
			Lines.Tables["TRANS"].Columns.Add("BASETAX5",typeof(decimal));
			Lines.Tables["TRANS"].Columns.Add("RATETAX1",typeof(decimal));
			Lines.Tables["TRANS"].Columns.Add("RATETAX2",typeof(decimal));
			Lines.Tables["TRANS"].Columns.Add("RATETAX3",typeof(decimal));
			Lines.Tables["TRANS"].Columns.Add("RATETAX4",typeof(decimal));
			Lines.Tables["TRANS"].Columns.Add("RATETAX5",typeof(decimal));
			Lines.Tables["TRANS"].Columns.Add("SWTAXINCL1",typeof(Int16));
			Lines.Tables["TRANS"].Columns.Add("SWTAXINCL2",typeof(Int16));
			Lines.Tables["TRANS"].Columns.Add("SWTAXINCL3",typeof(Int16));
			Lines.Tables["TRANS"].Columns.Add("SWTAXINCL4",typeof(Int16));
			Lines.Tables["TRANS"].Columns.Add("SWTAXINCL5",typeof(Int16));
			Lines.Tables["TRANS"].Columns.Add("TAXSTTS1",typeof(Int16));
			Lines.Tables["TRANS"].Columns.Add("TAXSTTS2",typeof(Int16));
			Lines.Tables["TRANS"].Columns.Add("TAXSTTS3",typeof(Int16));
			Lines.Tables["TRANS"].Columns.Add("TAXSTTS4",typeof(Int16));
			Lines.Tables["TRANS"].Columns.Add("TAXSTTS5",typeof(Int16));
			AddColumn("TOUR",typeof(string));
			AddColumn("SEATS",typeof(int));
			AddColumn("EQUIP",typeof(string));
			AddColumn("TRIPDATE",typeof(string));
			AddColumn("PRICECODE",typeof(string));
			AddColumn("DURATION",typeof(string));
			AddColumn("FCURAMT",typeof(decimal));
			AddColumn("NAME",typeof(string));
			AddColumn("FCUR",typeof(bool));
			AddColumn("TOURID",typeof(string));
		}

		/// <summary>
		/// Strings default to an empty string, and Int16, Int32 and decimal columns default to 0. A
		/// bool column such as FCUR gets no default and stays DBNull until set, which happens only
		/// in the non-refund paths of AddPayment.
		/// </summary>
		private void AddColumn(string ColName, Type ColDataType)
		{
			DataColumn colNew = new DataColumn();
			colNew.AllowDBNull = true;
			colNew.ColumnName = ColName;
			colNew.DataType = ColDataType;
			if (ColDataType == typeof(string))
				colNew.DefaultValue = "";
			else
				if ((ColDataType == typeof(Int16)) || (ColDataType == typeof(Int32)) || (ColDataType == typeof(decimal)))
					colNew.DefaultValue = 0;
			this.Lines.Tables["TRANS"].Columns.Add(colNew);
			colNew.Dispose();
		}

		/// <summary>
		/// Checks the price, then the quantity, then the category, and returns at the first failure
		/// with its message.
		/// </summary>
		private bool ItemIsValid(ref Item newItem, out string ValidateMessage)
		{
			ValidateMessage = "";
			
			if (newItem.Price <= 0)
			{
				ValidateMessage = "The price must be greater than 0";
				return false;
			}

			if (newItem.Quantity <= 0)
			{
				ValidateMessage = "The quantity must be greater than 0";
				return false;
			}

			// Only an exactly empty string fails here. A category of spaces passes, unlike in
			// PaymentIsValid, which trims.
			if (newItem.CategoryCode == "")
			{
				ValidateMessage = "A category must be selected";
				return false;
			}

			return true;
		}
		
		private bool PaymentIsValid(ref PaymentItem Payment, out string ValidateMessage)
		{
			ValidateMessage = "";
			
			if (Payment.Price <= 0)
			{
				ValidateMessage = "The payment amount must be greater than 0";
				return false;
			}

			if (Payment.CategoryCode.Trim() == "")
			{
				ValidateMessage = "A payment type must be selected";
				return false;
			}

			// A negative total means a refund is being paid out; the payouts may not exceed the
			// refund amount.
			if (transTotal < 0)
			{
				// TotalDue is negative during a refund. After a -30 refund with 10 already paid
				// out it is -20, so at most 20 more may be paid.
				if (Payment.Price > -transTotalDue)
				{
					ValidateMessage = "A refund payment can not be more than the refund amount";
					return false;
				}

			}
			else
			{
				// With a total of 50 and 50 already paid, any further payment is rejected.
				if (paymentTotal >= transTotal)
				{
					ValidateMessage = "There is no outstanding balance";
					return false;
				}

				// Only tender types that allow change may exceed TotalDue: with 12.50 due, a 20
				// tender needs AllowChange.
				if ((!Payment.AllowChange) && (Payment.Price > TotalDue))
				{
					ValidateMessage = "This payment type can not be more than the outstanding balance.";
					return false;
				}
			}

            return true;
		}

		/// <summary>
		/// Rebuilds every total from the rows on each call, so repeated calls give the same result.
		/// Each row needs DISCAMT, QTY, SUBTOTAL or AMOUNT, TAXTOTAL and AMTTAX1 to AMTTAX5 filled,
		/// because Convert throws on DBNull.
		/// </summary>
		private void CalculateTotals()
		{
			subTotal = 0;
			taxTotal = 0;
			transTotal = 0;
			transTotalDue = 0;
			paymentTotal = 0;
			transChange = 0;
			ticketCount = 0;
			discountTotal = 0;

			for(int i=0;i<5;i++)
				authorityTotals[i] = 0;

			foreach(DataRow row in Lines.Tables["TRANS"].Rows)
			{
				if (row["TRANSTYPE"].ToString() != "Payment")
				{
					// The discount total is the unit discount times the quantity: a discount of 5
					// on quantity 3 adds 15. Deposit rows add 0.
					discountTotal += Convert.ToDecimal(row["DISCAMT"]) * Convert.ToInt32(row["QTY"]); 
					subTotal += Convert.ToDecimal(row["SUBTOTAL"]);
				}
				else
					paymentTotal += Convert.ToDecimal(row["AMOUNT"]);

				if (row["TRANSTYPE"].ToString() == "Ticket")
					ticketCount++;

				taxTotal += Convert.ToDecimal(row["TAXTOTAL"]);
				authorityTotals[0] += Convert.ToDecimal(row["AMTTAX1"]);
				authorityTotals[1] += Convert.ToDecimal(row["AMTTAX2"]);
				authorityTotals[2] += Convert.ToDecimal(row["AMTTAX3"]);
				authorityTotals[3] += Convert.ToDecimal(row["AMTTAX4"]);
				authorityTotals[4] += Convert.ToDecimal(row["AMTTAX5"]);
			}

			// A subtotal of 45 plus tax of 4.50 gives a total of 49.50.
			transTotal = subTotal + taxTotal;

			if (transTotal < 0)
			{
				// During a refund, payouts are negative amounts. A total of -30 with -10 paid out
				// leaves -20 due and sets change to -10.
				transTotalDue = (transTotal - paymentTotal);
				transChange = paymentTotal;
			}
			else
			{
				// A total of 49.50 with 60 paid gives change of 10.50 and 0 due. With 20 paid
				// there is no change and 29.50 is due.
				if (paymentTotal >= transTotal)
					transChange = paymentTotal - transTotal;

				transTotalDue = (transTotal - (paymentTotal - transChange));

			}
		}

		protected void OnRowChanged(object sender, DataRowChangeEventArgs args)
		{
	
			if (args.Action == DataRowAction.Add)
			{
				args.Row["IDTRANS"] = transID;
				args.Row["LINENO"] = nextLineNum;
				nextLineNum += 1;
			}
			CalculateTotals();
		}

		/// <summary>
		/// Keeps the totals in step when a line is removed from the table, for example through the
		/// bound grid.
		/// </summary>
		private void Transaction_RowDeleted(object sender, DataRowChangeEventArgs e)
		{
			CalculateTotals();
		}

		private void Transaction_RowDeleting(object sender, DataRowChangeEventArgs e)
		{
		}

		public string TransactionID
		{
			get	{	return(transID); }
		}

		/// <summary>
		/// Setting this changes the LINENO that the next added row receives.
		/// </summary>
		public int NextLineNumber
		{
			get { return(nextLineNum); }
			set { nextLineNum = value; }
		}

		public string RegisterID
		{
			get	{ return(registerID);}
		}

		public string UserName
		{
			get	{ return(userName);}
			set	{ userName = value; }
		}

		public decimal TransactionDate
		{
			get { return(transDate); }
		}

		public decimal TransactionTime
		{
			get { return(transTime); }
		}

		public DataRowCollection TransactionLines
		{
			get	{ return(Lines.Tables[0].Rows);}
		}

		public decimal Tax
		{
			get { return(taxTotal);}
		}

		public decimal SubTotal
		{
			get { return(subTotal);}
		}

		public decimal DiscountTotal
		{
			get { return(discountTotal);}
		}

		public decimal Total
		{
			get {return(transTotal);}
		}

		public decimal TotalDue
		{
			get { return(transTotalDue); }
		}

		public decimal PaymentTotal
		{
			get { return(paymentTotal);}
		}

		public decimal Change
		{
			get { return(transChange);}
		}

		public Taxes TaxInfo
		{
			get { return(this.transTaxes); }
		}

		/// <summary>
		/// Returns the array field itself, so writes through it change this transaction's sums
		/// until the next CalculateTotals.
		/// </summary>
		public decimal[] AuthorityTotals
		{
			get { return(authorityTotals); }
		}

		/// <summary>
		/// Counts rows typed Ticket, not seats: one ticket row with QTY 3 counts once.
		/// </summary>
		public int TicketCount
		{
			get { return(ticketCount); }
		}
	}
}

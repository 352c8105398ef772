/*
 * Holds an invoice as plain public fields so XmlSerializer can write it: a header with totals and
 * five-slot tax arrays, a list of detail lines and a list of payments. Details and Payments are
 * untyped ArrayLists, and their XmlArrayItem attributes give the serializer the element type, so
 * only InvoiceDetail objects belong in Details and only InvoicePayment objects in Payments. Every
 * array starts at five elements, matching the five numbered tax column groups of the invoice
 * tables.
 */
using System.Collections;
using System.Xml.Serialization;

namespace TourData
{
	/// <summary>
	/// An invoice posted to the server: its header, detail lines and payments.
	/// </summary>
	public class Invoice
	{
		public string RegisterID;
		public decimal TransactionDate;
		public decimal TransactionTime;
		public string UserName;
		public string TaxCodeGroup;
		public decimal SubTotal;
		public decimal Total;
		public decimal PaymentTotal;
		public string AudtOrg;
		/// <summary>
		/// Each tax array is created with exactly five elements, so a sixth slot would throw rather
		/// than grow the array.
		/// </summary>
		public decimal[] BaseTax = new decimal[5];
		public decimal[] TaxAmount = new decimal[5];
		public string[] TaxCode = new string[5];
		public short[] TaxClass = new short[5];
		[XmlArrayItem(typeof(InvoiceDetail))]
		public ArrayList Details = new ArrayList();
		[XmlArrayItem(typeof(InvoicePayment))]
		public ArrayList Payments = new ArrayList();
	}

	public class InvoiceDetail
	{
		public int LineNumber;
		public string PriceCategory;
		public decimal Price;
		public decimal Discount;
		public decimal DiscountPercent;
		public short Quantity;
		public decimal BottleDeposit;
		public string Description;
		public int BookingID;
		public decimal TaxTotal;
		public decimal Total;
		public decimal[] BaseTax = new decimal[5];
		public decimal[] TaxAmount = new decimal[5];
		public decimal[] TaxRate = new decimal[5];
		public short[] TaxClass = new short[5];
		public short[] TaxIncluded = new short[5];
	}

	public class InvoicePayment
	{
		public short PaymentNumber;
		public string PaymentCode;
		public decimal Amount;
		public decimal USAmount;
	}
}

/*
 * Builds an untyped DataSet with three tables: an invoice header (TMINVH), its detail lines
 * (TMINVD) and its payments (TMPYMT). All columns are added in code when the set is constructed,
 * and callers fill the rows. Each table begins with IDREG, TRANSDATE and TRANSTIME, but no
 * relation or primary key is declared, so any link among header, detail and payment rows rests on
 * those values alone. The column order matters to code that copies rows by position, such as the
 * journal set cloned from these tables.
 */
using System;
using System.Data;

namespace TourClient
{
	/// <summary>
	/// The invoice tables of Transactions.mdb, with the columns AddInvoiceHeader, AddInvoiceDetails and AddInvoicePayments write.
	/// </summary>
	public class dsInvoice : DataSet
	{
		/// <summary>
		/// Assigned once in InitClass and never replaced, so each property always returns the same
		/// instance that sits in Tables.
		/// </summary>
		private DataTable tableTMINVH;
		private DataTable tableTMINVD;
		private DataTable tableTMPYMT;

		public dsInvoice()
		{
			// InitClass runs inside the constructor, so the three table properties are never null
			// once an instance exists.
			InitClass();
		}

		public DataTable TMINVH
		{
			get { return tableTMINVH; }
		}

		public DataTable TMINVD
		{
			get { return tableTMINVD; }
		}

		public DataTable TMPYMT
		{
			get { return tableTMPYMT; }
		}

		private void InitClass()
		{
			// DataSetName also becomes the root element name when the set is written as XML.
			this.DataSetName = "dsInvoice";

			tableTMINVH = new DataTable("TMINVH");
			tableTMINVH.Columns.Add("IDREG", typeof(System.String));
			// Dates and times are stored as decimals, not DateTime, so any conversion to or from a
			// date happens outside this set.
			tableTMINVH.Columns.Add("TRANSDATE", typeof(System.Decimal));
			tableTMINVH.Columns.Add("TRANSTIME", typeof(System.Decimal));
			tableTMINVH.Columns.Add("CODETAXGRP", typeof(System.String));
			tableTMINVH.Columns.Add("CODETAX1", typeof(System.String));
			tableTMINVH.Columns.Add("CODETAX2", typeof(System.String));
			tableTMINVH.Columns.Add("CODETAX3", typeof(System.String));
			tableTMINVH.Columns.Add("CODETAX4", typeof(System.String));
			tableTMINVH.Columns.Add("CODETAX5", typeof(System.String));
			// The tax data forms column groups numbered 1 to 5 (CODETAX, TAXSTTS, BASETAX,
			// AMTTAX), each one column per slot of Invoice's five-element tax arrays; TAXSTTS is
			// Int16, like the short TaxClass array.
			tableTMINVH.Columns.Add("TAXSTTS1", typeof(System.Int16));
			tableTMINVH.Columns.Add("TAXSTTS2", typeof(System.Int16));
			tableTMINVH.Columns.Add("TAXSTTS3", typeof(System.Int16));
			tableTMINVH.Columns.Add("TAXSTTS4", typeof(System.Int16));
			tableTMINVH.Columns.Add("TAXSTTS5", typeof(System.Int16));
			tableTMINVH.Columns.Add("BASETAX1", typeof(System.Decimal));
			tableTMINVH.Columns.Add("BASETAX2", typeof(System.Decimal));
			tableTMINVH.Columns.Add("BASETAX3", typeof(System.Decimal));
			tableTMINVH.Columns.Add("BASETAX4", typeof(System.Decimal));
			tableTMINVH.Columns.Add("BASETAX5", typeof(System.Decimal));
			tableTMINVH.Columns.Add("AMTTAX1", typeof(System.Decimal));
			tableTMINVH.Columns.Add("AMTTAX2", typeof(System.Decimal));
			tableTMINVH.Columns.Add("AMTTAX3", typeof(System.Decimal));
			tableTMINVH.Columns.Add("AMTTAX4", typeof(System.Decimal));
			tableTMINVH.Columns.Add("AMTTAX5", typeof(System.Decimal));
			tableTMINVH.Columns.Add("SUBTOTAL", typeof(System.Decimal));
			tableTMINVH.Columns.Add("TOTAL", typeof(System.Decimal));
			tableTMINVH.Columns.Add("TOTALPAID", typeof(System.Decimal));
			tableTMINVH.Columns.Add("USERNAME", typeof(System.String));
			tableTMINVH.Columns.Add("LOCATION", typeof(System.String));
			tableTMINVH.Columns.Add("TICKCNT", typeof(System.Int32));
			// Tables are added in header, detail, payment order, so Tables[0], Tables[1] and
			// Tables[2] reach them by index as well.
			this.Tables.Add(tableTMINVH);

			tableTMINVD = new DataTable("TMINVD");
			tableTMINVD.Columns.Add("IDREG", typeof(System.String));
			tableTMINVD.Columns.Add("TRANSDATE", typeof(System.Decimal));
			tableTMINVD.Columns.Add("TRANSTIME", typeof(System.Decimal));
			// LINENO and QTY are Int32 here, while InvoiceDetail keeps Quantity as a short, so a
			// quantity moved from this column into that class must fit in a short.
			tableTMINVD.Columns.Add("LINENO", typeof(System.Int32));
			tableTMINVD.Columns.Add("IDPRCAT", typeof(System.String));
			tableTMINVD.Columns.Add("DESCR", typeof(System.String));
			tableTMINVD.Columns.Add("PRICE", typeof(System.Decimal));
			tableTMINVD.Columns.Add("QTY", typeof(System.Int32));
			tableTMINVD.Columns.Add("BDEPAMT", typeof(System.Decimal));
			tableTMINVD.Columns.Add("DISCPER", typeof(System.Decimal));
			tableTMINVD.Columns.Add("DISCAMT", typeof(System.Decimal));
			tableTMINVD.Columns.Add("TOTAL", typeof(System.Decimal));
			tableTMINVD.Columns.Add("TOTTAX", typeof(System.Decimal));
			tableTMINVD.Columns.Add("BASETAX1", typeof(System.Decimal));
			tableTMINVD.Columns.Add("BASETAX2", typeof(System.Decimal));
			tableTMINVD.Columns.Add("BASETAX3", typeof(System.Decimal));
			tableTMINVD.Columns.Add("BASETAX4", typeof(System.Decimal));
			tableTMINVD.Columns.Add("BASETAX5", typeof(System.Decimal));
			tableTMINVD.Columns.Add("TAXSTTS1", typeof(System.Int16));
			tableTMINVD.Columns.Add("TAXSTTS2", typeof(System.Int16));
			tableTMINVD.Columns.Add("TAXSTTS3", typeof(System.Int16));
			tableTMINVD.Columns.Add("TAXSTTS4", typeof(System.Int16));
			tableTMINVD.Columns.Add("TAXSTTS5", typeof(System.Int16));
			// SWTAXINCL1 to 5 are Int16 switches, one for each tax slot, shaped like an invoice
			// detail's TaxIncluded array.
			tableTMINVD.Columns.Add("SWTAXINCL1", typeof(System.Int16));
			tableTMINVD.Columns.Add("SWTAXINCL2", typeof(System.Int16));
			tableTMINVD.Columns.Add("SWTAXINCL3", typeof(System.Int16));
			tableTMINVD.Columns.Add("SWTAXINCL4", typeof(System.Int16));
			tableTMINVD.Columns.Add("SWTAXINCL5", typeof(System.Int16));
			tableTMINVD.Columns.Add("RATETAX1", typeof(System.Decimal));
			tableTMINVD.Columns.Add("RATETAX2", typeof(System.Decimal));
			tableTMINVD.Columns.Add("RATETAX3", typeof(System.Decimal));
			tableTMINVD.Columns.Add("RATETAX4", typeof(System.Decimal));
			tableTMINVD.Columns.Add("RATETAX5", typeof(System.Decimal));
			tableTMINVD.Columns.Add("AMTTAX1", typeof(System.Decimal));
			tableTMINVD.Columns.Add("AMTTAX2", typeof(System.Decimal));
			tableTMINVD.Columns.Add("AMTTAX3", typeof(System.Decimal));
			tableTMINVD.Columns.Add("AMTTAX4", typeof(System.Decimal));
			tableTMINVD.Columns.Add("AMTTAX5", typeof(System.Decimal));
			// IDBOOK is Int32, like InvoiceDetail.BookingID, and it holds the booking a detail
			// line belongs to.
			tableTMINVD.Columns.Add("IDBOOK", typeof(System.Int32));
			tableTMINVD.Columns.Add("TYPE", typeof(System.String));
			this.Tables.Add(tableTMINVD);

			tableTMPYMT = new DataTable("TMPYMT");
			tableTMPYMT.Columns.Add("IDREG", typeof(System.String));
			tableTMPYMT.Columns.Add("TRANSDATE", typeof(System.Decimal));
			tableTMPYMT.Columns.Add("TRANSTIME", typeof(System.Decimal));
			// PYMTNUM is Int32 and PYMTDATE a decimal like TRANSDATE; USAMOUNT is a second amount
			// column beside AMOUNT, matching InvoicePayment's Amount and USAmount.
			tableTMPYMT.Columns.Add("PYMTNUM", typeof(System.Int32));
			tableTMPYMT.Columns.Add("PYMTDATE", typeof(System.Decimal));
			tableTMPYMT.Columns.Add("IDPYMT", typeof(System.String));
			tableTMPYMT.Columns.Add("AMOUNT", typeof(System.Decimal));
			tableTMPYMT.Columns.Add("USERNAME", typeof(System.String));
			tableTMPYMT.Columns.Add("USAMOUNT", typeof(System.Decimal));
			this.Tables.Add(tableTMPYMT);
		}
	}
}

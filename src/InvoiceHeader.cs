/*
 * Holds an invoice header's register name, transaction date and time, and the next line number.
 * Clear, also called by the constructor, blanks the name, sets date and time to zero and starts
 * line numbering at 1.
 */
namespace TourClient
{
	/// <summary>
	/// InvoiceHeader wraps up all invoice header information.
	/// </summary>
	public class InvoiceHeader
	{
		public InvoiceHeader()
		{
			Clear();
		}
		public void Clear()
		{
			regName = "";
			transDate = 0;
			transTime = 0;
			nextLineNo = 1;
		}

		#region properties
		private string regName;
		public string RegisterName
		{
			get {return regName;}
			set {regName = value;}
		}
		private decimal transDate;
		public decimal TransDate
		{
			get {return transDate;}
			set {transDate = value;}
		}
		private decimal transTime;
		public decimal TransTime
		{
			get {return transTime;}
			set {transTime = value;}
		}
		private int nextLineNo;
		public int NextLineNo
		{
			get {return nextLineNo;}
			set {nextLineNo = value;}
		}
		#endregion
	}  //class InvoiceHeader
}  //namespace TourClient

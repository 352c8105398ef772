/*
 * Adds two flags to Item, whether the payment is in US currency and whether it allows change, and
 * both start false when constructed.
 */
namespace TourClient
{
	/// <summary>
	/// Summary description for PaymentItem.
	/// </summary>
	public class PaymentItem: Item
	{
		private bool usCurrency;
		private bool allowChange;

		public PaymentItem() : base()
		{
			usCurrency = false;
			allowChange = false;
		}

		public bool USCurrency
		{
			get { return this.usCurrency; }
			set { this.usCurrency = value; }
		}

		public bool AllowChange
		{
			get { return this.allowChange; }
			set { this.allowChange = value; }
		}
	}
}

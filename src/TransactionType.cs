namespace TourClient
{
	/// <summary>
	/// Summary description for TransactionType.
	/// </summary>
	public enum TransactionType
	{
		/// <summary>
		/// Values start at 1, so the default value 0 is neither SALE nor REFUND.
		/// </summary>
		SALE = 1, REFUND = 2
	}
}

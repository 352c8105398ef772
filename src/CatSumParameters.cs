using System;

namespace TourClient
{
	/// <summary>
	/// Summary description for CatSumParameters.
	/// </summary>
	public struct CatSumParameters
	{
		/// <summary>
		/// Date and the From/To category and equipment ranges that select the category summary.
		/// </summary>
		public DateTime Date;
		public string FromCategory;
		public string ToCategory;
		public string FromEquipment;
		public string ToEquipment;
	}
}

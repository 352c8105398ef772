using System;
using System.Data;
using System.Windows.Forms;
using TourData;
using C1.Win.C1FlexGrid;

namespace TourClient
{
	/// <summary>
	/// A wrapper class for trip information.
	/// </summary>
	public class TripInfo
	{
		public string Time;
		public string Equipment;
		public long TripID;
		public int SeatsAvailable;
		public int Capacity;
		public int SeatsBooked;
		public bool Private;
		public int TentativeCount;
		public int TripRow;
		public int TripColumn;
		public string TourID;
		public string Duration;
		public bool Locked;
		private string CellMainText;
		private string CellInfoText;
		private C1FlexGrid grid;

		/// <summary>
		/// The grid is kept and read by later calls; all fields start empty or zero.
		/// </summary>
		public TripInfo(ref C1FlexGrid flexGrid)
		{
			Time = "";
			Equipment = "";
			TripID = 0;
			SeatsAvailable = 0;
			Capacity = 0;
			SeatsBooked = 0;
			Private = false;
			TentativeCount = 0;
			TripRow = 0;
			TripColumn = 0;
			TourID = "";
			Duration = "";
			grid = flexGrid;
			Locked = false;
		}  // TripInfo
		/// <summary>
		/// Row 0 and column 0 are header cells, so they clear the fields and return false. Any other
		/// cell clears them too before it is read, so a blank cell keeps nothing of the trip before.
		/// The time comes from column 0 and the equipment from the column caption.
		/// </summary>
		public bool GetTripProperties(int Row, int Col)
		{
			if(Row == 0 || Col == 0)
			{
				Clear();
				return false;
			}
			
			Clear();
			TripRow = Row;
			TripColumn = Col;
			Time = grid.GetData(Row,0).ToString();
			Equipment = grid.Cols[Col].Caption;
			CellMainText = grid.GetData(Row,Col).ToString();
			
			// Trip details are filled only when the cell shows text; they are stored serialized in
			// the next column, Col + 1.
			if(CellMainText.Trim().Length > 0)
			{
				TripInformation tmp = new TripInformation();
				GlobalDefines.Defines.DeserializeTripInformation(ref tmp, grid.GetData(Row,Col + 1).ToString());
				SeatsAvailable = tmp.SeatsAvailable;
				SeatsBooked = tmp.Booked;
				Capacity = tmp.Capacity;
				TripID = tmp.TripID;
				Private = tmp.Private;
				TentativeCount = tmp.TentativeSeats;
				// A Closed status is reported as Locked.
				if(tmp.Status == TripStatus.Closed) Locked = true;
				else Locked = false;
			}
   			return true;
		}  //GetTripProperties
		/// <summary>
		/// Rewrites only the Private flag in the serialized data at Col + 1, keeping the other
		/// fields.
		/// </summary>
		public void SetTripInfo(int Row, int Col, bool TripIsPrivate)
		{
			TripInformation tmp = new TripInformation();
			GlobalDefines.Defines.DeserializeTripInformation(ref tmp, grid.GetData(Row,Col + 1).ToString());
			if(TripIsPrivate) tmp.Private = true;
			else tmp.Private = false;
			string str = GlobalDefines.Defines.SerializeTripInformation(ref tmp);
			grid.SetData(Row,Col + 1, str);
		}  //SetTripInfo
		public void Clear()
		{
			Time = "";
			Equipment = "";
			TripID = 0;
			SeatsAvailable = 0;
			Capacity = 0;
			SeatsBooked = 0;
			Private = false;
			TentativeCount = 0;
			TripRow = 0;
			TripColumn = 0;
			TourID = "";
			Duration = "";
			Locked = false;
		}  //Clear
	}  //class TripInfo
}  //namspace TourClient

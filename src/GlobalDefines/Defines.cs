/*
 * Static helpers shared by the program, with no state beyond constants. GetConnectionStrings reads
 * two connection strings from the application configuration and puts a fixed password wherever the
 * "[PASSWORD]" token appears. The Format* methods convert between DateTime or "HH:mm" text and
 * numeric values laid out as yyyyMMdd dates and HHmmsscc times. The serialization pair turns a
 * TourData.TripInformation into a Base64 string with BinaryFormatter and back again, so a string
 * from SerializeTripInformation is the input DeserializeTripInformation expects.
 */
using System;
using System.IO;
using System.Configuration;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;


namespace GlobalDefines
{
	/// <summary>
	/// Summary description for Defines.
	/// </summary>
	/// 
	public class Defines
	{
		#region Type declarations
		public enum ConnectionStatus
		//::::::::::::::::::::::::::::::::::::::::::::::::::::::
		//
		//	Enum for the online/offline mode to use
		//
		//	Values:
		//		Offline		=> use database
		//		Online		=> use Web Service
		//		None		=> Neither 
		//:::::::::::::::::::::::::::::::::::::::::::::::::::::::

		{
			Offline,
			Online,
			None
		};
		
		public struct DBConnectionStrings
		//::::::::::::::::::::::::::::::::::::::::::::::::::::::
		//
		//	Database connection strings
		//
		//:::::::::::::::::::::::::::::::::::::::::::::::::::::::
		{
			public string LookupConnection;
			public string TransConnection;
		};
		
		public struct AppSettings
		//::::::::::::::::::::::::::::::::::::::::::::::::::::::
		//
		// Application wide settings
		//
		//:::::::::::::::::::::::::::::::::::::::::::::::::::::::
		{
			public ConnectionStatus		AppStatus;
			public string				UserName;
			public string				Password;
			public bool					SessionOpened;
			public string[]				SecurityResources;		
		};

		#endregion
		
		#region Public Fields
		// Security password
		public const string LOOKUP_PASSWORD = "<LOOKUP_PASSWORD>";	
		public const string TRANS_PASSWORD	= "<TRANS_PASSWORD>";	
		public const int TRANS_DB_VERSION	= 2;
		#endregion

	
		public Defines()
		{
		}


		
		#region Helper functions for converting time, dates and etc formats
		
		#region connections methods

		public static Defines.DBConnectionStrings GetConnectionStrings()
		//::::::::::::::::::::::::::::::::::::::::::::::::::::::
		//	
		//	Gets the connection strings from the app.config file and sets the password
		//
		//:::::::::::::::::::::::::::::::::::::::::::::::::::::::
		{
			Defines.DBConnectionStrings		Connections;
			// Every "[PASSWORD]" occurrence is replaced. If the key is missing, the indexer
			// returns null and Replace throws NullReferenceException.
			Connections.LookupConnection			= System.Configuration.ConfigurationSettings.AppSettings["LookupConnString"].Replace("[PASSWORD]", LOOKUP_PASSWORD);
			Connections.TransConnection				= System.Configuration.ConfigurationSettings.AppSettings["TransConnString"].Replace("[PASSWORD]", TRANS_PASSWORD);
			
			return Connections;
		}
		#endregion

		
		/// <summary>
		/// Pads to eight digits first because the numeric HHmmsscc value loses its leading zero, so
		/// 9301500 becomes "09301500" and returns "09:30". The result is a string returned as
		/// object.
		/// </summary>
		public static object FormatAccpacTimeToDisplayTime(object accpacTime)
		{
			string hour;
			//00000000
			hour		= accpacTime.ToString().PadLeft(8,'0');
			return hour.Substring(0,2) + ":" + hour.Substring(2,2);
		}

		public static decimal FormatTimeToAccpacTime(DateTime dtTime)
		//Formats the time according with the new specification
		//	
		//	Format = HH:mm:ss:cc
		//	where
		//		HH	= Hour
		//		mm	= Minutes
		//		ss	= Seconds
		//		cc	= Hundredths of a second
		//
		{
			string		time;

			// Each part is padded to two digits, and milliseconds are cut to hundredths by integer
			// division, so 14:05:07.368 gives "14050736". Before ten o'clock the decimal drops the
			// leading zero, for example 9050736.
			time = dtTime.Hour.ToString().PadLeft(2, '0') + dtTime.Minute.ToString().PadLeft(2, '0')
						+ dtTime.Second.ToString().PadLeft(2,'0')
						+ (dtTime.Millisecond / 10).ToString().PadLeft(2, '0');

			return Convert.ToDecimal(time);

		}

		public static decimal FormatDateToAccpacDate(DateTime dtDate)
		{
			string date;

			// The year is not padded but month and day are, so day 7 of month 3 ends in "0307" and
			// the value has eight digits for four-digit years.
			date = dtDate.Year.ToString() + (dtDate.Month.ToString()).PadLeft(2, '0') + dtDate.Day.ToString().PadLeft(2, '0');

			return Convert.ToDecimal(date);
		}

		/// <summary>
		/// Needs at least five characters with the hour at positions 0-1 and minutes at 3-4, so
		/// "16:00" gives 16000000, while "9:30" is too short and throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public static decimal FormatShortTimeToAccpacTime(string ShortTime)
		{
			// Formats 16:00 into 160000
			string hour = ShortTime.Substring(0,2);
			hour += ShortTime.Substring(3,2);
			hour += "0000";
			return Convert.ToDecimal(hour);
		}


		// returns time stamp
		public static string GetDateTimeStamp()
		{
			
			// DateTime.Now is read once so all parts come from the same instant, giving local time
			// as "yyyyMMdd HHmmss".
			DateTime now = DateTime.Now;
			string stamp = now.Year.ToString();
			stamp		+= now.Month.ToString().PadLeft(2,'0');
			stamp		+= now.Day.ToString().PadLeft(2,'0');
			stamp		+= " ";
			stamp		+= now.Hour.ToString().PadLeft(2,'0');
			stamp		+= now.Minute.ToString().PadLeft(2,'0');
			stamp		+= now.Second.ToString().PadLeft(2,'0');
			
			return stamp;
		}
		#endregion
		
		#region serializacion code
		/// <summary>
		/// Invalid Base64 throws FormatException. On success the caller's reference is replaced
		/// with the newly deserialized object.
		/// </summary>
		public static void DeserializeTripInformation(ref TourData.TripInformation Info, string CellData)
		{
			System.Runtime.Serialization.IFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			Byte[] binaryData = Convert.FromBase64String(CellData);
			MemoryStream memStream = new MemoryStream(binaryData);
			Info = (TourData.TripInformation)formatter.Deserialize(memStream);
			memStream.Close();
		}

		public static string SerializeTripInformation(ref TourData.TripInformation Info)
		{
			MemoryStream memStream = new MemoryStream();
			System.Runtime.Serialization.IFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			formatter.Serialize(memStream, Info);
			// The whole stream buffer is Base64-encoded, which DeserializeTripInformation decodes
			// before calling BinaryFormatter.Deserialize.
			string strCellData  = Convert.ToBase64String(memStream.GetBuffer());
			memStream.Close();
			return strCellData;
		}

		#endregion
	
	}
}

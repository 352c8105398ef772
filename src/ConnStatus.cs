/*
 * Declares a connection status class whose constructor and ChangeStatus method have empty bodies,
 * so creating one or calling ChangeStatus has no effect.
 */
using System.Drawing.Printing;
using System.Windows;
using System.Windows.Forms;
using System.Data.OleDb;
using GlobalDefines;

using TourClient.TService;

using TourClient;
using TourUtil;
using TourData;

namespace TourClient
{
	public class ConnStatus
	{
        public ConnStatus()
        {
             
        }

        public void ChangeStatus()
        {
        }

	}
}

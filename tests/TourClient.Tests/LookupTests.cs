using System;
using System.IO;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Xunit;

namespace TourClient.Tests
{
	/// <summary>
	/// The start-up jobs on the two databases the build makes beside the tests (Tours.mdb,
	/// Transactions.mdb): sign-in and rights, taxes, lookups, the register's settings. The lookups
	/// show a message box on an error; FormDriver answers it, so a test cannot hang on one.
	/// </summary>
	public class LookupTests
	{
		static readonly string logPath = AppDomain.CurrentDomain.BaseDirectory;

		[Theory]
		[InlineData("ADMIN", "admin", true)]
		[InlineData("ADMIN", "WRONG", false)]
		[InlineData("NOBODY", "ADMIN", false)]
		public void SignIn(string user, string password, bool accepted)
		{
			Security security = new Security(logPath);

			Assert.Equal(accepted, security.Authenticate("", user, password));
			Assert.Equal(accepted ? user : "", security.UserID);
		}

		[Fact]
		public void ClerkLacksTheRightsAdminHas()
		{
			Security clerk = new Security(logPath);
			Security admin = new Security(logPath);
			Assert.True(clerk.Authenticate("", "CLERK", "CLERK"));
			Assert.True(admin.Authenticate("", "ADMIN", "ADMIN"));

			Assert.True(clerk.CheckSecurityResource("TMDISCNT"));
			foreach (string right in new[] { "TMREFUND", "TMCLOSE", "TMLOCK" })
			{
				Assert.False(clerk.CheckSecurityResource(right));
				Assert.True(admin.CheckSecurityResource(right));
			}

			// A failed sign-in on the same object keeps none of the clerk's rights.
			Assert.False(clerk.Authenticate("", "CLERK", "WRONG"));
			Assert.False(clerk.CheckSecurityResource("TMDISCNT"));
		}

		[Fact]
		public void TaxedCategoryPaysTheAuthoritysRate()
		{
			Taxes taxes = new Taxes();

			Assert.Equal(7.50m, taxes.CalculateTax("ADULT", 100m, 2));
			Assert.Equal("VAT", taxes.TaxAuthorities[0]);
			Assert.Equal(15.00m, taxes.TaxAmounts[0]);
		}

		[Fact]
		public void VoucherPriceCodeIsFoundAndAPlainOneIsNot()
		{
			using (new FormDriver())
			{
				Assert.True(Lookups.PriceCodeIsVoucher("SUNV", "SUNSET"));
				Assert.False(Lookups.PriceCodeIsVoucher("SUNA", "SUNSET"));
			}
		}

		[Fact]
		public void ExchangeRateIsRead()
		{
			using (new FormDriver())
				Assert.Equal(1.35m, Lookups.GetExchangeRate());
		}

		[Fact]
		public void VersionOneDatabaseIsBroughtToFive()
		{
			string db = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Transactions.mdb");
			string saved = db + ".saved";
			File.Copy(db, saved, true);
			try
			{
				File.Delete(db);
				Sql(db, "CREATE TABLE OPTIONS (IDOPT VARCHAR(6), IDREG VARCHAR(6), LOCATION VARCHAR(30), DEFCATCODE INTEGER, DEFPAYCODE INTEGER);" +
					"INSERT INTO OPTIONS VALUES ('T01', 'OLD1', 'Pier', 1, 2);" +
					"CREATE TABLE TMINVH (IDREG VARCHAR(6), TRANSDATE DECIMAL(9,0), TRANSTIME DECIMAL(9,0));" +
					"INSERT INTO TMINVH VALUES ('OLD1', 20050801, 10000000);" +
					"CREATE TABLE TMPYMT (IDREG VARCHAR(6), USAMOUNT DOUBLE);" +
					"CREATE TABLE PYMTJ (IDREG VARCHAR(6), USAMOUNT DOUBLE)");
				// As the main form does: its log file first, then the register (both beside the
				// program, where the register rotates the log).
				new LogFile(Application.StartupPath);

				Register register = new Register();

				Assert.Equal("OLD1", register.Name);
				Assert.Equal(2, register.DefaultPaymentType);
				Assert.Equal("5 1 0", Sql(db, "SELECT VERSION || ' ' || NEXTCLOSE || ' ' || RETRYCNT FROM OPTIONS, TMINVH").ToString());
				// The upgrade dates the log 9/1/2005, so the start-up rotates it and dates it today.
				Assert.Equal(DateTime.Today, ((DateTime)Sql(db, "SELECT LOGDATE FROM OPTIONS")).Date);
			}
			finally
			{
				File.Copy(saved, db, true);
				File.Delete(saved);
			}
		}

		static object Sql(string db, string sql)
		{
			using (SqliteConnection c = new SqliteConnection("Data Source=" + db + ";Journal Mode=WAL"))
			{
				c.Open();
				using (SqliteCommand cmd = new SqliteCommand(sql, c))
				{
					if (sql.StartsWith("SELECT"))
						return cmd.ExecuteScalar();
					cmd.ExecuteNonQuery();
					return null;
				}
			}
		}
	}
}

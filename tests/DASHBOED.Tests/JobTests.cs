using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DASHBOED.BL;
using DASHBOED.PL;
using Xunit;

namespace DASHBOED.Tests
{
    /// <summary>
    /// Starts the built SQL Server stand-in on Database/ and this project's data/, and stops it.
    /// </summary>
    public class StandIn : IDisposable
    {
        Process process;

        public StandIn()
        {
            // Five levels up from the test output folder is the repository root, given the usual
            // bin/configuration/framework layout under tests/DASHBOED.Tests. The folder arguments
            // below are relative to it through WorkingDirectory.
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
            string server = Directory.GetFiles(Path.Combine(root, "stubs/SqlServer/bin"), "SqlServer.dll", SearchOption.AllDirectories).First();
            process = Process.Start(new ProcessStartInfo("dotnet", "\"" + server + "\" Database tests/DASHBOED.Tests/data")
            {
                WorkingDirectory = root,
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            if (process.StandardOutput.ReadLine() == null)
                throw new InvalidOperationException("the SQL Server stand-in did not start");
        }

        public void Dispose()
        {
            process.Kill();
            process.WaitForExit();
        }
    }

    public class JobTests : IClassFixture<StandIn>
    {
        static readonly DateTime March1 = new DateTime(2024, 3, 1), March31 = new DateTime(2024, 3, 31);
        CLS_SALER saler = new CLS_SALER();

        static object[][] Rows(DataTable table)
        {
            // Doubles are rounded to two places so that sums such as 52.5 compare equal to
            // literals despite floating-point error; other values pass through unchanged.
            return table.Rows.Cast<DataRow>().Select(r => r.ItemArray.Select(v => v is double d ? Math.Round(d, 2) : v).ToArray()).ToArray();
        }

        [Fact]
        public void BranchListHasOnlyBranchesWithAnImageSizeRow()
        {
            DataTable branches = saler.Branch();
            Assert.Equal(new[] { 1, 2 }, branches.Rows.Cast<DataRow>().Select(r => (int)r["BranchId"]));
            Assert.Equal("North", branches.Rows[0]["Name"]);
        }

        [Fact]
        public void MonthListComesFromTheTargetsDatabase()
        {
            Assert.Equal(new[] { new object[] { 2, "February" }, new object[] { 3, "March" } }, Rows(saler.Month()));
        }

        [Fact]
        public void AppSalesTakeType4OrACommissionAndTatbek1Type4Only()
        {
            // The last column is the sum of the two before it: 200 + 30 = 230 for App and 50 + 7.5
            // = 57.5 for Delivery.
            Assert.Equal(new[] { new object[] { "App", 200.0, 30.0, 230.0 }, new object[] { "Delivery", 50.0, 7.5, 57.5 } }, Rows(saler.Tatbek(1, March1, March31)));
            Assert.Equal(new[] { new object[] { "App", 200.0, 30.0, 230.0 } }, Rows(saler.Tatbek1(1, March1, March31)));
        }

        [Fact]
        public void NetSalesOfEveryBranchLessItsUncountedSalesAndNotTheSaleAtMidnightOfTheFirstDay()
        {
            DataTable table = saler.alldt(March1, March31);
            Assert.Equal(new[] { new object[] { 1, 355.0, 52.5, 407.5 }, new object[] { 2, 400.0, 60.0, 460.0 } },
                Rows(table).Select(r => new[] { r[0], r[2], r[3], r[4] }));
            // Starting the range one day earlier raises branch 1's net from 355 to 1355, so the
            // midnight sale on the first day is left out only when the range begins on that day.
            Assert.Equal(1355.0, Rows(saler.alldt(March1.AddDays(-1), March31))[0][2]);
        }

        [Fact]
        public void TargetAchievementIsGrossOverTheMonthsTargetInPercent()
        {
            // The last column is the fourth over the third, times 100: 1355 / 2710 × 100 = 50 and
            // 400 / 1600 × 100 = 25. February is in the month list but gives no rows.
            Assert.Equal(new[] { new object[] { 1, "March", 2710.0, 1355.0, 50.0 }, new object[] { 2, "March", 1600.0, 400.0, 25.0 } },
                Rows(saler.allt1(3)).Select(r => new[] { r[0], r[2], r[3], r[4], r[5] }));
            Assert.Empty(saler.allt1(2).Rows);
        }

        [Fact]
        public void UncountedSalesOfABranch()
        {
            Assert.Equal(new[] { new object[] { "Guest", 20.0, 0.0, 20.0 }, new object[] { "Staff", 30.0, 0.0, 30.0 } },
                Rows(saler.talef(1, March1, March31)).OrderBy(r => r[0]));
        }

        [Fact]
        public void EashaTakesExpAccMstrType2AndEasha1Type9Only()
        {
            Assert.Equal(new[] { "Guest", "Staff" }, Rows(saler.easha(1, March1, March31)).Select(r => r[0]).OrderBy(n => n));
            Assert.Equal(new[] { new object[] { "Guest", 20.0, 0.0, 20.0 } }, Rows(saler.easha1(1, March1, March31)));
        }

        [Fact]
        public void InvoiceTypesSubtractGrossWithDiscountFromGross()
        {
            Assert.Equal(new[] { new object[] { 1, "Cash", -5.0, 0.0, -5.0 }, new object[] { 2, "Card", 0.0, 0.0, 0.0 } },
                Rows(saler.INVT(1, March1, March31)).OrderBy(r => r[0]));
        }

        [Fact]
        public void CategoriesRollUpToTheirParent()
        {
            Assert.Equal(new[] { new object[] { 100.0, 2.0, "Food" }, new object[] { 20.0, 8.0, "Drinks" } }, Rows(saler.Cat_g(1, March1, March31)));
            Assert.Equal(new[] { new object[] { 100.0, 2.0, "Food", "Sandwiches", 20 }, new object[] { 20.0, 8.0, "Drinks", "Hot", 30 } },
                Rows(saler.Cat_g1(1, March1, March31)));
        }

        [Fact]
        public void RenameKeepsAQuoteAndShowsInTheBranchList()
        {
            saler.update("O'Hara", 2);
            Assert.Equal("O'Hara", saler.Branch().Rows[1]["Name"]);
        }

        [Fact]
        public void MealListHoldsEachMealOnceOnEveryCall()
        {
            Login login = new Login();
            // The first call's result is thrown away and only the second is checked, so a meal
            // list that grew on repeat calls would show duplicates.
            login.SER_FAR();
            Assert.Equal(new[] { "Burger", "Tea" }, login.SER_FAR().Rows.Cast<DataRow>().Select(r => r["Name"]));
        }

        [Fact]
        public void MainWindowFillsThePickersAndRunsAReport()
        {
            using (FRM_MAIN window = new FRM_MAIN())
            {
                window.Show();
                Assert.Equal(2, window.cmbBranch.Items.Count);
                Assert.Equal(2, window.cmbMonth.Items.Count);
                // PerformClick runs the same handler as a user's click, so the grid receives the
                // two-row meal list.
                window.bar.Controls.OfType<Button>().First(b => b.Text == "SER_FAR").PerformClick();
                Assert.Equal(2, ((DataTable)window.dgv.DataSource).Rows.Count);
            }
        }
    }
}

/*
 * Tests that drive the main window and the search dialog against the local quote service. They
 * cover adding a currency found by search, blank or unmatched searches, refreshing the figures
 * when the service answers or is down, questions asked while roaming, and the timer's own refresh.
 * Each test first clears or writes the saved list, then starts the form. Handlers for a dialog or
 * message box are registered with WhenOpen or Answer before the menu pick that opens it, so they
 * are already polling while the dialog is open.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.WindowsMobile.Status;
using StedySoft.SenseSDK;
using Xunit;

public class QuotesTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this puts QUOTE_SERVICE_URL back to the
    /// working service after a test that pointed it at a dead port.
    /// </summary>
    public QuotesTests()
    {
        Ui.UseQuoteService();
    }

    private static void Search(SearchForm search, string text)
    {
        // Types the text into the search box and sends Enter through OnKeyPress, which starts the
        // search just as the key would.
        var box = (TextBox)Ui.Get(search, "_senseTextboxControl");
        box.Text = text;
        Ui.Call(box, "OnKeyPress", new KeyPressEventArgs('\r'));
    }

    /// <summary>A press and release in the middle of a row, as a tap.</summary>
    public static void Tap(SenseListControl list, int index)
    {
        // The point is 20 pixels right and 10 below the row's top-left corner, inside the row.
        // Down and up land on the same point, so there is no drag between them.
        var centre = new System.Drawing.Point(list[index].ClientRectangle.Left + 20, list[index].ClientRectangle.Top + 10);
        Ui.Call(list, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, centre.X, centre.Y, 0));
        Ui.Call(list, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, centre.X, centre.Y, 0));
    }

    private static BalancePanel Row(MainForm form, int index)
    {
        // Index 0 of slcMain is the header panel, so the first saved entry is at index 1.
        return (BalancePanel)((SenseListControl)Ui.Get(form, "slcMain"))[index];
    }

    [Fact]
    public void SearchListsTheMatchesAndTheTappedOneIsAddedAndSaved()
    {
        Ui.ClearData();
        // The service writes a dot for decimals, which this culture reads as grouping.
        System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
        // A fee of -0.15 survives only if the service's text is parsed without this culture's
        // rules.
        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("es-ES");
        try
        {
            using (MainForm form = Ui.Start())
            {
                string[] found = null;
                Ui.WhenOpen<SearchForm>(search =>
                {
                    Search(search, "pe");
                    var results = (SenseListControl)Ui.Get(search, "_senseListControl");
                    // Collects every listed code in order, before the tap closes the dialog.
                    found = Enumerable.Range(0, results.Count).Select(i => ((BalancePanel)results[i]).GetQuote().GetCode()).ToArray();
                    // Index 1 is CLP, the second of the two matches.
                    Tap(results, 1);
                });
                // The list is empty, so the add item is taken from the menu shown with the wait
                // picture.
                Ui.Pick(form, "mtmWaitAddStock");
                Assert.Equal(new[] { "MXN", "CLP" }, found);
                Assert.Equal("CLP", Row(form, 1).GetQuote().GetCode());
                Assert.Equal(-0.15, Row(form, 1).GetQuote().GetFee());
                // The black-out panel is hidden once the list has an entry.
                Assert.False(((Control)Ui.Get(form, "splBlackOut")).Visible);
                Assert.Equal(new[] { "CLP Chilean Peso" }, Saved.Labels());
                // The first entry starts the timer that refreshes the list (Mono's timer keeps its period in period_ms).
                Assert.Equal(60000L, Ui.Get(Ui.Get(form, "tmrStocksListener"), "period_ms"));
            }
        }
        finally
        {
            // Restored in finally so later tests do not run under es-ES.
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;
        }
    }

    [Fact]
    public void BlankTextDoesNothingNoMatchShowsTheBoxAndCancelAddsNothing()
    {
        Ui.ClearData();
        using (MainForm form = Ui.Start())
        {
            int boxes = 0;
            bool listShown = true;
            Ui.WhenOpen<SearchForm>(search =>
            {
                Search(search, "   ");
                // Registered only after the blank search, so the single message box counted here
                // comes from "zzz".
                Ui.Answer(DialogResult.OK, () => boxes++);
                Search(search, "zzz");
                listShown = ((Control)Ui.Get(search, "_senseListControl")).Visible;
                Ui.Pick(search, "_cancelMenuItem");
            });
            Ui.Pick(form, "mtmAddStock");
            Assert.Equal(1, boxes);
            Assert.False(listShown);
            // After cancel the list is still empty, so the black-out panel stays.
            Assert.True(((Control)Ui.Get(form, "splBlackOut")).Visible);
            Assert.Empty(Saved.Labels());
        }
    }

    [Fact]
    public void RefreshTakesTheCurrentFiguresKeepsLabelsAndSaves()
    {
        // Written with a 2020 timestamp, so any save made by the refresh shows up as a later year.
        ItemCollection saved = Saved.List(Saved.Entry("USD", "Mine", -5), Saved.Entry("XYZ", "Gone", -7));
        saved.SetTimestamp(new DateTime(2020, 1, 1));
        CacheFile.SaveSnapshot(Mobile.Finance.PathHelper.GetResourcePath(), saved);
        using (MainForm form = Ui.Start())
        {
            Ui.Pick(form, "mtmUpdate");
            Ui.Pump(() => DataFileStore.Load().GetTimestamp().Year > 2020);
            // Waits for the first row's shown fee to change, not just for the file.
            Ui.Pump(() => (string)Ui.Get(Row(form, 1), "feeText") == "0.45");
            Assert.Equal("Mine", Row(form, 1).GetQuote().GetLabel());
            // The XYZ entry keeps its -7 after the refresh.
            Assert.Equal(-7, Row(form, 2).GetQuote().GetFee());
            ItemCollection stored = DataFileStore.Load();
            Assert.Equal(0.45, stored.GetItem(0).GetFee());
            Assert.Equal("Mine", stored.GetItem(0).GetLabel());
            Assert.True((DateTime.Now - stored.GetTimestamp()).TotalMinutes < 1);
            object header = ((SenseListControl)Ui.Get(form, "slcMain"))[0];
            // The header takes the saved timestamp as its start time and stops animating.
            Ui.Pump(() => stored.GetTimestamp().Equals(Ui.Get(header, "startTime")) && !(bool)Ui.Get(header, "animationEnabled"));
        }
    }

    [Fact]
    public void RefreshWithTheServiceDownShowsTheErrorAndKeepsTheFigures()
    {
        Saved.List(Saved.Entry("USD", "US Dollar", -5));
        // Nothing listens on a port that FreePort has just released, so the request fails.
        Environment.SetEnvironmentVariable("QUOTE_SERVICE_URL", "http://127.0.0.1:" + Ui.FreePort() + "/");
        using (MainForm form = Ui.Start())
        {
            bool shown = false;
            Ui.Answer(DialogResult.OK, () => shown = true);
            Ui.Pick(form, "mtmUpdate");
            Ui.Pump(() => shown);
            // Both the row and the saved file keep the old fee.
            Assert.Equal(-5, Row(form, 1).GetQuote().GetFee());
            Assert.Equal(-5, DataFileStore.Load().GetItem(0).GetFee());
        }
    }

    [Fact]
    public void WhileRoamingRefreshAndSearchGoOnOnlyWhenTheUserSaysYes()
    {
        Saved.List(Saved.Entry("USD", "US Dollar", -5));
        SystemState.PhoneRoaming = true;
        try
        {
            using (MainForm form = Ui.Start())
            {
                Ui.Answer(DialogResult.No);
                Ui.Pick(form, "mtmUpdate");
                var wait = System.Diagnostics.Stopwatch.StartNew();
                // A refused refresh gives no event to wait for, so the test simply pumps for one
                // second.
                Ui.Pump(() => wait.ElapsedMilliseconds > 1000);
                Assert.Equal(-5, DataFileStore.Load().GetItem(0).GetFee());
                Ui.Answer(DialogResult.Yes);
                Ui.Pick(form, "mtmUpdate");
                Ui.Pump(() => DataFileStore.Load().GetItem(0).GetFee() == 0.45);
                int found = 0;
                Ui.WhenOpen<SearchForm>(search =>
                {
                    // Set before the search, because the search also asks for confirmation while
                    // roaming.
                    Ui.Answer(DialogResult.Yes);
                    Search(search, "pe");
                    found = ((SenseListControl)Ui.Get(search, "_senseListControl")).Count;
                    Ui.Pick(search, "_cancelMenuItem");
                });
                Ui.Pick(form, "mtmAddStock");
                Assert.Equal(2, found);
            }
        }
        finally
        {
            SystemState.PhoneRoaming = false;
        }
    }

    [Fact]
    public void TheTimerRefreshesOnceTheIntervalHasPassedUnlessRoaming()
    {
        ItemCollection saved = Saved.List(Saved.Entry("USD", "US Dollar", -5));
        saved.SetQueryInterval(5);
        // With a 5-minute interval and a timestamp 6 minutes old, a refresh is due.
        saved.SetTimestamp(DateTime.Now.AddMinutes(-6));
        CacheFile.SaveSnapshot(Mobile.Finance.PathHelper.GetResourcePath(), saved);
        SystemState.PhoneRoaming = true;
        try
        {
            using (MainForm form = Ui.Start())
            {
                // Calls the timer callback directly, passing a null state.
                Ui.Call(form, "OnListener", new object[] { null });
                System.Threading.Thread.Sleep(1000);
                // While roaming, the due refresh does not happen.
                Assert.Equal(-5, DataFileStore.Load().GetItem(0).GetFee());
            }
        }
        finally
        {
            SystemState.PhoneRoaming = false;
        }
        using (MainForm form = Ui.Start())
        {
            // Roaming is off now, and the saved timestamp is still 6 minutes old, so the new
            // form's first timer check refreshes.
            Ui.Pump(() => DataFileStore.Load().GetItem(0).GetFee() == 0.45);
        }
    }
}

/*
 * Tests the main window's start-up views, the About dialog, Exit, and the crash log. Each test
 * writes or clears the saved list first.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Mobile.Finance;
using StedySoft.SenseSDK;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartsEmptyWithTheWaitPicture()
    {
        Ui.ClearData();
        using (MainForm form = Ui.Start())
        {
            // With no saved list, the black-out panel, the no-stocks label and the wait-picture
            // menu are shown.
            Assert.True(((Control)Ui.Get(form, "splBlackOut")).Visible);
            Assert.True(((Control)Ui.Get(form, "slbNoStocks")).Visible);
            Assert.Same(Ui.Get(form, "mmiContainWaitPicture"), form.Menu);
        }
    }

    [Fact]
    public void ShowsTheSavedEntriesInTheirOrderWithTheFeeColour()
    {
        Saved.List(Saved.Entry("EUR", "Euro", -0.31), Saved.Entry("USD", "US Dollar", 0.45));
        using (MainForm form = Ui.Start())
        {
            var list = (SenseListControl)Ui.Get(form, "slcMain");
            Assert.True(list.Visible);
            // Row 0 is the elapsed-time header, and the entries follow in saved order.
            Assert.IsType<ElapsedTimePanel>(list[0]);
            Assert.Equal(new[] { "EUR Euro", "USD US Dollar" }, Enumerable.Range(1, 2)
                .Select(i => Ui.Get(list[i], "codeText") + " " + Ui.Get(list[i], "labelText")));
            // The negative EUR fee is drawn red, and the positive USD fee green.
            Assert.Equal(Color.Red.ToArgb(), ((SolidBrush)Ui.Get(list[1], "reportBrush")).Color.ToArgb());
            Assert.Equal(Color.Green.ToArgb(), ((SolidBrush)Ui.Get(list[2], "reportBrush")).Color.ToArgb());
            Assert.Same(Ui.Get(form, "mmiMain"), form.Menu);
        }
    }

    [Fact]
    public void AboutShowsTitleAndVersionAndOkClosesIt()
    {
        Ui.ClearData();
        using (MainForm form = Ui.Start())
        {
            string title = null;
            Ui.WhenOpen<WelcomeForm>(about =>
            {
                title = ((Control)Ui.Get(about, "_labelTitle")).Text;
                // The handler reads the title, then closes the dialog with OK.
                Ui.Click((Control)Ui.Get(about, "_buttonOk"));
            });
            Ui.Pick(form, "mtmAbout");
            Assert.Equal("MobileFinance", title);
            Assert.Equal("1.0", LabelTexts.GetVersion().ToString(2));
            Assert.Empty(Application.OpenForms.OfType<WelcomeForm>());
        }
    }

    [Fact]
    public void ExitEndsTheMessageLoop()
    {
        Ui.ClearData();
        // Not shown through Ui.Start: Application.Run owns the loop, and it returns only once Exit
        // ends it.
        var form = new MainForm();
        Ui.WhenOpen<MainForm>(main => Ui.Pick(main, "mtmExit"));
        Application.Run(form);
        Assert.True(form.IsDisposed);
    }

    [Fact]
    public void ACrashIsLoggedBesideTheProgram()
    {
        string folder = Path.GetDirectoryName(PathHelper.GetResourcePath());
        string log = Path.Combine(folder, "MobileFinance.log");
        File.Delete(log);
        // Overwrites the saved list with text that is not a list, so the program fails at start.
        File.WriteAllText(PathHelper.GetResourcePath(), "x");
        using (Process program = Process.Start(new ProcessStartInfo("mono", "MobileFinance.exe") { WorkingDirectory = folder, UseShellExecute = false }))
        {
            var watch = Stopwatch.StartNew();
            // Polls for the log for up to 30 seconds.
            while (!File.Exists(log) && watch.ElapsedMilliseconds < 30000)
            {
                System.Threading.Thread.Sleep(100);
            }
            if (!program.WaitForExit(2000))
            {
                // Killed if it has not closed within two seconds of logging.
                program.Kill();
            }
        }
        Assert.Contains("FATAL", File.ReadAllText(log));
        // Removes the broken file so that later tests start empty.
        Ui.ClearData();
    }
}

using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using StedySoft.SenseSDK;
using Xunit;

public class ListTests
{
    private static string[] Rows(MainForm form)
    {
        var list = (SenseListControl)Ui.Get(form, "slcMain");
        // Skips index 0, the list's first row, and gives one "CODE label" string for each other
        // row. With three items, Range(1, 2) yields rows 1 and 2.
        return Enumerable.Range(1, list.Count - 1).Select(i => ((BalancePanel)list[i]).GetQuote().GetCode() + " " + Ui.Get(list[i], "labelText")).ToArray();
    }

    private static void Xdotool(string arguments)
    {
        using (Process tool = Process.Start(new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false }))
        {
            // Waiting for the tool to exit makes sure the mouse events have been sent before the
            // caller starts pumping messages.
            tool.WaitForExit();
        }
    }

    /// <summary>Holds a row with a real right-button press, the stand-in for tap-and-hold, and
    /// waits for the context menu.</summary>
    private static void Hold(MainForm form, int index)
    {
        var list = (SenseListControl)Ui.Get(form, "slcMain");
        var menu = (ContextMenu)Ui.Get(form, "cmSelectedMenu");
        bool shown = false;
        EventHandler popup = null;
        // The handler is one-shot: it unhooks itself, so each Hold counts only its own popup. The
        // Escape process is started without waiting, so the key can arrive after the handler
        // returns and the menu is showing.
        popup = (sender, e) =>
        {
            shown = true;
            menu.Popup -= popup;
            // The menu runs its own loop until Escape closes it.
            Process.Start(new ProcessStartInfo("xdotool", "key Escape") { UseShellExecute = false });
        };
        menu.Popup += popup;
        // x = 40 and 10 pixels below the row's top put the press inside the row. PointToScreen
        // turns list coordinates into the screen coordinates that xdotool needs.
        Point point = list.PointToScreen(new Point(40, list[index].ClientRectangle.Top + 10));
        Xdotool("mousemove " + point.X + " " + point.Y + " mousedown 3 mouseup 3");
        Ui.Pump(() => shown);
    }

    [Fact]
    public void ATapEditsTheLabelWhichStaysAfterARestart()
    {
        Saved.List(Saved.Entry("USD", "US Dollar", 1));
        using (MainForm form = Ui.Start())
        {
            // On the first pass "  Greenback " is stored as "Greenback". On the second pass blank
            // text leaves that label in place, so both passes expect the same row.
            foreach (string text in new[] { "  Greenback ", "   " })
            {
                // The handler is set up before the tap, so it is already in place when the tap
                // opens the edit form.
                Ui.WhenOpen<EntryEditForm>(edit =>
                {
                    ((Control)Ui.Get(edit, "_textBoxLabel")).Text = text;
                    Ui.Pick(edit, "_menuItemSave");
                });
                QuotesTests.Tap((SenseListControl)Ui.Get(form, "slcMain"), 1);
                Assert.Equal(new[] { "USD Greenback" }, Rows(form));
            }
        }
        // A new form is started, so the edited label is checked after a restart as well.
        using (MainForm form = Ui.Start())
        {
            Assert.Equal(new[] { "USD Greenback" }, Rows(form));
        }
    }

    [Fact]
    public void HoldingARowMovesAndDeletesItOnScreenAndInTheFile()
    {
        Saved.List(Saved.Entry("EUR", "Euro", 1), Saved.Entry("USD", "Dollar", 1));
        using (MainForm form = Ui.Start())
        {
            // Row 2 is USD, the last row, so it can move up but not down.
            Hold(form, 2);
            Assert.True(((MenuItem)Ui.Get(form, "mtmMoveUp")).Enabled);
            Assert.False(((MenuItem)Ui.Get(form, "mtmMoveDown")).Enabled);
            Ui.Pick(form, "mtmMoveUp");
            Assert.Equal(new[] { "USD Dollar", "EUR Euro" }, Rows(form));
            Assert.Equal(new[] { "USD Dollar", "EUR Euro" }, Saved.Labels());

            // After the move, USD is row 1, the top row, so Move up is off.
            Hold(form, 1);
            Assert.False(((MenuItem)Ui.Get(form, "mtmMoveUp")).Enabled);
            Ui.Pick(form, "mtmMoveDown");
            Assert.Equal(new[] { "EUR Euro", "USD Dollar" }, Saved.Labels());
            // Holding a row and picking from its menu opens no edit form, unlike a tap.
            Assert.Empty(Application.OpenForms.OfType<EntryEditForm>());

            Hold(form, 2);
            Ui.Pick(form, "mtmDelete");
            Assert.Equal(new[] { "EUR Euro" }, Rows(form));
            // Deleting the only remaining row empties the saved list and shows splBlackOut.
            Hold(form, 1);
            Ui.Pick(form, "mtmDelete");
            Assert.Empty(Saved.Labels());
            Assert.True(((Control)Ui.Get(form, "splBlackOut")).Visible);
        }
    }

    [Fact]
    public void SettingsAskBeforeTurningOnAndAreStoredInTheList()
    {
        ItemCollection saved = Saved.List(Saved.Entry("USD", "US Dollar", 1));
        using (MainForm form = Ui.Start())
        {
            Ui.WhenOpen<SettingsForm>(settings =>
            {
                var interval = (SenseCheckboxControl)Ui.Get(settings, "_checkBoxInterval");
                var combo = (SenseComboControl)Ui.Get(settings, "_comboInterval");
                Assert.Equal(ItemStatus.Off, interval.Status);
                Assert.Equal(30, combo.SelectedValue);
                // With No set up first, the click leaves the box Off. With Yes, the box turns on
                // and enables the interval combo.
                Ui.Answer(DialogResult.No);
                Ui.Click(interval);
                Assert.Equal(ItemStatus.Off, interval.Status);
                Ui.Answer(DialogResult.Yes);
                Ui.Click(interval);
                Assert.True(combo.Enabled);
                combo.SelectedValue = 15;
                // A Yes is also set up before the roaming box is clicked.
                Ui.Answer(DialogResult.Yes);
                Ui.Click((Control)Ui.Get(settings, "_checkBoxRoaming"));
                Ui.Pick(settings, "_menuItemSave");
            });
            Ui.Pick(form, "mtmSettings");
            ItemCollection stored = DataFileStore.Load();
            Assert.Equal(15, stored.GetQueryInterval());
            Assert.True(stored.GetUseWhileRoaming());

            Ui.WhenOpen<SettingsForm>(settings =>
            {
                var interval = (SenseCheckboxControl)Ui.Get(settings, "_checkBoxInterval");
                Assert.Equal(ItemStatus.On, interval.Status);
                Assert.Equal(15, ((SenseComboControl)Ui.Get(settings, "_comboInterval")).SelectedValue);
                // No answer is set up here: the test expects turning the box off to ask nothing,
                // and saving to store an interval of 0.
                Ui.Click(interval);
                Ui.Pick(settings, "_menuItemSave");
            });
            Ui.Pick(form, "mtmSettings");
            Assert.Equal(0, DataFileStore.Load().GetQueryInterval());
        }
    }
}

/*
 * Dialog where the user types a search term, looks up matching symbols and their quotes through
 * QuoteService, and sees each quote as a tappable BalancePanel in a scrolling list. Search runs on
 * Enter in the textbox or on a click of the image button. Tapping an item stores its Settings in
 * _selectedResult and sets DialogResult to OK, and the Cancel menu item sets Cancel, so
 * GetSelectedResult is meaningful only after an OK result. SetUseWhileRoaming should be called
 * before the search for it to suppress the roaming prompt. On close the list is cleared in Closing
 * and disposed in Closed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Mobile.Finance;
using Microsoft.WindowsMobile.Status;
using StedySoft.SenseSDK;
using StedySoft.SenseSDK.DrawingCE;
using StedySoft.SenseSDK.DrawingCE.SenseAPIs;

public sealed partial class SearchForm : BannerForm
{
    /// <summary>
    /// Stays null until a list item is tapped, so GetSelectedResult returns null after Cancel.
    /// </summary>
    private Settings _selectedResult;
    private SenseHeaderControl _senseHeaderControl;
    private Panel _searchPanel;
    private SenseTextboxControl _senseTextboxControl;
    private CenteredImageControl _buttonControl;
    private SenseLabelControl _senseLabelControl;
    private SenseListControl _senseListControl;
    private IContainer components;
    private MainMenu _mainMenu;
    private MenuItem _cancelMenuItem;
    /// <summary>
    /// Defaults to false, so the roaming prompt is shown unless SetUseWhileRoaming(true) was
    /// called.
    /// </summary>
    private Boolean _useWhileRoaming;

    public SearchForm()
    {
        InitializeComponent();

        SuspendLayout();

        _senseHeaderControl = new SenseHeaderControl();
        _searchPanel = new Panel();
        _senseTextboxControl = new SenseTextboxControl();
        _buttonControl = new CenteredImageControl();
        _senseLabelControl = new SenseLabelControl();
        _senseListControl = new SenseListControl();

        _senseHeaderControl.Dock = DockStyle.Top;
        _senseHeaderControl.Name = StringTable.Get(-398560655);
        _senseHeaderControl.Text = StringTable.Get(-398559777);

        _searchPanel.BackColor = SenseColors.List_Background;
        _searchPanel.Dock = DockStyle.Top;
        _searchPanel.Name = StringTable.Get(-398559761);
        _searchPanel.Size = new Size(200, 40);

        _senseTextboxControl.Location = new Point(8, 8);
        _senseTextboxControl.Name = StringTable.Get(-398559752);
        _senseTextboxControl.Size = new Size(184, 32);
        _senseTextboxControl.KeyPress += _senseTextboxControl_KeyPress;

        _buttonControl.Location = new Point(200, 8);
        _buttonControl.Name = StringTable.Get(-398559863);
        _buttonControl.Size = new Size(28, 28);
        _buttonControl.Click += _buttonControl_Click;

        _senseLabelControl.Dock = DockStyle.Top;
        _senseLabelControl.Name = StringTable.Get(-398559846);
        _senseLabelControl.Size = new Size(200, 16);
        _senseLabelControl.Text = StringTable.Get(-398559836);
        _senseLabelControl.TextAlign = HorizontalAlignment.Center;
        _senseLabelControl.Visible = true;

        _senseListControl.Dock = DockStyle.Fill;
        _senseListControl.Name = StringTable.Get(-398559673);
        _senseListControl.MinimumMovement = 15;
        _senseListControl.ThreadSleep = 100;
        _senseListControl.Velocity = 0.9f;
        _senseListControl.Springback = 0.35f;
        // The list starts hidden behind the label, and Search swaps them once the symbol lookup
        // finds at least one match.
        _senseListControl.Visible = false;

        AutoScaleDimensions = new SizeF(96f, 96f);
        AutoScaleMode = AutoScaleMode.Dpi;

        // Docking is laid out from the last-added control backward, so the header takes the top
        // edge, the search panel and label stack below it, and the Fill list gets what remains.
        Controls.Add(_senseListControl);
        Controls.Add(_senseLabelControl);
        Controls.Add(_searchPanel);
        _searchPanel.Controls.Add(_senseTextboxControl);
        _searchPanel.Controls.Add(_buttonControl);
        Controls.Add(_senseHeaderControl);

        // Keeps the list at the front of the z-order, so it docks last into the space the Top
        // controls leave.
        _senseListControl.BringToFront();

        ResumeLayout(false);

        StedySoft.SenseSDK.SIP.Enable(_senseTextboxControl.Handle);
    }

    [Mobile.Finance.Aspects.Validation.ParameterValidation]
    public Settings GetSelectedResult()
    {
        return _selectedResult;
    }

    [Mobile.Finance.Aspects.Validation.ParameterValidation]
    public void SetUseWhileRoaming(Boolean useWhileRoaming)
    {
        _useWhileRoaming = useWhileRoaming;
    }

    [Mobile.Finance.Aspects.Validation.ParameterValidation]
    public Boolean GetUseWhileRoaming()
    {
        return _useWhileRoaming;
    }

    /// <summary>
    /// Each item gets a fresh Guid string, so identical quotes still become distinct items, and
    /// every item's OnClick is routed to listItem_Click.
    /// </summary>
    private BalancePanel CreateListItem(Settings quote)
    {
        var listItem = new BalancePanel(Guid.NewGuid().ToString(), quote);
        listItem.OnClick += listItem_Click;
        return listItem;
    }

    private void Search()
    {
        // Trimming makes whitespace-only input, such as "   ", count as empty, so nothing happens.
        String s = _senseTextboxControl.Text.Trim();

        if (String.IsNullOrEmpty(s)) { return; }

        // While roaming, only a Yes answer lets the search go on, and No or Cancel ends it. The
        // prompt is skipped when GetUseWhileRoaming() is true.
        if (SystemState.PhoneRoaming && !GetUseWhileRoaming() &&
            SenseMessageBox.Show(MessageResources.ConfirmMessage(), StringTable.Get(-398560289),
                SenseMessageBoxButtons.YesNoCancel) != DialogResult.Yes)
        {
            return;
        }

        try
        {
            // An empty symbol result shows the not-found message and leaves the label and list
            // visibility unchanged.
            ValidationHost[] symbols = QuoteService.GetSymbols(s);

            if (symbols.Length == 0)
            {
                SenseMessageBox.Show(MessageResources.NotFoundMessage(), StringTable.Get(-398559636),
                    SenseMessageBoxButtons.OK);
                return;
            }

            // The swap happens before quotes are fetched, so an empty quote result or a
            // WebException leaves the list visible with its earlier items.
            _senseLabelControl.Visible = false;
            _senseListControl.Visible = true;

            // The text of each symbol is passed in the same order as one string array.
            Settings[] quotes = QuoteService.GetQuotes(symbols.Select(symbol => symbol.GetText()).ToArray());

            if (quotes.Length == 0)
            {
                SenseMessageBox.Show(MessageResources.NotFoundMessage(), StringTable.Get(-398559636),
                    SenseMessageBoxButtons.OK);
                return;
            }

            // Earlier items are cleared so the list holds only this search's quotes, with the
            // changes grouped between BeginUpdate and EndUpdate.
            _senseListControl.BeginUpdate();
            _senseListControl.Clear();

            for (Int32 index = 0; index < quotes.Length; ++index)
            {
                var listItem = CreateListItem(quotes[index]);

                _senseListControl.AddItem(listItem);
            }

            _senseListControl.EndUpdate();
        }
        catch (WebException ex)
        {
            // Only WebException is caught and its message shown; any other exception leaves Search
            // to the caller.
            MessageBox.Show(ex.Message, MessageResources.ErrorCaption(), MessageBoxButtons.OK,
                MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
        }
    }

    [Mobile.Finance.Aspects.UI.UIProcess]
    private void SearchForm_Closing(object sender, CancelEventArgs e)
    {
        // Closing runs before Closed, so items are cleared here before the list itself is
        // disposed.
        _senseListControl.Clear();
    }

    [Mobile.Finance.Aspects.UI.UIProcess]
    private void SearchForm_Closed(object sender, EventArgs e)
    {
        _senseListControl.Dispose();
    }

    [Mobile.Finance.Aspects.UI.UIProcess]
    private void _senseTextboxControl_KeyPress(object sender, KeyPressEventArgs e)
    {
        // Only a carriage return, the Enter key, starts a search; other keys reach the textbox
        // unchanged.
        if (e.KeyChar == '\r')
        {
            Search();
        }
    }

    [Mobile.Finance.Aspects.UI.UIProcess]
    private void _buttonControl_Click(object sender, EventArgs e)
    {
        Search();
    }

    [Mobile.Finance.Aspects.UI.UIProcess]
    private void listItem_Click(object sender)
    {
        // The cast holds because CreateListItem is the only place that subscribes this handler.
        var listItem = (BalancePanel)sender;
        _selectedResult = listItem.GetQuote();
        // The quote is stored before DialogResult is set, so it is ready when the dialog ends.
        DialogResult = DialogResult.OK;
    }

    [Mobile.Finance.Aspects.UI.UIProcess]
    private void _cancelMenuItem_Click(object sender, EventArgs e)
    {
        // Leaves _selectedResult unchanged.
        DialogResult = DialogResult.Cancel;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Runs before the constructor's own layout, so the menu, size, title and Closing/Closed
    /// handlers exist before any controls are added.
    /// </summary>
    private void InitializeComponent()
    {
        _mainMenu = new MainMenu();
        _cancelMenuItem = new MenuItem();
        SuspendLayout();

        _mainMenu.MenuItems.Add(_cancelMenuItem);

        _cancelMenuItem.Text = StringTable.Get(-398560278);
        _cancelMenuItem.Click += _cancelMenuItem_Click;

        AutoScaleDimensions = new SizeF(96f, 96f);
        AutoScaleMode = AutoScaleMode.Dpi;
        AutoScroll = true;
        ClientSize = new Size(240, 268);
        Menu = _mainMenu;
        Name = StringTable.Get(-398559648);
        Text = StringTable.Get(-398560960);
        Closed += SearchForm_Closed;
        Closing += SearchForm_Closing;

        ResumeLayout(false);
    }
}

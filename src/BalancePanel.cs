/*
 * Shows one Settings entry as a panel row: code and label on the left, and margin, fee and tax on
 * the right with two decimals. Fee and tax are drawn green when the fee is zero or more and red
 * when it is negative. The constructor caches the display strings through SetField, then sets
 * fonts, brushes and positions for the screen size. SetQuote swaps the data and rebuilds the
 * strings and color. OnRender only draws the cached strings, offset by ClientRectangle, and
 * Dispose releases the brushes and the string format.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using Mobile.Finance.Aspects.Validation;
using StedySoft.SenseSDK;
using StedySoft.SenseSDK.DrawingCE;
using StedySoft.SenseSDK.DrawingCE.SenseAPIs;

[ParameterValidation]
public sealed class BalancePanel : SensePanelBase
{
    /// <summary>
    /// Source of every displayed value; SetField reads it, so it must be set before SetField runs.
    /// </summary>
    private Settings viewData;
    /// <summary>
    /// These strings are built only in SetField and only read in OnRender.
    /// </summary>
    private string codeText;
    private string marginText;
    private string labelText;
    private string feeText;
    private string taxText;
    private Font smallFont;
    private Font regularFont;
    private Brush blackBrush;
    private Brush reportBrush;
    private StringFormat stringFormat;
    private Point codePosition;
    private Point labelPosition;
    private Point marginPosition;
    private Point feePosition;
    private Point taxPosition;

    public BalancePanel([NotNull] Settings viewData)
    {
        this.viewData = viewData;
        // Must follow the assignment above, because SetField reads viewData.
        SetField();
        smallFont = SenseFont.Panel.PrimaryFont; 
        regularFont = SenseFont.Panel.SecondaryFont; 
        blackBrush = new SolidBrush(Color.Black); 
        reportBrush = new SolidBrush(viewData.GetFee() >= 0 ? Color.Green : Color.Red); 
        stringFormat = new StringFormat(StringFormatFlags.NoClip) {Alignment = StringAlignment.Far};
        // Offsets are in pixels from the panel's top-left corner and double on VGA screens, e.g.
        // code at (16,16) on VGA and (8,8) otherwise.
        codePosition = new Point(Resolution.ScreenIsVGA ? 16 : 8, Resolution.ScreenIsVGA ? 16 : 8);
        labelPosition = new Point(Resolution.ScreenIsVGA ? 16 : 8, Resolution.ScreenIsVGA ? 40 : 20);
        // stringFormat aligns text to the far side, so the X of marginPosition, feePosition and
        // taxPosition is where the text ends, not where it starts.
        marginPosition = new Point(Resolution.ScreenIsVGA ? 360 : 180, Resolution.ScreenIsVGA ? 16 : 8);
        // Fee and tax share an X, so their right edges line up; tax sits one row lower (40 versus
        // 16 on VGA).
        feePosition = new Point(Resolution.ScreenIsVGA ? 464 : 232, Resolution.ScreenIsVGA ? 16 : 8);
        taxPosition = new Point(Resolution.ScreenIsVGA ? 464 : 232, Resolution.ScreenIsVGA ? 40 : 20);
    }

    public BalancePanel(string name, [NotNull] Settings viewData) : this(viewData)
    {
        Name = name;
    }

    public override bool ButtonAnimation { set { base.ButtonAnimation = value; } }

    /// <summary>
    /// Collection of Child controls.
    /// </summary>
    public override List<ISenseListItem> Children { get { return base.Children; } }

    /// <summary>
    /// The ClientRectangle property gets the rectangle that represents the client area of the control, relative to the parent control.
    /// </summary>
    public override Rectangle ClientRectangle { get { return base.ClientRectangle; } }

    public override int Height { set { base.Height = value; } }

    public override int Width { set { base.Width = value; } }

    #region Initialize

    /// <summary>
    /// Returns the same Settings reference last given to the constructor or SetQuote.
    /// </summary>
    public Settings GetQuote()
    {
        return viewData;
    }

    /// <summary>
    /// Rebuilds the cached strings and the fee-based brush for the new data.
    /// </summary>
    public void SetQuote(Settings viewData)
    {
        this.viewData = viewData;
        SetField();
    }

    /// <summary>
    /// Dispose
    /// </summary>
    public sealed override void Dispose()
    {
        DisposeManaged(true);
        GC.SuppressFinalize(this);
    }

    protected void DisposeManaged(bool disposing)
    {
        // Releases the base panel first, then the brushes and string format this class created.
        if(disposing)
        {
            base.Dispose();

            if(blackBrush != null)
                blackBrush.Dispose();

            if(reportBrush != null)
                reportBrush.Dispose();

            if(stringFormat != null)
                stringFormat.Dispose();
        }
    }

    #endregion

    #region GetMethod

    public override void OnRender(Graphics graphics)
    {
        // The base is drawn first so the text below is painted on top of it.
        base.OnRender(graphics);

        graphics.DrawString(codeText, smallFont, blackBrush, ClientRectangle.Left + codePosition.X, ClientRectangle.Top + codePosition.Y);
        graphics.DrawString(labelText, smallFont, blackBrush, ClientRectangle.Left + labelPosition.X, ClientRectangle.Top + labelPosition.Y);
        // Because of stringFormat, these three calls draw text that ends at the given X.
        graphics.DrawString(marginText, smallFont, blackBrush, ClientRectangle.Left + marginPosition.X, ClientRectangle.Top + marginPosition.Y, stringFormat);
        graphics.DrawString(feeText, regularFont, reportBrush, ClientRectangle.Left + feePosition.X, ClientRectangle.Top + feePosition.Y, stringFormat);
        graphics.DrawString(taxText, regularFont, reportBrush, ClientRectangle.Left + taxPosition.X, ClientRectangle.Top + taxPosition.Y, stringFormat);
    }

    #endregion

    #region Methods

    private void SetField()
    {
        labelText = viewData.GetLabel();
        codeText = viewData.GetCode();
        // "N2" with the invariant culture gives, e.g., 1234.5 -> "1,234.50" and -1.2 -> "-1.20"
        // whatever the device's culture.
        marginText = viewData.GetMargin().ToString("N2", CultureInfo.InvariantCulture);
        feeText = viewData.GetFee().ToString("N2", CultureInfo.InvariantCulture);
        taxText = viewData.GetTax().ToString("N2", CultureInfo.InvariantCulture);
        // The old brush is disposed before being replaced; a fee of exactly 0 selects green.
        if(reportBrush != null)
            reportBrush.Dispose();
        reportBrush = new SolidBrush(viewData.GetFee() >= 0 ? Color.Green : Color.Red); 
    }

    #endregion
}

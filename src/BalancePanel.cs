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
    private Settings viewData;
    private string title1;
    private string title2;
    private string field1;
    private string field2;
    private string field3;
    private Font smallFont;
    private Font regularFont;
    private Brush blackBrush;
    private Brush reportBrush;
    private StringFormat stringFormat;
    private Point p1;
    private Point p2;
    private Point p3;
    private Point p4;
    private Point p5;

    public BalancePanel([NotNull] Settings viewData)
    {
        this.viewData = viewData;
        SetField();
        smallFont = SenseFont.Panel.PrimaryFont; 
        regularFont = SenseFont.Panel.SecondaryFont; 
        blackBrush = new SolidBrush(Color.Black); 
        reportBrush = new SolidBrush(viewData.GetFee() >= 0 ? Color.Green : Color.Red); 
        stringFormat = new StringFormat(StringFormatFlags.NoClip) {Alignment = StringAlignment.Far};
        // Every offset is doubled on VGA screens, so 8 becomes 16 and 232 becomes 464, and the
        // layout keeps its proportions.
        p1 = new Point(Resolution.ScreenIsVGA ? 16 : 8, Resolution.ScreenIsVGA ? 16 : 8);
        p2 = new Point(Resolution.ScreenIsVGA ? 16 : 8, Resolution.ScreenIsVGA ? 40 : 20);
        // stringFormat aligns text to the far side, so the X of p3, p4 and p5 is where the text
        // ends, not where it starts.
        p3 = new Point(Resolution.ScreenIsVGA ? 360 : 180, Resolution.ScreenIsVGA ? 16 : 8);
        p4 = new Point(Resolution.ScreenIsVGA ? 464 : 232, Resolution.ScreenIsVGA ? 16 : 8);
        p5 = new Point(Resolution.ScreenIsVGA ? 464 : 232, Resolution.ScreenIsVGA ? 40 : 20);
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

    public Settings GetQuote()
    {
        return viewData;
    }

    public void SetQuote(Settings viewData)
    {
        // All texts and the amount colour are worked out again from the new entry.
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
        if(disposing)
        {
            // The fonts come from SenseFont and are not disposed here. Only the brushes and string
            // format this panel creates are disposed.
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
        base.OnRender(graphics);

        graphics.DrawString(title1, smallFont, blackBrush, ClientRectangle.Left + p1.X, ClientRectangle.Top + p1.Y);
        graphics.DrawString(field1, smallFont, blackBrush, ClientRectangle.Left + p2.X, ClientRectangle.Top + p2.Y);
        graphics.DrawString(title2, smallFont, blackBrush, ClientRectangle.Left + p3.X, ClientRectangle.Top + p3.Y, stringFormat);
        // The fee and tax end at the same X, so their last digits line up. Both use the colour set
        // by the sign of the fee.
        graphics.DrawString(field2, regularFont, reportBrush, ClientRectangle.Left + p4.X, ClientRectangle.Top + p4.Y, stringFormat);
        graphics.DrawString(field3, regularFont, reportBrush, ClientRectangle.Left + p5.X, ClientRectangle.Top + p5.Y, stringFormat);
    }

    #endregion

    #region Methods

    private void SetField()
    {
        field1 = viewData.GetLabel();
        title1 = viewData.GetCode();
        // N2 with the invariant culture gives two decimals and comma grouping on any device, so
        // 1234.5 becomes "1,234.50".
        title2 = viewData.GetMargin().ToString("N2", CultureInfo.InvariantCulture);
        field2 = viewData.GetFee().ToString("N2", CultureInfo.InvariantCulture);
        field3 = viewData.GetTax().ToString("N2", CultureInfo.InvariantCulture);
        // The old brush is released before it is replaced, so swapping entries does not keep one
        // brush per call. A fee of exactly zero is drawn green.
        if(reportBrush != null)
            reportBrush.Dispose();
        reportBrush = new SolidBrush(viewData.GetFee() >= 0 ? Color.Green : Color.Red); 
    }

    #endregion
}

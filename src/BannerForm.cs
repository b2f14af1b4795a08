/*
 * Base form that docks a 24-pixel-high panel along its bottom edge, holding a picture box filled
 * with an image resource chosen by screen resolution. The constructor first runs
 * InitializeComponent for the form's own size, scaling, scrolling, name and title, then builds the
 * panel and picture inside a SuspendLayout/ResumeLayout pair. Derived forms add their own controls
 * over the remaining client area.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlphaMobileControls;
using StedySoft.SenseSDK.DrawingCE;

public class BannerForm : PaintableForm
{
    private AlphaPanel _bannerPanel;
    private AlphaPictureBox _bannerPicture;
    private IContainer components;

    public BannerForm()
    {
        InitializeComponent();

        SuspendLayout();

        _bannerPanel = new AlphaPanel();
        _bannerPicture = new AlphaPictureBox();

        _bannerPanel.BackColor = SenseColors.List_Background;
        _bannerPanel.Dock = DockStyle.Bottom;
        _bannerPanel.Name = StringTable.Get(-398559986);
        _bannerPanel.Size = new Size(200, 24);

        // VGA screens take the name from VgaImageResources and all others from
        // StandardImageResources.
        String resource = Resolution.ScreenIsVGA ? VgaImageResources.GetBannerName() : StandardImageResources.GetBannerName();
        AlphaImage image = AlphaImage.CreateFromResource(resource);

        _bannerPicture.Dock = DockStyle.Fill;
        _bannerPicture.Image = image;
        // Dock Fill sizes and places the picture over the whole panel, so this location has no
        // effect on layout.
        _bannerPicture.Location = new Point(8, 8);
        _bannerPicture.Name = StringTable.Get(-398559983);

        AutoScaleDimensions = new SizeF(96f, 96f);
        AutoScaleMode = AutoScaleMode.Dpi;

        _bannerPanel.Controls.Add(_bannerPicture);
        Controls.Add(_bannerPanel);

        ResumeLayout(false);
    }

    protected override void Dispose(bool disposing)
    {
        // Disposes the container only on an explicit Dispose, not from the finalizer path, before
        // the base form releases its controls.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        SuspendLayout();

        AutoScaleDimensions = new SizeF(96f, 96f);
        AutoScaleMode = AutoScaleMode.Dpi;
        AutoScroll = true;
        ClientSize = new Size(240, 294);
        Name = StringTable.Get(-398559948);
        Text = StringTable.Get(-398559948);

        ResumeLayout(false);
    }
}

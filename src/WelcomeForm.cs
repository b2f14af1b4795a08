using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using AlphaMobileControls;
using StedySoft.SenseSDK;
using StedySoft.SenseSDK.DrawingCE;

public sealed partial class WelcomeForm : PaintableForm
{
	#region Fields

	private AlphaPanel _panelLogo;

	private AlphaPictureBox _pictureLogo;

	private SenseLabelControl _labelTitle;

	private SenseLabelControl _labelVersion;

	private SenseLabelControl _labelCompany;

	private SenseLabelControl _labelCopyright;

	private SenseLabelControl _labelInfo;

	private SenseButtonControl _buttonOk;

	private IContainer components;

	private MainMenu _mainMenu;

	#endregion

	#region Ctor

	public WelcomeForm()
	{
		this.InitializeComponent();

		this.SuspendLayout();

		this._panelLogo = new AlphaPanel();
		this._pictureLogo = new AlphaPictureBox();
		this._labelTitle = new SenseLabelControl();
		this._labelVersion = new SenseLabelControl();
		this._labelCompany = new SenseLabelControl();
		this._labelCopyright = new SenseLabelControl();
		this._labelInfo = new SenseLabelControl();
		this._buttonOk = new SenseButtonControl();

		this._panelLogo.BackColor = SenseColors.List_Background;
		this._panelLogo.Location = new Point(16, 16);
		this._panelLogo.Name = StringTable.Get(-398561181);
		this._panelLogo.Size = new Size(64, 64);

		// On a VGA screen the name comes from VgaImageResources, otherwise from
		// StandardImageResources. The image is loaded here, at construction, by that manifest
		// name.
		string imageName = Resolution.ScreenIsVGA ? VgaImageResources.GetLogoName() : StandardImageResources.GetLogoName();
		AlphaImage image = AlphaImage.CreateFromResource(imageName);
		this._pictureLogo.Image = image;
		this._pictureLogo.Location = new Point(0, 0);
		this._pictureLogo.Name = StringTable.Get(-398561267);
		this._pictureLogo.Size = this._panelLogo.Size;

		this._labelTitle.Anchor = AnchorStyles.Top | AnchorStyles.Left;
		this._labelTitle.Location = new Point(96, 32);
		this._labelTitle.Name = StringTable.Get(-398561249);
		this._labelTitle.Size = new Size(120, 16);
		this._labelTitle.Text = LabelTexts.GetTitle();

		this._labelVersion.Anchor = AnchorStyles.Top | AnchorStyles.Left;
		this._labelVersion.Location = new Point(96, 48);
		this._labelVersion.Name = StringTable.Get(-398561239);
		this._labelVersion.Size = new Size(96, 16);
		this._labelVersion.Text = string.Format(CultureInfo.InvariantCulture, StringTable.Get(-398561221), LabelTexts.GetVersion().ToString(2));

		this._labelCompany.Anchor = AnchorStyles.Top | AnchorStyles.Left;
		this._labelCompany.Location = new Point(16, 96);
		this._labelCompany.Name = StringTable.Get(-398561082);
		this._labelCompany.Size = new Size(104, 16);
		this._labelCompany.Text = LabelTexts.GetCompany();

		this._labelCopyright.Anchor = AnchorStyles.Top | AnchorStyles.Left;
		this._labelCopyright.Location = new Point(120, 96);
		this._labelCopyright.Name = StringTable.Get(-398561070);
		this._labelCopyright.Size = new Size(104, 16);
		this._labelCopyright.Text = LabelTexts.GetCopyright();

		this._labelInfo.Anchor = AnchorStyles.Top | AnchorStyles.Left;
		this._labelInfo.Location = new Point(64, 112);
		this._labelInfo.Name = StringTable.Get(-398561028);
		this._labelInfo.Size = new Size(120, 16);
		this._labelInfo.Text = StringTable.Get(-398561145);

		this._buttonOk.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this._buttonOk.Location = new Point(88, 136);
		this._buttonOk.Name = StringTable.Get(-398561110);
		this._buttonOk.Size = new Size(64, 32);
		this._buttonOk.Text = StringTable.Get(-398561089);
		this._buttonOk.Click += new EventHandler(this._buttonOk_Click);

		this.AutoScaleDimensions = new SizeF(96f, 96f);
		this.AutoScaleMode = AutoScaleMode.Dpi;

		this.Controls.Add(this._panelLogo);
		// The picture is added to the panel, not the form, so its 0,0 location and 64 by 64 size
		// cover the panel exactly.
		this._panelLogo.Controls.Add(this._pictureLogo);
		this.Controls.Add(this._labelTitle);
		this.Controls.Add(this._labelVersion);
		this.Controls.Add(this._labelCompany);
		this.Controls.Add(this._labelCopyright);
		this.Controls.Add(this._labelInfo);
		this.Controls.Add(this._buttonOk);

		this.ResumeLayout(false);
	}

	#endregion

	#region Private methods

	private void InitializeComponent()
	{
		this._mainMenu = new MainMenu();
		this.SuspendLayout();

		this.AutoScaleDimensions = new SizeF(96f, 96f);
		this.AutoScaleMode = AutoScaleMode.Dpi;
		this.AutoScroll = true;
		this.ClientSize = new Size(240, 268);
		// The menu stays empty, so it is not set as the form's Menu: Mono crashes on an empty
		// menu bar. The OK button closes the form.

		this.ResumeLayout(false);
	}

	private void _buttonOk_Click(object sender, EventArgs e)
	{
		this.Close();
	}

	#endregion

	#region Overrides

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}

		base.Dispose(disposing);
	}

	#endregion
}

/*
 * Settings dialog for a timed interval, picked from a fixed list, and for use while roaming.
 * Callers pass the current values in with SetSelectedValue and SetUseWhileRoaming before showing
 * the form. The Load handler PopulateOptions fills the combo and reflects those values, and the
 * checkbox handlers ask for confirmation before switching an option on. The Save menu item writes
 * the choices back into the same fields and closes the form; callers then read them through the
 * getters. An interval of 0 means the interval option is off.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Mobile.Finance.Aspects.UI;
using Mobile.Finance.Aspects.Validation;
using StedySoft.SenseSDK;
using StedySoft.SenseSDK.DrawingCE;
using SenseAPIs = StedySoft.SenseSDK.DrawingCE.SenseAPIs;

public sealed partial class SettingsForm : PaintableForm
{
	#region Fields

	private SenseHeaderControl _header;

	private SenseLabelControl _labelInterval;

	private SenseCheckboxControl _checkBoxInterval;

	private SenseComboControl _comboInterval;

	private SenseLabelControl _labelRoaming;

	private SenseCheckboxControl _checkBoxRoaming;

	private IContainer components;

	private MainMenu _mainMenu;

	private MenuItem _menuItemSave;

	/// <summary>
	/// Chosen interval, or 0 when the interval option is off; read in PopulateOptions and rewritten
	/// by SaveClick.
	/// </summary>
	private int _selectedValue;

	/// <summary>
	/// Roaming choice; read in PopulateOptions to set the checkbox and rewritten by SaveClick.
	/// </summary>
	private bool _useWhileRoaming;

	#endregion

	#region Ctor

	public SettingsForm()
	{
		this.InitializeComponent();

		this.SuspendLayout();

		this._header = new SenseHeaderControl();
		this._labelInterval = new SenseLabelControl();
		this._checkBoxInterval = new SenseCheckboxControl();
		this._comboInterval = new SenseComboControl();
		this._labelRoaming = new SenseLabelControl();
		this._checkBoxRoaming = new SenseCheckboxControl();

		this._header.Dock = DockStyle.Top;
		this._header.Name = StringTable.Get(-398560655);
		this._header.Text = StringTable.Get(-398560761);

		this._labelInterval.Anchor = AnchorStyles.Top | AnchorStyles.Left;
		this._labelInterval.Location = new Point(8, 32);
		this._labelInterval.Name = StringTable.Get(-398560746);
		this._labelInterval.Size = new Size(168, 16);
		this._labelInterval.Text = StringTable.Get(-398560705);

		this._checkBoxInterval.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this._checkBoxInterval.Location = new Point(200, 32);
		this._checkBoxInterval.Name = StringTable.Get(-398560550);
		// Placeholder state; PopulateOptions sets the real status on Load from _selectedValue.
		this._checkBoxInterval.Status = ItemStatus.Off;
		this._checkBoxInterval.OnStatusChanged += new SenseCheckboxControl.StatusEventHandler(this._checkBoxInterval_StatusChanged);

		this._comboInterval.Anchor = AnchorStyles.Top | AnchorStyles.Left;
		// Enabled only while the interval checkbox is on; _checkBoxInterval_StatusChanged switches
		// it.
		this._comboInterval.Enabled = false;
		this._comboInterval.Location = new Point(8, 56);
		this._comboInterval.Name = StringTable.Get(-398560541);
		this._comboInterval.Size = new Size(200, 32);

		this._labelRoaming.Anchor = AnchorStyles.Top | AnchorStyles.Left;
		this._labelRoaming.Location = new Point(8, 88);
		this._labelRoaming.Name = StringTable.Get(-398560636);
		this._labelRoaming.Size = new Size(168, 16);
		this._labelRoaming.Text = StringTable.Get(-398560600);

		this._checkBoxRoaming.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this._checkBoxRoaming.Location = new Point(200, 88);
		this._checkBoxRoaming.Name = StringTable.Get(-398560439);
		this._checkBoxRoaming.Status = ItemStatus.Off;
		this._checkBoxRoaming.OnStatusChanged += new SenseCheckboxControl.StatusEventHandler(this._checkBoxRoaming_StatusChanged);

		this.AutoScaleDimensions = new SizeF(96f, 96f);
		this.AutoScaleMode = AutoScaleMode.Dpi;

		this.Controls.Add(this._header);
		this.Controls.Add(this._labelInterval);
		this.Controls.Add(this._checkBoxInterval);
		this.Controls.Add(this._comboInterval);
		this.Controls.Add(this._labelRoaming);
		this.Controls.Add(this._checkBoxRoaming);

		this.ResumeLayout(false);
	}

	#endregion

	#region Public methods

	[ParameterValidation]
	public void SetSelectedValue(int value)
	{
		this._selectedValue = value;
	}

	[ParameterValidation]
	public int GetSelectedValue()
	{
		return this._selectedValue;
	}

	[ParameterValidation]
	public void SetUseWhileRoaming(bool value)
	{
		this._useWhileRoaming = value;
	}

	[ParameterValidation]
	public bool GetUseWhileRoaming()
	{
		return this._useWhileRoaming;
	}

	#endregion

	#region Private methods

	/// <summary>
	/// Fills the interval choices and shows the current settings.
	/// </summary>
	[UIProcess]
	private void PopulateOptions(object sender, EventArgs e)
	{
		// Each item pairs a display text with an int value; SaveClick casts SelectedValue back to
		// int, so every value must stay an int.
		this._comboInterval.Items.Add(new SenseComboControl.Item(StringTable.Get(-398560403), 5));
		this._comboInterval.Items.Add(new SenseComboControl.Item(StringTable.Get(-398560389), 10));
		this._comboInterval.Items.Add(new SenseComboControl.Item(StringTable.Get(-398560510), 15));
		this._comboInterval.Items.Add(new SenseComboControl.Item(StringTable.Get(-398560471), 20));
		this._comboInterval.Items.Add(new SenseComboControl.Item(StringTable.Get(-398560464), 30));

		// A stored 0 means off. The checkbox is cleared and the combo preselects the last item
		// (30), so switching the option on later starts at 30. Any other stored value is selected
		// directly.
		if (this.GetSelectedValue() != 0)
		{
			this._checkBoxInterval.Status = ItemStatus.On;
			this._comboInterval.Enabled = true;
			this._comboInterval.SelectedValue = this.GetSelectedValue();
		}
		else
		{
			this._checkBoxInterval.Status = ItemStatus.Off;
			this._comboInterval.Enabled = false;
			this._comboInterval.SelectedValue = this._comboInterval.Items[this._comboInterval.Items.Count - 1].Value;
		}

		// The roaming checkbox only mirrors the stored flag here; it is not confirmed again.
		this._checkBoxRoaming.Status = this.GetUseWhileRoaming() ? ItemStatus.On : ItemStatus.Off;
	}

	private void _checkBoxInterval_StatusChanged(object sender, ItemStatus status)
	{
		// Only switching on asks for confirmation. Any answer other than Yes forces the checkbox
		// back off and leaves the combo untouched. Switching off, or a Yes, falls through and
		// enables or disables the combo to match.
		if (status == ItemStatus.On && SenseAPIs.SenseMessageBox.Show(MessageResources.ConfirmMessage(), StringTable.Get(-398560289), SenseMessageBoxButtons.YesNo) != DialogResult.Yes)
		{
			this._checkBoxInterval.Status = ItemStatus.Off;
			return;
		}

		this._comboInterval.Enabled = status == ItemStatus.On;
	}

	private void _checkBoxRoaming_StatusChanged(object sender, ItemStatus status)
	{
		// Uses the same message and caption key as the interval checkbox. The choice stays in the
		// checkbox until SaveClick stores it.
		if (status == ItemStatus.On && SenseAPIs.SenseMessageBox.Show(MessageResources.ConfirmMessage(), StringTable.Get(-398560289), SenseMessageBoxButtons.YesNo) != DialogResult.Yes)
		{
			this._checkBoxRoaming.Status = ItemStatus.Off;
		}
	}

	/// <summary>
	/// Stores the chosen settings and closes the form.
	/// </summary>
	[UIProcess]
	private void SaveClick(object sender, EventArgs e)
	{
		// For example, with the checkbox on and the 15 item selected, 15 is stored; with it off, 0
		// is stored whatever the combo shows.
		if (this._checkBoxInterval.Status == ItemStatus.On)
		{
			this.SetSelectedValue((int)this._comboInterval.SelectedValue);
		}
		else
		{
			this.SetSelectedValue(0);
		}

		// Both values are stored before Close, so a caller reading the getters after the form
		// closes sees the saved choices. Closing without Save leaves the values that were passed
		// in.
		this.SetUseWhileRoaming(this._checkBoxRoaming.Status == ItemStatus.On);
		this.Close();
	}

	/// <summary>
	/// Sets up the Save menu item, the form size and the Load hook to PopulateOptions. The controls
	/// themselves are created afterwards, in the constructor.
	/// </summary>
	private void InitializeComponent()
	{
		this._mainMenu = new MainMenu();
		this._menuItemSave = new MenuItem();
		this.SuspendLayout();

		this._mainMenu.MenuItems.Add(this._menuItemSave);

		this._menuItemSave.Text = StringTable.Get(-398560278);
		this._menuItemSave.Click += new EventHandler(this.SaveClick);

		this.AutoScaleDimensions = new SizeF(96f, 96f);
		this.AutoScaleMode = AutoScaleMode.Dpi;
		this.AutoScroll = true;
		this.ClientSize = new Size(240, 268);
		this.Menu = this._mainMenu;
		this.Name = StringTable.Get(-398560259);
		this.Text = StringTable.Get(-398560960);
		this.Load += new EventHandler(this.PopulateOptions);

		this.ResumeLayout(false);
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

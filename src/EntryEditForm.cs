/*
 * Shows one entry's code in a header and its label in a text box. The Save menu item writes the
 * trimmed text back into the Settings object the caller passed in, then closes the form. The form
 * changes only that shared object and writes no file.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Mobile.Finance.Aspects.UI;
using Mobile.Finance.Aspects.Validation;
using StedySoft.SenseSDK;

/// <summary>
/// Edits the label of one entry; the header shows its code.
/// </summary>
public sealed class EntryEditForm : PaintableForm
{
	#region Fields

	private Settings _entry;

	private SenseHeaderControl _header;

	private SenseTextboxControl _textBoxLabel;

	private MainMenu _mainMenu;

	private MenuItem _menuItemSave;

	private bool _useWhileRoaming;

	#endregion

	#region Ctor

	public EntryEditForm([NotNull] Settings entry)
	{
		this._entry = entry;

		// InitializeComponent builds the Save menu first; the header and text box are then added
		// inside their own layout suspension.
		this.InitializeComponent();

		this.SuspendLayout();

		this._header = new SenseHeaderControl();
		this._textBoxLabel = new SenseTextboxControl();

		this._header.Dock = DockStyle.Top;
		this._header.Text = entry.GetCode();

		this._textBoxLabel.Location = new Point(8, 32);
		this._textBoxLabel.Size = new Size(224, 32);
		this._textBoxLabel.Text = entry.GetLabel();

		this.AutoScaleDimensions = new SizeF(96f, 96f);
		this.AutoScaleMode = AutoScaleMode.Dpi;

		this.Controls.Add(this._header);
		this.Controls.Add(this._textBoxLabel);

		this.ResumeLayout(false);

		SIP.Enable(this._textBoxLabel.Handle);
	}

	#endregion

	#region Public methods

	[ParameterValidation]
	public void SetUseWhileRoaming(bool value)
	{
		this._useWhileRoaming = value;
	}

	#endregion

	#region Private methods

	/// <summary>
	/// Stores the trimmed text as the label and closes the form; blank text keeps the old label.
	/// </summary>
	[UIProcess]
	private void SaveClick(object sender, EventArgs e)
	{
		// For example "  Greenback " becomes "Greenback", while "   " trims to an empty string, so
		// the old label stays.
		string label = this._textBoxLabel.Text.Trim();
		if (label.Length != 0)
		{
			this._entry.SetLabel(label);
		}

		this.Close();
	}

	private void InitializeComponent()
	{
		this._mainMenu = new MainMenu();
		this._menuItemSave = new MenuItem();
		this.SuspendLayout();

		this._mainMenu.MenuItems.Add(this._menuItemSave);

		this._menuItemSave.Text = "Save";
		this._menuItemSave.Click += new EventHandler(this.SaveClick);

		this.Menu = this._mainMenu;

		this.ResumeLayout(false);
	}

	#endregion
}

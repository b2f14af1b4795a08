using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Mobile.Finance.Aspects.Validation;
using StedySoft.SenseSDK.DrawingCE;

public partial class PaintableForm : Form, IPaintControl
{
	#region Fields

	private IContainer components;

	#endregion

	#region Ctor

	/// <summary>
	/// Runs the Load handler after InitializeComponent has set up the form.
	/// </summary>
	public PaintableForm()
	{
		this.InitializeComponent();
		this.Load += new EventHandler(this.PaintableForm_Load);
	}

	#endregion

	#region Private methods

	private void InitializeComponent()
	{
		this.SuspendLayout();

		this.AutoScaleDimensions = new SizeF(96f, 96f);
		this.AutoScaleMode = AutoScaleMode.Dpi;
		this.BackColor = SenseColors.List_Background;
		this.ClientSize = new Size(240, 268);

		this.ResumeLayout(false);
	}

	private void PaintableForm_Load(object sender, EventArgs e)
	{
		// Once the derived form has built its controls, all of them are drawn again over the
		// finished background.
		this.Invalidate(true);
	}

	#endregion

	#region Overrides

	protected override void Dispose(bool disposing)
	{
		// components stays null when no designer components were added, and is released only on an
		// explicit Dispose.
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}

		base.Dispose(disposing);
	}

	#endregion

	#region Implementation of IPainControl

	/// <summary>
	/// Performs drawing foreground graphics.
	/// </summary>
	/// <param name="e"></param>
	[ParameterValidation]
	public void InvokePaint(PaintEventArgs e)
	{
		// Lets an outside painter run this form's foreground drawing with its own PaintEventArgs.
		this.OnPaint(e);
	}

	/// <summary>
	/// Performs drawing background graphics.
	/// </summary>
	/// <param name="e"></param>
	[ParameterValidation]
	public void InvokePaintBackground(PaintEventArgs e)
	{
		// Same for the background, so the painter can draw background and foreground separately.
		this.OnPaintBackground(e);
	}

	#endregion
}

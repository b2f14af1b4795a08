using System;
using System.Drawing;
using System.Globalization;
using StedySoft.SenseSDK;
using StedySoft.SenseSDK.DrawingCE;

/// <summary>
/// The list's first row: the time since the last update, or that an update is running.
/// </summary>
public sealed class ElapsedTimePanel : SensePanelBase
{
	private DateTime startTime;

	private bool animationEnabled;

	public ElapsedTimePanel(string name)
	{
		Name = name;
	}

	public void SetStartTime(DateTime startTime)
	{
		this.startTime = startTime;
	}

	public void SetAnimationEnabled(bool animationEnabled)
	{
		this.animationEnabled = animationEnabled;
	}

	public override void OnRender(Graphics graphics)
	{
		base.OnRender(graphics);

		string text;
		if (animationEnabled)
		{
			text = "Updating...";
		}
		else if (startTime == default(DateTime))
		{
			// Never updated: nothing to tell.
			return;
		}
		else
		{
			int minutes = (int)(DateTime.Now - startTime).TotalMinutes;
			text = string.Format(CultureInfo.InvariantCulture, "Updated {0} min ago", minutes);
		}

		graphics.DrawString(text, SenseFont.Panel.SecondaryFont, Brushes.Gray, ClientRectangle.Left + 8, ClientRectangle.Top + 8);
	}
}

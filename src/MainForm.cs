/*
 * Shows a list of stock quotes under a header that reports how long ago prices were last fetched,
 * and lets the user add, edit, delete, reorder and refresh entries. The collection in items is
 * loaded from DataFileStore on form load, and each user change is written back through
 * DataFileStore.Save. A one-minute thread timer checks whether the query interval has passed and,
 * if so, queues UpdateStocks on the thread pool. Because that work runs off the UI thread, list
 * and header changes go through Refresh, BeginUpdateList and EndUpdateList, which re-invoke
 * themselves on the list's thread. List index 0 always holds the header panel, so the stock at
 * items position i sits at list index i + 1.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using Mobile.Finance.Aspects.UI;

using AlphaMobileControls;
using StedySoft.SenseSDK;
using StedySoft.SenseSDK.DrawingCE;

using Microsoft.WindowsMobile.Status;

/// <summary>
/// Summary description for MainForm.
/// </summary>
public sealed class MainForm: BannerForm
{
	/// <summary>
	/// Compared with the value returned by GestureNative.SHRecognizeGesture in slcMain_MouseDown;
	/// only a match opens the item context menu.
	/// </summary>
	private const uint GestureContextMenu = 1000;

	/// <summary>
	/// The stock collection and its settings (timestamp, query interval, roaming flag), read and
	/// written by both UI handlers and thread-pool/timer callbacks.
	/// </summary>
	private ItemCollection items;
	private SenseHeaderControl shcMain;
	private SenseListControl slcMain;
	private AlphaPanel splBlackOut;
	private AlphaPictureBox spbWait;
	private SenseLabelControl slbNoStocks;
	/// <summary>
	/// Created disabled in the constructor; started with Change(0, 60000) once there is at least
	/// one stock.
	/// </summary>
	private System.Threading.Timer tmrStocksListener;
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.MainMenu mmiMain;
	private System.Windows.Forms.MenuItem mtmUpdate;
	private System.Windows.Forms.MenuItem miOptions;
	private System.Windows.Forms.MenuItem mtmAddStock;
	private System.Windows.Forms.MenuItem mtmSettings;
	private System.Windows.Forms.MenuItem mtmAbout;
	private System.Windows.Forms.ContextMenu cmSelectedMenu;
	private System.Windows.Forms.MenuItem mtmSeparator;
	private System.Windows.Forms.MenuItem mtmMoveUp;
	private System.Windows.Forms.MenuItem mtmMoveDown;
	/// <summary>
	/// Menu swapped in by ShowWaitPicture while the list is empty; it offers only Add stock and
	/// About.
	/// </summary>
	private System.Windows.Forms.MainMenu mmiContainWaitPicture;
	private System.Windows.Forms.MenuItem mtmWaitAbout;
	private System.Windows.Forms.MenuItem mtmWaitAddStock;
	private System.Windows.Forms.MenuItem mtmDelete;
	private System.Windows.Forms.MenuItem mtmExit;

	/// <summary>
	/// These delegates let Refresh, BeginUpdateList and EndUpdateList marshal their own call onto
	/// the list control's thread.
	/// </summary>
	private delegate void InvalidateListDelegate();
	private delegate void BeginListUpdateDelegate();
	private delegate void EndListUpdateDelegate();

	protected override void Dispose(bool disposing)
	{
		if(disposing)
		{
			if(components != null)
				components.Dispose();
			// The timer is not in components, so it has to be disposed here explicitly.
			tmrStocksListener.Dispose();
		}
		base.Dispose(disposing);
	}

	#region Windows Form Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.mmiMain = new System.Windows.Forms.MainMenu();
		this.mtmUpdate = new System.Windows.Forms.MenuItem();
		this.miOptions = new System.Windows.Forms.MenuItem();
		this.mtmAddStock = new System.Windows.Forms.MenuItem();
		this.mtmSettings = new System.Windows.Forms.MenuItem();
		this.mtmAbout = new System.Windows.Forms.MenuItem();
		this.cmSelectedMenu = new System.Windows.Forms.ContextMenu();
		this.mtmSeparator = new System.Windows.Forms.MenuItem();
		this.mtmDelete = new System.Windows.Forms.MenuItem();
		this.mtmMoveUp = new System.Windows.Forms.MenuItem();
		this.mtmMoveDown = new System.Windows.Forms.MenuItem();
		this.mmiContainWaitPicture = new System.Windows.Forms.MainMenu();
		this.mtmWaitAddStock = new System.Windows.Forms.MenuItem();
		this.mtmWaitAbout = new System.Windows.Forms.MenuItem();
		this.mtmExit = new System.Windows.Forms.MenuItem();
		this.SuspendLayout();
		// 
		// mmiMain
		// 
		this.mmiMain.MenuItems.Add(this.mtmUpdate);
		this.mmiMain.MenuItems.Add(this.miOptions);
		// 
		// mtmUpdate
		// 
		this.mtmUpdate.Text = "Refresh";
		this.mtmUpdate.Click += new System.EventHandler(this.mtmUpdate_Click);
		// 
		// miOptions
		// 
		this.miOptions.MenuItems.Add(this.mtmAddStock);
		this.miOptions.MenuItems.Add(this.mtmSettings);
		this.miOptions.MenuItems.Add(this.mtmAbout);
		this.miOptions.MenuItems.Add(this.mtmExit);
		this.miOptions.Text = "Menu";
		// 
		// mtmAddStock
		// 
		this.mtmAddStock.Text = "Add stock";
		this.mtmAddStock.Click += new System.EventHandler(this.mtmAddStock_Click);
		// 
		// mtmSettings
		// 
		this.mtmSettings.Text = "Settings";
		this.mtmSettings.Click += new System.EventHandler(this.mtmEditSettings_Click);
		// 
		// mtmAbout
		// 
		this.mtmAbout.Text = "About";
		this.mtmAbout.Click += new System.EventHandler(this.mtmAbout_Click);
		// 
		// cmSelectedMenu
		// 
		this.cmSelectedMenu.MenuItems.Add(this.mtmDelete);
		this.cmSelectedMenu.MenuItems.Add(this.mtmSeparator);
		this.cmSelectedMenu.MenuItems.Add(this.mtmMoveUp);
		this.cmSelectedMenu.MenuItems.Add(this.mtmMoveDown);
		// 
		// mtmSeparator
		// 
		this.mtmSeparator.Text = "-";
		// 
		// mtmDelete
		// 
		this.mtmDelete.Text = "Delete";
		this.mtmDelete.Click += new System.EventHandler(this.mtmDelete_Click);
		// 
		// mtmMoveUp
		// 
		this.mtmMoveUp.Text = "Move up";
		this.mtmMoveUp.Click += new System.EventHandler(this.mtmMoveUp_Click);
		// 
		// mtmMoveDown
		// 
		this.mtmMoveDown.Text = "Move down";
		this.mtmMoveDown.Click += new System.EventHandler(this.mtmMoveDown_Click);
		// 
		// mmiContainWaitPicture
		// 
		this.mmiContainWaitPicture.MenuItems.Add(this.mtmWaitAddStock);
		this.mmiContainWaitPicture.MenuItems.Add(this.mtmWaitAbout);
		// 
		// mtmWaitAddStock
		// 
		this.mtmWaitAddStock.Text = "Add stock";
		this.mtmWaitAddStock.Click += new System.EventHandler(this.mtmAddStock_Click);
		// 
		// mtmWaitAbout
		// 
		this.mtmWaitAbout.Text = "About";
		this.mtmWaitAbout.Click += new System.EventHandler(this.mtmAbout_Click);
		// 
		// mtmExit
		// 
		this.mtmExit.Text = "Exit";
		this.mtmExit.Click += new System.EventHandler(this.mtmExit_Click);
		// 
		// MainForm
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.AutoScroll = true;
		this.ClientSize = new System.Drawing.Size(240, 268);
		this.Menu = this.mmiMain;
		this.Name = "MainForm";
		this.Text = "MobileFinance";
		this.Closed += new System.EventHandler(this.MainForm_Closed);
		this.Click += new System.EventHandler(this.mtmAddStock_Click);
		this.Load += new System.EventHandler(this.MainForm_Load);
		this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
		this.ResumeLayout(false);

	}
	#endregion

	public MainForm()
	{
		InitializeComponent();

		// Main Form
		shcMain = new SenseHeaderControl();
		slcMain = new SenseListControl();
		splBlackOut = new AlphaPanel();
		spbWait = new AlphaPictureBox();
		slbNoStocks = new SenseLabelControl();
		// SenseSDK controls are built by hand after the designer code and then added between
		// SuspendLayout and ResumeLayout.
		SuspendLayout();

		// Forming Controls
		// shcMain
		shcMain.Dock = System.Windows.Forms.DockStyle.Top;
		shcMain.Name = "shcMain";
		shcMain.Text = "MobileFinance";
		// slcMain
		slcMain.Dock = System.Windows.Forms.DockStyle.Fill;
		slcMain.Name = "slcMain";
		slcMain.MinimumMovement = 15;
		slcMain.ThreadSleep = 100;
		slcMain.Velocity = 0.9F;
		slcMain.Springback = 0.35F;
		// Tap-and-hold detection for the context menu hangs off this handler rather than off the
		// panels.
		slcMain.MouseDown += new MouseEventHandler(slcMain_MouseDown);
		// splBlackOut
		splBlackOut.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left
			| System.Windows.Forms.AnchorStyles.Right;
		splBlackOut.BackColor = SenseColors.List_Background;
		splBlackOut.Location = new System.Drawing.Point(56, 56);
		splBlackOut.Name = "splBlackOut";
		splBlackOut.Size = new System.Drawing.Size(128, 128);
		// Tapping the empty-list area opens the Add stock dialog, as tapping the form itself does.
		splBlackOut.Click += new EventHandler(mtmAddStock_Click);
		splBlackOut.Visible = false;
		// 
		// spbWait
		// 
		string imgName = Resolution.ScreenIsVGA ? VgaImageResources.GetWaitName() : StandardImageResources.GetWaitName();
		AlphaImage imgWait = AlphaImage.CreateFromResource(imgName);
		this.spbWait.Image = imgWait;
		this.spbWait.Location = new System.Drawing.Point(0, 0);
		this.spbWait.Name = "spbWait";
		this.spbWait.Size = splBlackOut.Size;
		// slbNoStocks
		slbNoStocks.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
		slbNoStocks.Location = new System.Drawing.Point(20, 192);
		slbNoStocks.Name = "slbNoStocks";
		slbNoStocks.Size = new System.Drawing.Size(200, 16);
		slbNoStocks.Text = "No stocks";
		slbNoStocks.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		slbNoStocks.Visible = false;

		AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
		AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		Controls.Add(slbNoStocks);
		Controls.Add(splBlackOut);
		splBlackOut.Controls.Add(spbWait);
		Controls.Add(slcMain);
		Controls.Add(shcMain);
		// Brought to the front so the filled list draws above the blackout panel and the No stocks
		// label when both are visible.
		slcMain.BringToFront();
		ResumeLayout(false);

		//The following code enables it to be executed on another thread.
		TimerCallback timeCB = new TimerCallback(OnListener);
		// Due time and period are both Infinite, so OnListener never fires until a later Change
		// call arms the timer.
		tmrStocksListener = new System.Threading.Timer (timeCB, null, Timeout.Infinite, Timeout.Infinite);

	}

	/// <summary>
	/// Create the list item
	/// </summary>
	private BalancePanel CreateListItem(Settings result)
	{
		// A fresh Guid gives each panel a name distinct from the header's "lh", which UpdateHeader
		// looks up by name.
		BalancePanel li = new BalancePanel(System.Guid.NewGuid().ToString(), result);
		li.OnClick += new StedySoft.SenseSDK.SensePanelBase.ClickEventHandler(listItem_Click);
		return li;
	}

	/// <summary>
	/// Show wait picture
	/// </summary>
	private void ShowWaitPicture(bool show)
	{
		// Passing true hides the list, shows the blackout panel and label, and switches to the
		// reduced menu; false reverses all three.
		slcMain.Visible = !show;
		splBlackOut.Visible = show;
		slbNoStocks.Visible = show;
		Menu = show ? mmiContainWaitPicture : mmiMain;
	}

	/// <summary>
	/// Runs on a timer thread every 60 seconds. A query interval of 0 turns off automatic refresh.
	/// Example: interval 15, last fetch 20 minutes ago gives 20 &gt; 15, so an update is queued
	/// unless the phone is roaming and roaming use is off.
	/// </summary>
	private void OnListener(object state)
	{
		//Try Refresh every QueryInterval if last refresh is older than QueryInterval minutes ago and check for roaming
		if (items.GetQueryInterval() != 0)
		{
			if ((DateTime.Now - items.GetTimestamp()).TotalMinutes > items.GetQueryInterval())
			{
				if (!SystemState.PhoneRoaming || items.GetUseWhileRoaming())
				{
					WaitCallback wcb = new WaitCallback(UpdateStocks);
					ThreadPool.QueueUserWorkItem(wcb);
				}
			}
		}

		//Refresh the header with the time of the last query
		UpdateHeader(false);
	}

	/// <summary>
	/// Update the prices of the selected stocks
	/// </summary>
	[UIProcess]
	private void UpdateStocks(object state)
	{ 
		// Runs on a thread-pool thread. The header animates while MergeAndSave fetches and stores
		// prices.
		try
		{
			UpdateHeader(true);
			DataFileStore.MergeAndSave(items);
		}
		catch (WebException ex)
		{
			MessageBox.Show(ex.Message, MessageResources.ErrorCaption(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
		}
		finally
		{
			//Refresh the list
			UpdateList();
			// Because this is in finally, the list is redrawn and the animation stopped even after
			// a WebException; other exceptions still propagate after this block.
			UpdateHeader(false);
		}
	}

	/// <summary>
	/// Update the list header
	/// </summary>
	private void UpdateHeader(bool isUpdating)
	{
		// The header is always at index 0, added first in MainForm_Load, and is found here by its
		// name.
		ElapsedTimePanel lh = (ElapsedTimePanel)slcMain["lh"];
		lh.SetAnimationEnabled(isUpdating);
		lh.SetStartTime(items.GetTimestamp());
		Refresh();
	}

	/// <summary>
	/// Update the quote List
	/// </summary>
	private void UpdateList()
	{
		BeginUpdateList();

		// Index 0 is the header, so list index i shows items index i - 1. Example: Count 4 updates
		// panels 1 to 3 with items 0 to 2.
		for (int index = 1; index < slcMain.Count; index++)
		{
			BalancePanel li = (BalancePanel)slcMain[index];
			li.SetQuote(items.GetItem(index - 1));
		}
		
		Refresh();
		EndUpdateList();
	}

	/// <summary>
	/// Refresh myself
	/// </summary>
	private new void Refresh()
	{
		// When called off the UI thread, the method re-invokes itself on the list's thread and
		// returns, so Invalidate runs only once and only there.
		if(slcMain.InvokeRequired)
		{
			slcMain.Invoke(new InvalidateListDelegate(Refresh), null);
			return;
		}
		slcMain.Invalidate();
	}

	/// <summary>
	/// Prepares the list for updating.
	/// </summary>
	private void BeginUpdateList()
	{
		if(slcMain.InvokeRequired)
		{
			slcMain.Invoke(new BeginListUpdateDelegate(BeginUpdateList), null);
			return;
		}
		slcMain.BeginUpdate();
	}

	/// <summary>
	/// Completes the list updating process
	/// </summary>
	private void EndUpdateList()
	{
		if(slcMain.InvokeRequired)
		{
			slcMain.Invoke(new EndListUpdateDelegate(EndUpdateList), null);
			return;
		}
		slcMain.EndUpdate();
	}

	/// <summary>
	/// Swap two items
	/// </summary>
	private static void SwapItems(BalancePanel orderItem, BalancePanel nextOrderItem)
	{
		// The panels stay in place and only their quotes are exchanged, so the header and list
		// indexes are unaffected.
		Settings head = orderItem.GetQuote();
		orderItem.SetQuote(nextOrderItem.GetQuote());
		nextOrderItem.SetQuote(head);
	}

	/// <summary>
	/// Loads form
	/// </summary>
	[UIProcess]
	private void MainForm_Load(object sender, System.EventArgs e)
	{
		// The header is added before any stock so it takes index 0, which UpdateList and the Move
		// up check rely on.
		items = DataFileStore.Load();

		//Build first Item
		ElapsedTimePanel lh = new ElapsedTimePanel("lh");
		lh.SetStartTime(items.GetTimestamp());
		slcMain.AddItem(lh);

		if (items.Count == 0)
		{
			// Returning here leaves the timer disarmed; mtmAddStock_Click arms it when the first
			// stock is added.
			ShowWaitPicture(true);
			return;
		}

		//Build others
		slcMain.BeginUpdate();
		
		for (int index = 0; index < items.Count; index++)
		{
			BalancePanel li = CreateListItem(items.GetItem(index));
			slcMain.AddItem(li);
		}

		//Call collection event
		slcMain.EndUpdate();
		
		//Check the waiting times
		tmrStocksListener.Change(0, 60000);
	}

	[UIProcess]
	private void MainForm_Closing(object sender, CancelEventArgs e)
	{
		slcMain.Clear();
	}

	[UIProcess]
	private void MainForm_Closed(object sender, EventArgs e)
	{
		slcMain.Dispose();
	}

	/// <summary>
	/// Shows the context menu when an item is held
	/// </summary>
	private void slcMain_MouseDown(object sender, MouseEventArgs e)
	{
		Point point = new Point(e.X, e.Y);
		// Scanning starts at the first visible item and stops at the first panel whose rectangle
		// falls outside the list's client area.
		for (int index = slcMain.TopIndex; index < slcMain.Count; index++)
		{
			BalancePanel li = slcMain[index] as BalancePanel;
			if (li != null)
			{
				Rectangle listRectangle = slcMain.ClientRectangle;
				if (!listRectangle.IntersectsWith(li.ClientRectangle))
				{
					return;
				}
				if (li.ClientRectangle.Contains(point))
				{
					NativeHandleInfo info = new NativeHandleInfo();
					info.Size = (uint)Marshal.SizeOf(info);
					info.Handle = slcMain.Handle;
					info.X = point.X;
					info.Y = point.Y;
					info.Owner = GestureType.ReturnCommand;
					if (GestureNative.SHRecognizeGesture(info) == GestureContextMenu)
					{
						// Move up is disabled at index 1 because index 0 is the header, and Move
						// down is disabled on the last item.
						mtmMoveUp.Enabled = index != 1;
						mtmMoveDown.Enabled = index != slcMain.Count - 1;
						cmSelectedMenu.Show(slcMain, point);
						// The click handler is detached around the synthetic mouse-up so that
						// releasing the held panel cannot also open the edit dialog.
						li.OnClick -= new StedySoft.SenseSDK.SensePanelBase.ClickEventHandler(listItem_Click);
						li.OnMouseUp(point.X, point.Y);
						li.OnClick += new StedySoft.SenseSDK.SensePanelBase.ClickEventHandler(listItem_Click);
						return;
					}
				}
			}
		}
	}

	/// <summary>
	/// Edit the selected item
	/// </summary>
	[UIProcess]
	private void listItem_Click(object sender)
	{
		// The focused panel's quote goes to the edit dialog; afterwards the list is redrawn from
		// items and the collection is saved.
		BalancePanel li = (BalancePanel)slcMain.FocusedItem;
		using (EntryEditForm editForm = new EntryEditForm(li.GetQuote()))
		{
			editForm.SetUseWhileRoaming(items.GetUseWhileRoaming());
			editForm.Owner = this;
			editForm.ShowDialog();
		}
		UpdateList();
		DataFileStore.Save(items);
	}

	/// <summary>
	/// Remove item from the list
	/// </summary>
	[UIProcess]
	private void mtmDelete_Click(object sender, System.EventArgs e)
	{
		BalancePanel li = (BalancePanel)slcMain.FocusedItem;
		// The quote is removed from the collection and its panel from the list. Deleting the last
		// stock switches to the empty-list view.
		items.Remove(li.GetQuote());
		slcMain.BeginUpdate();
		slcMain.RemoveItem(li);
		slcMain.EndUpdate();
		DataFileStore.Save(items);
		ShowWaitPicture(items.Count == 0);
	}

	/// <summary>
	/// Move up
	/// </summary>
	[UIProcess]
	private void mtmMoveUp_Click(object sender, System.EventArgs e)
	{
		BalancePanel orderItem = (BalancePanel)slcMain.FocusedItem;
		// The previous list item is also a stock panel, because Move up is disabled at index 1.
		// The collection is swapped first, then the panels, so both orders stay aligned.
		BalancePanel nextOrderItem = (BalancePanel)slcMain[orderItem.Index - 1];
		Settings quote = orderItem.GetQuote();
		Settings nextQuote = nextOrderItem.GetQuote();
		items.Swap(quote, nextQuote);
		SwapItems(orderItem, nextOrderItem);
		Refresh();
		DataFileStore.Save(items);
	}

	/// <summary>
	/// Move down
	/// </summary>
	[UIProcess]
	private void mtmMoveDown_Click(object sender, System.EventArgs e)
	{
		BalancePanel orderItem = (BalancePanel)slcMain.FocusedItem;
		// The next item exists because Move down is disabled on the last index.
		BalancePanel nextOrderItem = (BalancePanel)slcMain[orderItem.Index + 1];
		Settings quote = orderItem.GetQuote();
		Settings nextQuote = nextOrderItem.GetQuote();
		items.Swap(quote, nextQuote);
		SwapItems(orderItem, nextOrderItem);
		Refresh();
		DataFileStore.Save(items);
	}

	/// <summary>
	/// Refresh the prices on request
	/// </summary>
	[UIProcess]
	private void mtmUpdate_Click(object sender, System.EventArgs e)
	{
		// When roaming with roaming use turned off, the user is asked, and any answer other than
		// Yes cancels the refresh.
		if (SystemState.PhoneRoaming && !items.GetUseWhileRoaming()
			&& StedySoft.SenseSDK.DrawingCE.SenseAPIs.SenseMessageBox.Show(MessageResources.ConfirmMessage(), "Roaming", SenseMessageBoxButtons.YesNoCancel) != DialogResult.Yes)
		{
			return;
		}
		WaitCallback wcb = new WaitCallback(UpdateStocks);
		ThreadPool.QueueUserWorkItem(wcb);
	}

	[UIProcess]
	private void mtmAddStock_Click(object sender, System.EventArgs e)
	{
		using (SearchForm searchForm = new SearchForm())
		{
			searchForm.SetUseWhileRoaming(items.GetUseWhileRoaming());
			searchForm.Owner = this;
			if (searchForm.ShowDialog() == DialogResult.Cancel)
			{
				// Cancelling returns before anything is saved or the timer is touched.
				return;
			}
			items.Add(searchForm.GetSelectedResult());
			// Setting the timestamp to now resets the header; when the timer is re-armed below,
			// its immediate check finds about 0 minutes elapsed and does not fetch.
			items.SetTimestamp(DateTime.Now);
			UpdateHeader(false);
			BalancePanel li = CreateListItem(searchForm.GetSelectedResult());
			slcMain.AddItem(li);
		}
		DataFileStore.Save(items);
		ShowWaitPicture(items.Count == 0);
		tmrStocksListener.Change(0, 60000);
	}

	[UIProcess]
	private void mtmEditSettings_Click(object sender, System.EventArgs e)
	{
		using (SettingsForm settingsForm = new SettingsForm())
		{
			settingsForm.SetSelectedValue(items.GetQueryInterval());
			settingsForm.SetUseWhileRoaming(items.GetUseWhileRoaming());
			settingsForm.Owner = this;
			settingsForm.ShowDialog();
			// The dialog result is not checked, so the values read back from the dialog are stored
			// and saved on any close.
			items.SetQueryInterval(settingsForm.GetSelectedValue());
			items.SetUseWhileRoaming(settingsForm.GetUseWhileRoaming());
		}
		DataFileStore.Save(items);
	}

	[UIProcess]
	private void mtmAbout_Click(object sender, System.EventArgs e)
	{
		using (WelcomeForm a = new WelcomeForm())
		{
			a.Owner = this;
			a.ShowDialog();
		}
	}

	[UIProcess]
	private void mtmExit_Click(object sender, System.EventArgs e)
	{
		// Application.Exit closes all open forms, which raises this form's Closing and Closed
		// handlers.
		Application.Exit();
	}
}

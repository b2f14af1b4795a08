// Stand-in for StedySoft.SenseSDK, the phone UI toolkit that no registry serves: plain Windows
// Forms controls with only the members that the program calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using StedySoft.SenseSDK.DrawingCE;

namespace StedySoft.SenseSDK
{
    public enum ItemStatus { Off, On }

    /// <summary>A row of a SenseListControl, drawn by the list in its ClientRectangle.</summary>
    public interface ISenseListItem : IDisposable
    {
        string Name { get; }
        int Index { get; set; }
        int Height { get; }
        Rectangle ClientRectangle { get; set; }
        void OnRender(Graphics graphics);
        void OnMouseDown(int x, int y);
        void OnMouseUp(int x, int y);
    }

    public class SensePanelBase : ISenseListItem
    {
        public delegate void ClickEventHandler(object sender);

        public event ClickEventHandler OnClick;

        private bool pressed;

        public SensePanelBase()
        {
            Height = Resolution.ScreenIsVGA ? 80 : 40;
            Children = new List<ISenseListItem>();
        }

        public string Name { get; set; }

        /// <summary>Position in the list that holds this item.</summary>
        public int Index { get; set; }

        public virtual bool ButtonAnimation { get; set; }

        public virtual List<ISenseListItem> Children { get; private set; }

        public virtual Rectangle ClientRectangle { get; set; }

        public virtual int Height { get; set; }

        public virtual int Width { get; set; }

        public virtual void Dispose()
        {
        }

        /// <summary>Draws the row background, darker while pressed, and a separator line.</summary>
        public virtual void OnRender(Graphics graphics)
        {
            using (var background = new SolidBrush(pressed ? Color.LightSteelBlue : SenseColors.List_Background))
            {
                graphics.FillRectangle(background, ClientRectangle);
            }
            graphics.DrawLine(Pens.LightGray, ClientRectangle.Left, ClientRectangle.Bottom - 1, ClientRectangle.Right, ClientRectangle.Bottom - 1);
        }

        public void OnMouseDown(int x, int y)
        {
            pressed = true;
        }

        /// <summary>A release that ends a press on this item raises OnClick.</summary>
        public void OnMouseUp(int x, int y)
        {
            bool click = pressed && ClientRectangle.Contains(x, y);
            pressed = false;
            if (click && OnClick != null)
            {
                OnClick(this);
            }
        }
    }

    /// <summary>Items stacked top to bottom; the mouse wheel scrolls them.</summary>
    public class SenseListControl : Control
    {
        private readonly List<ISenseListItem> items = new List<ISenseListItem>();
        private int updating;
        private int offset;

        public SenseListControl()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            BackColor = SenseColors.List_Background;
        }

        /// <summary>
        /// MinimumMovement, ThreadSleep, Velocity and Springback are only stored and never read in
        /// this stub, which scrolls by the mouse wheel alone. SenseSDK's list scrolls by dragging
        /// with kinetic motion.
        /// </summary>
        public int MinimumMovement { get; set; }

        public int ThreadSleep { get; set; }

        public float Velocity { get; set; }

        public float Springback { get; set; }

        public ISenseListItem this[int index] { get { return items[index]; } }

        public ISenseListItem this[string name] { get { return items.Find(item => item.Name == name); } }

        public int Count { get { return items.Count; } }

        public int TopIndex { get; private set; }

        /// <summary>The item last pressed.</summary>
        public ISenseListItem FocusedItem { get; private set; }

        public void AddItem(ISenseListItem item)
        {
            items.Add(item);
            Arrange();
        }

        public void RemoveItem(ISenseListItem item)
        {
            items.Remove(item);
            Arrange();
        }

        public void Clear()
        {
            items.Clear();
            FocusedItem = null;
            Arrange();
        }

        public void BeginUpdate()
        {
            updating++;
        }

        public void EndUpdate()
        {
            updating--;
            Arrange();
        }

        private void Arrange()
        {
            int total = 0;
            items.ForEach(item => total += item.Height);
            offset = Math.Max(0, Math.Min(offset, total - ClientSize.Height));
            int top = -offset;
            TopIndex = 0;
            for (int index = 0; index < items.Count; index++)
            {
                items[index].Index = index;
                items[index].ClientRectangle = new Rectangle(0, top, ClientSize.Width, items[index].Height);
                top += items[index].Height;
                if (top <= 0)
                {
                    TopIndex = index + 1;
                }
            }
            if (updating == 0)
            {
                Invalidate();
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Arrange();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            offset -= e.Delta / 3;
            Arrange();
            base.OnMouseWheel(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            foreach (ISenseListItem item in items)
            {
                if (item.ClientRectangle.IntersectsWith(e.ClipRectangle))
                {
                    item.OnRender(e.Graphics);
                }
            }
            base.OnPaint(e);
        }

        /// <summary>A press focuses the item under it before the MouseDown event fires.</summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            ISenseListItem item = items.Find(candidate => candidate.ClientRectangle.Contains(e.Location));
            if (item != null)
            {
                FocusedItem = item;
                item.OnMouseDown(e.X, e.Y);
                Invalidate();
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (FocusedItem != null)
            {
                FocusedItem.OnMouseUp(e.X, e.Y);
                Invalidate();
            }
            base.OnMouseUp(e);
        }
    }

    /// <summary>Draws its Text on one line.</summary>
    public class SenseLabelControl : Control
    {
        public SenseLabelControl()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
            BackColor = SenseColors.List_Background;
        }

        public HorizontalAlignment TextAlign { get; set; }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var format = new StringFormat { LineAlignment = StringAlignment.Center };
            format.Alignment = TextAlign == HorizontalAlignment.Center ? StringAlignment.Center
                : TextAlign == HorizontalAlignment.Right ? StringAlignment.Far : StringAlignment.Near;
            using (var brush = new SolidBrush(ForeColor))
            {
                e.Graphics.DrawString(Text, Font, brush, ClientRectangle, format);
            }
            base.OnPaint(e);
        }
    }

    /// <summary>The title bar of a screen.</summary>
    public class SenseHeaderControl : SenseLabelControl
    {
        public SenseHeaderControl()
        {
            BackColor = Color.SteelBlue;
            ForeColor = Color.White;
            Font = new Font(FontFamily.GenericSansSerif, 10f, FontStyle.Bold);
        }

        protected override Size DefaultSize { get { return new Size(240, 24); } }
    }

    /// <summary>A button that draws its pressed state.</summary>
    public class SenseButtonControl : Control
    {
        private bool pressed;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            pressed = true;
            Invalidate();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            pressed = false;
            Invalidate();
            base.OnMouseUp(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(pressed ? Color.SteelBlue : Color.Gainsboro);
            e.Graphics.DrawRectangle(Pens.Gray, 0, 0, Width - 1, Height - 1);
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, pressed ? Color.White : ForeColor);
            base.OnPaint(e);
        }
    }

    public class SenseTextboxControl : TextBox
    {
    }

    /// <summary>OnStatusChanged is raised when the user toggles the box, not when code sets Status.</summary>
    public class SenseCheckboxControl : CheckBox
    {
        public delegate void StatusEventHandler(object sender, ItemStatus status);

        public event StatusEventHandler OnStatusChanged;

        private bool settingStatus;

        public ItemStatus Status
        {
            get { return Checked ? ItemStatus.On : ItemStatus.Off; }
            set
            {
                settingStatus = true;
                Checked = value == ItemStatus.On;
                settingStatus = false;
            }
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            if (!settingStatus && OnStatusChanged != null)
            {
                OnStatusChanged(this, Status);
            }
        }
    }

    /// <summary>A drop-down list of Items; SelectedValue is the Value of the chosen Item.</summary>
    public class SenseComboControl : ComboBox
    {
        public class Item
        {
            public Item(string text, object value)
            {
                Text = text;
                Value = value;
            }

            public string Text { get; private set; }

            public object Value { get; private set; }
        }

        public SenseComboControl()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            Items = new BindingList<Item>();
            DisplayMember = "Text";
            ValueMember = "Value";
            DataSource = Items;
        }

        public new BindingList<Item> Items { get; private set; }
    }

    /// <summary>The phone's soft keyboard. A desktop has a real one, so this does nothing.</summary>
    public static class SIP
    {
        public static void Enable(IntPtr handle)
        {
        }
    }
}

// Stand-in for StedySoft.SenseSDK.DrawingCE, the drawing half of the phone UI toolkit that no
// registry serves: only the members that the program calls.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace StedySoft.SenseSDK.DrawingCE
{
    public static class SenseColors
    {
        public static readonly Color List_Background = Color.White;
    }

    public static class SenseFont
    {
        public static class Panel
        {
            public static readonly Font PrimaryFont = new Font(FontFamily.GenericSansSerif, 11f, FontStyle.Bold, GraphicsUnit.Pixel);

            public static readonly Font SecondaryFont = new Font(FontFamily.GenericSansSerif, 11f, GraphicsUnit.Pixel);
        }
    }

    public static class Resolution
    {
        private static readonly bool screenIsVga = ReadScreenIsVga();

        /// <summary>True on a 192-dpi screen.</summary>
        public static bool ScreenIsVGA { get { return screenIsVga; } }

        private static bool ReadScreenIsVga()
        {
            using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                return graphics.DpiX >= 192;
            }
        }
    }

    /// <summary>The same values as MessageBoxButtons.</summary>
    public enum SenseMessageBoxButtons
    {
        OK = 0,
        YesNoCancel = 3,
        YesNo = 4
    }

    /// <summary>A control whose painting another control can run, to draw over its background.</summary>
    public interface IPaintControl
    {
        void InvokePaint(PaintEventArgs e);

        void InvokePaintBackground(PaintEventArgs e);
    }
}

namespace StedySoft.SenseSDK.DrawingCE.SenseAPIs
{
    public static class SenseMessageBox
    {
        /// <summary>A real modal box; returns the button the user picks.</summary>
        public static DialogResult Show(string text, string caption, SenseMessageBoxButtons buttons)
        {
            return MessageBox.Show(text, caption, (MessageBoxButtons)buttons);
        }
    }
}

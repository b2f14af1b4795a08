// Stand-in for AlphaMobileControls and its PlatformAPI imaging types, the alpha-image controls
// that no registry serves: only the members that the program calls.
using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using StedySoft.SenseSDK.DrawingCE;

namespace PlatformAPI
{
    public struct ImageInfo
    {
        public uint Width;
        public uint Height;
    }

    public interface IImage
    {
        void GetImageInfo(out ImageInfo info);
    }
}

namespace AlphaMobileControls
{
    public sealed class AlphaImage : PlatformAPI.IImage, IDisposable
    {
        private readonly Bitmap bitmap;

        private AlphaImage(Bitmap bitmap)
        {
            this.bitmap = bitmap;
        }

        /// <summary>Loads the embedded image of that manifest name from the calling assembly.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static AlphaImage CreateFromResource(string name)
        {
            return new AlphaImage(new Bitmap(Assembly.GetCallingAssembly().GetManifestResourceStream(name)));
        }

        public PlatformAPI.IImage Image { get { return this; } }

        public void GetImageInfo(out PlatformAPI.ImageInfo info)
        {
            info = new PlatformAPI.ImageInfo { Width = (uint)bitmap.Width, Height = (uint)bitmap.Height };
        }

        public void Draw(Graphics graphics, Rectangle destination)
        {
            graphics.DrawImage(bitmap, destination);
        }

        public void Dispose()
        {
            bitmap.Dispose();
        }
    }

    /// <summary>A panel whose children can draw over its background.</summary>
    public class AlphaPanel : Panel, IPaintControl
    {
        public void InvokePaint(PaintEventArgs e)
        {
            OnPaint(e);
        }

        public void InvokePaintBackground(PaintEventArgs e)
        {
            OnPaintBackground(e);
        }

        /// <summary>Draws the part of the parent's background that the control covers.</summary>
        internal static bool PaintParentBackground(Control control, PaintEventArgs e)
        {
            var parent = control.Parent as IPaintControl;
            if (parent == null)
            {
                return false;
            }
            var state = e.Graphics.Save();
            e.Graphics.TranslateTransform(-control.Left, -control.Top);
            Rectangle clip = e.ClipRectangle;
            clip.Offset(control.Location);
            parent.InvokePaintBackground(new PaintEventArgs(e.Graphics, clip));
            e.Graphics.Restore(state);
            return true;
        }
    }

    /// <summary>Draws its image, with its alpha, over the parent's background.</summary>
    public class AlphaPictureBox : Control
    {
        public AlphaImage Image { get; set; }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (!AlphaPanel.PaintParentBackground(this, e))
            {
                base.OnPaintBackground(e);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (Image != null)
            {
                Image.Draw(e.Graphics, ClientRectangle);
            }
            base.OnPaint(e);
        }
    }
}

using System;
using System.Windows.Forms;

using StedySoft.SenseSDK;

using PlatformAPI;
using StedySoft.SenseSDK.DrawingCE;

namespace Mobile.Finance
{
    public sealed class CenteredImageControl : SenseButtonControl
    {
        private AlphaMobileControls.AlphaImage image;
        private int imageWidth;
        private int imageHeight;

        public CenteredImageControl() : base()
        {
            // VGA screens load a different image resource from other screens.
            var imageResource = Resolution.ScreenIsVGA ? VgaImageResources.GetSearchName() : StandardImageResources.GetSearchName();

            this.image = AlphaMobileControls.AlphaImage.CreateFromResource(imageResource);

            var imageInfo = new ImageInfo();
            image.Image.GetImageInfo(out imageInfo);

            // The size is read once here and reused on every paint.
            imageWidth = Convert.ToInt32(imageInfo.Width);
            imageHeight = Convert.ToInt32(imageInfo.Height);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Centres on the control. For example, a 100-wide control and a 40-wide image give
            // x = 30. A larger image gets a negative offset and is cut evenly on both sides.
            int x = (ClientSize.Width - imageWidth) / 2;
            int y = (ClientSize.Height - imageHeight) / 2;
            var location = new System.Drawing.Rectangle(x, y, imageWidth, imageHeight);

            image.Draw(e.Graphics, location);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // The image is released whatever the value of disposing.
            image.Dispose();
        }
    }
}

using System.Drawing;
using System.Drawing.Imaging;
using VeldeVo.ZL.Bussiness.AutoCADEdit;
using Xunit;

namespace VeldeVo.ZL.Bussiness.Tests
{
    public class CellImageBrightnessTests
    {
        [Fact]
        public void ChangeBrightness_DarkensEveryRowOfAnOddWidthImage()
        {
            // One pixel wide: each 24-bit row is 3 bytes padded to a 4-byte stride.
            var bmp = new Bitmap(1, 2, PixelFormat.Format24bppRgb);
            bmp.SetPixel(0, 0, Color.FromArgb(200, 200, 200));
            bmp.SetPixel(0, 1, Color.FromArgb(200, 200, 200));
            ImageOper.ChangeBrightness(bmp, -100);
            Assert.Equal(Color.FromArgb(100, 100, 100).ToArgb(), bmp.GetPixel(0, 0).ToArgb());
            Assert.Equal(Color.FromArgb(100, 100, 100).ToArgb(), bmp.GetPixel(0, 1).ToArgb());
        }
    }
}

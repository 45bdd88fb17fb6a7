using System.Drawing;
using QRCoder;

namespace VeldeVo.CloudCommon
{
    public class QrCodeProduce
    {
        /// <summary>
        /// 生成二维码(可变size的图片，并且含有中心图标)
        /// </summary>
        /// <param name="msg">要存储的内容</param>
        /// <param name="version">条码大小，取值为（1-40），值越大，尺寸越大，可以存储的信息越多</param>
        /// <param name="pixel">二维码每个点的大小 10常用值</param>
        /// <param name="icon_size">image 大小    1/5 ~ 1/10  10常用值 0表示不生成图标</param>
        /// <param name="icon_border">二维码点透明边距 0常用值</param>
        /// <param name="white_edge">二维码点间隙  0不生成白色边距  1生成白色边距</param>
        /// <returns></returns>
        public static Bitmap GetQrCode(string msg, int version, int pixel, int icon_size, int icon_border, bool white_edge)
        {
            QRCodeGenerator qrGenerator = new QRCodeGenerator();
            // Uses error correction level M and forces UTF-8 with a BOM. The content must fit the
            // requested version at that level.
            QRCodeData d = qrGenerator.CreateQrCode(msg, QRCodeGenerator.ECCLevel.M, true, true, QRCodeGenerator.EciMode.Utf8, version);
            QRCode code = new QRCode(d);
            // No icon image is passed, so icon_size and icon_border have nothing to draw. The
            // caller owns the returned Bitmap and should dispose it.
            return code.GetGraphic(pixel, Color.Black, Color.White, null, icon_size, icon_border, white_edge);
        }
    }
}

/*
 * Renders text as a QR code into a Texture2D, using ZXing to produce Color32 pixels. When a logo
 * is given, a square in the middle of the pixel array is overwritten with pixels from one of the
 * logo's mip levels. GenAndSaveBarCode encodes the result as PNG and writes it through
 * FileUtils.CreateBinFile.
 */
using System;
using Zero.ZeroEngine.Base;

namespace Zero.Game.Utils
{
    public class QRCodeUtils
    {
        private static UnityEngine.Color32[] GenBarCodePixels32(string content, int width, int height)
        {
            ZXing.BarcodeWriter<UnityEngine.Color32[]> writer = new ZXing.BarcodeWriter<UnityEngine.Color32[]>
            {
                Renderer = new ZXing.Rendering.Color32Renderer(),
                Format = ZXing.BarcodeFormat.QR_CODE,
                Options = new ZXing.QrCode.QrCodeEncodingOptions
                {
                    Height = height,
                    Width = width
                }
            };

            return writer.Write(content);
        }

        public static UnityEngine.Texture2D GenBarCode(string content, int width, int height, UnityEngine.Texture2D logo = null)
        {
            // Empty content yields null, which GenAndSaveBarCode turns into false.
            if (string.IsNullOrEmpty(content))
                return null;

            UnityEngine.Texture2D encoded = new UnityEngine.Texture2D(width, height, UnityEngine.TextureFormat.ARGB32, false);
            UnityEngine.Color32[] colors = GenBarCodePixels32(content, width, height);

            if (null != logo)
            {
                // The mip level is logo.width / encoded.width + 2. Example: a 512-pixel logo on a
                // 256-pixel code gives level 4, which is 512 >> 4 = 32 pixels wide, so 1024
                // pixels.
                UnityEngine.Color32[] logoPixels = logo.GetPixels32(logo.width / encoded.width + 2);
                // The side length is taken from the square root of the pixel count, so the logo
                // mip is treated as square.
                int logoLength = (int)Math.Sqrt(logoPixels.Length);
                int logoHeight = logoLength;
                // Example: width 256 and logoLength 32 give startX 112, and the loop then runs _x
                // from 112 through 142.
                int startX = (width - logoLength) / 2;
                int startY = (height - logoHeight) / 2;
                for (int _x = startX; _x < width - startX - 1; ++_x)
                {
                    for (int _y = startY; _y < height - startY - 1; ++_y)
                    {
                        colors[_x * width + _y] = logoPixels[(_x - startX) * logoLength + (_y - startY)];
                    }
                }
            }
            // SetPixels32 only changes the CPU-side copy; Apply uploads it to the GPU texture.
            encoded.SetPixels32(colors);
            encoded.Apply();

            return encoded;
        }

        public static bool GenAndSaveBarCode(string content, int width, int height, string savePath, UnityEngine.Texture2D logo = null)
        {
            UnityEngine.Texture2D encoded = GenBarCode(content, width, height, logo);
            if (null == encoded)
                return false;

            // Returns whatever FileUtils.CreateBinFile reports for writing the PNG bytes.
            return FileUtils.CreateBinFile(savePath, encoded.EncodeToPNG());
        }
    }
}

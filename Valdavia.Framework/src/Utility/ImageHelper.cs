/*
 * Scales images with System.Drawing. The Bitmap overload stretches a whole source image onto a new
 * canvas of the requested size. The path-based methods load a file, pass it through that overload
 * and save the result, returning an empty string when the file is missing or any step throws.
 * SaveToImageThumb first derives a size that keeps the source aspect ratio, then writes a PNG
 * beside the source file.
 */
using System;

using System.IO;

namespace Valdavia.Framework.Utility
{
    public class ImageHelper
    {
        /// <summary>    
        /// 改变图片大小   
        /// </summary>    
        /// <param name="bmp">原始Bitmap</param>    
        /// <param name="width">新的宽度</param>    
        /// <param name="height">新的高度</param>    
        /// <returns>处理以后的图片</returns>    
        public static System.Drawing.Bitmap ResizeImage(System.Drawing.Image bmp, int width, int height)
        {
            // The caller owns the returned bitmap and must dispose it; only the Graphics object is
            // disposed here.
            System.Drawing.Bitmap newImg = new System.Drawing.Bitmap(width, height);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(newImg);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;

            System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, width, height);
            System.Drawing.Rectangle UnitRect = new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height);

            // Mapping the full source rectangle onto the full target rectangle stretches the
            // image, so the aspect ratio is kept only if the caller passes proportional sizes.
            g.DrawImage(bmp, rect, UnitRect, System.Drawing.GraphicsUnit.Pixel);
            g.Dispose();
            return newImg;
        }

        public static string ResizeImage(string imagePath, string newImagePath, int width, int height)
        {
            if (File.Exists(imagePath))
            {
                try
                {
                    // The using blocks dispose both the loaded source and the resized bitmap, and
                    // the empty catch swallows any exception from loading, resizing or saving.
                    using (System.Drawing.Image src = System.Drawing.Image.FromFile(imagePath))
                    using (System.Drawing.Bitmap img = ResizeImage(src, width, height))
                    {
                        img.Save(newImagePath);
                    }
                }
                catch
                {

                }
            }
            return String.Empty;
        }
        /// <summary>
        /// 缩略图，格式为PNG 
        /// </summary>
        /// <param name="imagePath"></param>
        /// <param name="maxWidth"></param>
        /// <param name="maxHeight"></param>
        /// <returns></returns>
        public static string SaveToImageThumb(string imagePath, int maxWidth, int maxHeight)
        {
            if (File.Exists(imagePath))
            {
                try
                {
                    using (System.Drawing.Image img = System.Drawing.Image.FromFile(imagePath))
                    {
                    int newW = maxWidth;
                    int newH = maxHeight;

                    // The longer side is set to its own bound and the other is scaled by integer
                    // division. For example, 800x600 within 200x200 gives 200x150, and 600x800
                    // gives 150x200. Square images take the else branch. Images smaller than the
                    // bounds are scaled up as well.
                    if (img.Width < img.Height)
                    {
                        newW = img.Width * maxHeight / img.Height ;
                    }
                    else
                    {
                        newH = (img.Height * maxWidth / img.Width  );
                    }
                    using (System.Drawing.Bitmap imgXL = ResizeImage(img, newW, newH))
                    {
                    // The suffix is appended to the full source name, so photo.jpg becomes
                    // photo.jpg.thumb.png in the same folder.
                    string imgXLPath = imagePath + ".thumb.png";
                    imgXL.Save(imgXLPath, System.Drawing.Imaging.ImageFormat.Png);
                    return imgXLPath;
                    }
                    }
                }
                catch
                {

                }
            }
            return String.Empty;
        }  


    }
}

/*
 * Converts between System.Drawing images and COM picture objects (stdole.IPictureDisp) by deriving
 * from AxHost, which gives it access to the protected static conversion helpers
 * GetIPictureDispFromPicture and GetPictureFromIPicture.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Valdavia.  LowerErrorCheckTool.Common
{
    internal class ConvertPicture : AxHost
    {
        private ConvertPicture() : base("") { }

        public static stdole.IPictureDisp ImageToPictureDisp(Image image)
        {
            return (stdole.IPictureDisp)
              GetIPictureDispFromPicture(image);
        }

        public static Image PictureDispToImage(stdole.IPictureDisp pictureDisp)
        {
            return GetPictureFromIPicture(pictureDisp);
        }

    }



}

/*
 * Wraps AxHost's protected helpers so other code can convert a System.Drawing Image into an OLE
 * IPictureDisp, and back, through two static methods.
 */
namespace Valdavia.Framework.Business
{
    using System.Drawing;
    using System.Windows.Forms;
    using stdole;

    public class ConvertPicture : AxHost
    {
        /// <summary>
        /// The private constructor leaves the two static methods as the class's only entry points.
        /// </summary>
        private ConvertPicture() : base("")
        {
        }

        //image 类型转换为PictureDispClass 类型  //
        public static IPictureDisp ImageToPictureDisp(Image image)
        {
            return (IPictureDisp)GetIPictureDispFromPicture(image);
        }

        //PictureDispClass类型转换为Image类型//
        public static Image PictureDispToImage(IPictureDisp pictureDisp)
        {
            return GetPictureFromIPicture(pictureDisp);
        }
    }
}

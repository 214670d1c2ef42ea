using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace snapIt
{
    class Program
    {
        /// <summary>
        /// Created once per run in Main and held for the whole capture and save.
        /// </summary>
        private static Graphics gfx_screenshot;
        private static Bitmap bmp_screenshot;

        /// <summary>
        /// Windows Forms expects a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            string path;

            if (args.Length == 0)
            {
                // Used only when no argument is given; any extra arguments are ignored.
                path = "C:\\snapit.png";
            }
            else
            {
                path = args[0];
            }

            //Create a new bitmap.
            bmp_screenshot = new Bitmap(Screen.PrimaryScreen.Bounds.Width,
                                           Screen.PrimaryScreen.Bounds.Height,
                                           System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            // Create a graphics object from the bitmap.
            gfx_screenshot = Graphics.FromImage(bmp_screenshot);

            // Take the screenshot from the upper left corner to the right bottom corner.
            gfx_screenshot.CopyFromScreen(Screen.PrimaryScreen.Bounds.X,
                                        Screen.PrimaryScreen.Bounds.Y,
                                        0,
                                        0,
                                        Screen.PrimaryScreen.Bounds.Size,
                                        CopyPixelOperation.SourceCopy);

            //Make sure we have a unique path e.g c:\test1.png, c:\test2.png.
            path = GetUniqueFilename(path);

            // Save the screenshot to the specified path that the user has chosen.
            bmp_screenshot.Save(path, System.Drawing.Imaging.ImageFormat.Png);
        }

        public static string GetUniqueFilename(string FileName)
        {
            int index = 0;
            string fileNameOnly = "";

            if (File.Exists(FileName))
            {
                FileInfo fileInfo = new FileInfo(FileName);

                // The base name is cut at the last dot only when there is an extension, so a path
                // without one keeps its full name and the number goes at the end.
                if (!string.IsNullOrEmpty(fileInfo.Extension))
                    fileNameOnly = fileInfo.FullName.Substring(0, fileInfo.FullName.LastIndexOf('.'));
                else
                    fileNameOnly = fileInfo.FullName;

                // append a variable number (index) to the path until we have a unique filename
                while (File.Exists(FileName))
                {
                    // Numbering starts at 1 and the original name is never reused, e.g.
                    // C:\shot.png existing gives C:\shot1.png, then C:\shot2.png if that also
                    // exists.
                    index++;
                    FileName = fileNameOnly + index.ToString() + fileInfo.Extension;
                }
            }
            return FileName;
        }
    }
}

/*
 * Stores and loads bitmaps in an image folder under the application directory. SaveTempImage
 * writes a PNG under a fresh name and returns only that name, which LoadImage takes to find the
 * file again. Before each save, a folder holding more than 128 files is cut back to its 64 newest.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

using Mobile.Finance.Aspects.Validation;

namespace Mobile.Finance
{
    public sealed class ImageFiles
    {
        static ImageFiles()
        {
        }

        private ImageFiles()
        {
        }

        [ParameterValidation]
        public static Bitmap LoadImage(String fileName)
        {
            var fileFullName = Path.Combine(PathHelper.GetAlternateDataPath(), fileName);

            if (!File.Exists(fileFullName))
            {
                throw new FileNotFoundException();
            }

            return new Bitmap(fileFullName);
        }

        [ParameterValidation]
        public static String SaveTempImage(Image image)
        {
            if (!Directory.Exists(PathHelper.GetAlternateDataPath()))
                Directory.CreateDirectory(PathHelper.GetAlternateDataPath());

            var files = Directory.GetFiles(PathHelper.GetAlternateDataPath());
            if (files.Length > 128)
            {
                // With 130 files, the 66 oldest by creation time are deleted, which leaves 64.
                var filesToDelete = files.OrderBy(GetCreationTime).Take(files.Length - 64);
                foreach (var file in filesToDelete)
                {
                    File.Delete(file);
                }
            }

            var systemTempFile = Path.GetTempFileName();
            // Only the unique name is kept, so the empty file that GetTempFileName created in the
            // system temp folder is deleted.
            File.Delete(systemTempFile);
            var tempFile = Path.GetFileName(systemTempFile);
            var tempFileFullName = Path.Combine(PathHelper.GetAlternateDataPath(), tempFile);
            image.Save(tempFileFullName, ImageFormat.Png);

            return tempFile;
        }

        private static DateTime GetCreationTime(string x)
        {
            return new FileInfo(x).CreationTime;
        }
    }
}

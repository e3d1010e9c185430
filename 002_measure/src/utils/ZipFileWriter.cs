/*
 * Moves one file into a new zip archive, optionally password-protected, and then deletes the
 * source file. An existing archive path is refused with an exception, and an empty or null
 * password produces an archive without a password.
 */
using System;
using System.Windows.Forms;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;


namespace measure.utils
{
    class ZipFileWriter
    {
        public static void CreateZipFile(string zipFilePath, string originalFilePath, string password)
        {
            if(File.Exists(zipFilePath))
            {
                throw new Exception("Zip file exists: " + zipFilePath);
            }

            ZipFile zf = ZipFile.Create(zipFilePath);
            zf.BeginUpdate();

            if(password != null && password != "")
            {
                zf.Password = password;
            }

            // The entry is stored under the bare file name, without the source folder path.
            zf.Add(originalFilePath, Path.GetFileName(originalFilePath));
            zf.CommitUpdate();
            zf.Close();

            // The original is deleted only after CommitUpdate and Close have finished, so if an
            // earlier step throws, the source file is kept.
            File.Delete(originalFilePath);
        }
    }
}

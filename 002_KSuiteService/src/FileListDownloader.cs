/*
 * Downloads a list of files through a download service and writes each successful one under a
 * temporary folder below a destination folder. The two batch methods walk the list in order,
 * raising FileDownloadStarted before and FileDownloadCompleted after each file; DownloadFiles
 * delegates to DownloadSingleFile, while SecureDownloadFiles repeats the same steps with the
 * secure call. Every target path goes through GetPathInsideFolder, which refuses paths that
 * resolve outside the temporary folder.
 */
using KSuiteService.Data;
using System;
using System.Collections.Generic;
using System.IO;

namespace KSuiteService
{
    public class FileListDownloader
    {
        public class FileDownloadEventArgs
        {
            public s_UPDFILEINFO FileInfo;
        }

        public delegate void FileDownloadEventHandler(FileListDownloader sender, FileDownloadEventArgs args);
        public event FileDownloadEventHandler FileDownloadStarted;
        public event FileDownloadEventHandler FileDownloadCompleted;

        public void DownloadFiles(List<s_UPDFILEINFO> i_fileList, IKSuiteDownload i_wbsService,
            string i_destinationBaseFolder, string i_tempFolderName)
        {
            foreach (var file in i_fileList)
            {
                if (FileDownloadStarted != null)
                {
                    FileDownloadEventArgs beginArgs = new FileDownloadEventArgs();
                    beginArgs.FileInfo = file;
                    FileDownloadStarted(this, beginArgs);
                }
                // A thrown exception ends the loop, so the remaining files are skipped and no
                // completed event is raised for this one.
                DownloadSingleFile(file, i_wbsService, i_destinationBaseFolder, i_tempFolderName);
                // Raised even when the service returned a nonzero outcome and nothing was written,
                // since DownloadSingleFile does not report the outcome.
                if (FileDownloadCompleted != null)
                {
                    FileDownloadEventArgs endArgs = new FileDownloadEventArgs();
                    endArgs.FileInfo = file;
                    FileDownloadCompleted(this, endArgs);
                }
            }
        }

        public void SecureDownloadFiles(List<s_UPDFILEINFO> i_fileList, ISecureDownload i_wbsService,
            string i_destinationBaseFolder, string i_tempFolderName)
        {
            foreach (var file in i_fileList)
            {
                if (FileDownloadStarted != null)
                {
                    FileDownloadEventArgs beginArgs = new FileDownloadEventArgs();
                    beginArgs.FileInfo = file;
                    FileDownloadStarted(this, beginArgs);
                }

                // Call client with Package ID, by this information client can find 
                // DB file in the BackupFolder created in DownloadFile WebMethod
                i_wbsService.SetPackageID(file.PackageID);
                string filename = Path.GetFileName(file.PathFileName);
                // The buffer is sized from the listed file size and passed by ref, so the service
                // may fill or replace it; the whole final buffer is written out.
                byte[] buffer = new byte[file.Size];
                string destRootFolder = Path.Combine(i_destinationBaseFolder, i_tempFolderName);
                int outcome = i_wbsService.SecureDownloadFile(file.Type, file.PathFileName, file.Size, ref buffer, file.Id);
                // Only outcome 0 writes a file; any other value skips the write without error, yet
                // the completed event still follows.
                if (outcome == 0)
                {
                    string pathName = GetPathInsideFolder(destRootFolder, file.Folder, filename);
                    var dirName = Path.GetDirectoryName(pathName);
                    if (!Directory.Exists(dirName))
                    {
                        Directory.CreateDirectory(dirName);
                    }
                    // FileMode.Create overwrites an existing file of the same name.
                    using (var fileStream = new FileStream(pathName, FileMode.Create, FileAccess.ReadWrite))
                    {
                        fileStream.Write(buffer, 0, buffer.Length);
                    }
                }
                if (FileDownloadCompleted != null)
                {
                    FileDownloadEventArgs endArgs = new FileDownloadEventArgs();
                    endArgs.FileInfo = file;
                    FileDownloadCompleted(this, endArgs);
                }
            }
        }

        public void DownloadSingleFile(s_UPDFILEINFO i_file, IKSuiteDownload i_wbsService,
            string i_destinationBaseFolder, string i_tempFolderName)
        {
            // Call client with Package ID, by this information client can find 
            // DB file in the BackupFolder created in DownloadFile WebMethod
            i_wbsService.SetPackageID(i_file.PackageID);
            // GetFileName keeps only the last segment of the remote path; the local subfolder
            // comes from the Folder field instead.
            string filename = Path.GetFileName(i_file.PathFileName);
            byte[] buffer = new byte[i_file.Size];
            string destRootFolder = Path.Combine(i_destinationBaseFolder, i_tempFolderName);

            int outcome = i_wbsService.DownloadKsuiteFile(i_file.Type, i_file.PathFileName, i_file.Size, ref buffer);
            if (outcome == 0)
            {
                string pathName = GetPathInsideFolder(destRootFolder, i_file.Folder, filename);
                var dirName = Path.GetDirectoryName(pathName);
                if (!Directory.Exists(dirName))
                {
                    Directory.CreateDirectory(dirName);
                }
                using (var fileStream = new FileStream(pathName, FileMode.Create, FileAccess.ReadWrite))
                {
                    fileStream.Write(buffer, 0, buffer.Length);
                }
            }
        }

        private static string GetPathInsideFolder(string i_rootFolder, string i_subFolder, string i_fileName)
        {
            // An empty or null root resolves to the current directory; GetFullPath also collapses
            // any .. segments before the check.
            string root = Path.GetFullPath(string.IsNullOrEmpty(i_rootFolder) ? "." : i_rootFolder);
            // The trailing separator keeps a sibling such as C:\dl\tmp2 from passing as inside
            // C:\dl\tmp.
            string prefix = root.EndsWith(Path.DirectorySeparatorChar.ToString()) ? root : root + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(Path.Combine(root, i_subFolder, i_fileName));
            // Example: root C:\dl\tmp with Folder ..\x and name a.db resolves to C:\dl\x\a.db,
            // which lacks the prefix C:\dl\tmp\ and throws. The comparison ignores case.
            if (!fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            {
                throw new IOException("The file path lies outside the destination folder: " + fullPath);
            }
            return fullPath;
        }
    }
}

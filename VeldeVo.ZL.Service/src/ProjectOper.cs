/*
 * Static helpers manage a project's folder on disk: emptying or removing it, building paths to its
 * data files and copying it. DeleteProject relies on DeleteDir to empty the folder before removing
 * the folder itself, and both report failure by logging the exception and returning false rather
 * than throwing. CopyProject copies top-level entries in parallel and hands each subdirectory to
 * CopyDirFiles.
 */
using VeldeVo.ZL.Core.Log;
using System;
using System.IO;
using System.Threading.Tasks;

namespace VeldeVo.ZL.Service
{
    /// <summary>
    /// 工程操作
    /// </summary>
    public class ProjectOper
    {
        /// <summary>
        /// 清空目录
        /// </summary>
        public static bool DeleteDir(string srcPath)
        {
            // Any exception stops the loop and returns false, so entries handled before the
            // failure stay deleted and the rest remain.
            try
            {
                DirectoryInfo dir = new DirectoryInfo(srcPath);
                FileSystemInfo[] fileinfo = dir.GetFileSystemInfos();
                //返回目录中所有文件和子目录
                foreach (FileSystemInfo i in fileinfo)
                {
                    // Subdirectories are removed recursively with all their contents, while plain
                    // files are deleted one by one.
                    if (i is DirectoryInfo)
                    {
                        DirectoryInfo subdir = new DirectoryInfo(i.FullName);
                        subdir.Delete(true);        //删除子目录和文件
                    }
                    else
                    {
                        File.Delete(i.FullName);      //删除指定文件
                    }
                }
            }
            catch (Exception ex)
            {
                PmLogFactory.Instance.Fatal(ex.Message, ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 删除工程
        /// </summary>
        /// <param name="projectFile">工程配置文件名。如：1.xml</param>
        public static bool DeleteProject(string projectFile)
        {
            try
            {
                string folder = Path.GetDirectoryName(projectFile);
                // A missing folder, including a null one from a root path, counts as success and
                // falls through to return true.
                if (Directory.Exists(folder))
                {
                    bool res = DeleteDir(folder);
                    // The folder itself is removed only after its contents are gone, because
                    // Directory.Delete without the recursive flag fails on a non-empty folder.
                    if (res)
                    {
                        Directory.Delete(folder);
                    }
                    return res;
                }
            }
            catch (Exception ex)
            {
                PmLogFactory.Instance.Fatal(ex.Message, ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 获取数据目录
        /// </summary>
        public static string GetDataPath(string templateFile,string relativePath)
        {
            string dir = Path.GetDirectoryName(templateFile);
            // Collapsing doubled backslashes also turns a UNC prefix into a single one: dir
            // \\srv\proj with data\a.log becomes \srv\proj\data\a.log at this point.
            string path = string.Format(@"{0}\{1}", dir, relativePath).Replace(@"\\", @"\");
            // Restores the lost leading backslash for network paths, so the example above ends as
            // \\srv\proj\data\a.log again.
            return dir != null && dir.StartsWith(@"\\") ? @"\" + path : path;
        }

        /// <summary>
        /// 创建工程数据目录
        /// </summary>
        public static string CreateProjectDataPath(string dataId)
        {            
            return string.Format(@"{0}\\{1}\\{2}", BusinessConstant.ProjectDataConfig.DataNameGuid, dataId, ".log");            
        }

        public static string GetDataPath(string dbFile, string dataId, int fileType)
        {
            // Type 1 gives a .log file under the GUID data folder and type 2 a .docx under the
            // Word folder; for db C:\p\1.db and id 7, type 1 yields C:\p\<DataNameGuid>\7.log.
            if (fileType == 1)
            {
                return Path.Combine(Path.GetDirectoryName(dbFile), BusinessConstant.ProjectDataConfig.DataNameGuid, dataId + ".log");
            }
            else if (fileType == 2)
            {
                return Path.Combine(Path.GetDirectoryName(dbFile), BusinessConstant.ProjectDataConfig.DataNameWord, dataId + ".docx");
            }

            // Any other fileType is rejected with an exception rather than a default path.
            throw new NotImplementedException();            
        }

        public static void CopyProject(string sourceDir, string destiDir, string mainDbFile = "")
        {
            // The main database file in the destination is deleted before copying starts.
            if (File.Exists(mainDbFile))
            {
                File.Delete(mainDbFile);
            }

            // Top-level entries are copied concurrently, so their order of completion is not
            // fixed.
            System.Threading.Tasks.Parallel.ForEach(Directory.GetFileSystemEntries(sourceDir), file =>
            {
                var destiFile = Path.Combine(destiDir, Path.GetFileName(file));
                if (Directory.Exists(file))
                {
                    // A trailing separator is needed because CopyDirFiles joins destDir and the
                    // file name by plain concatenation.
                    if (destiFile[destiFile.Length - 1] != Path.DirectorySeparatorChar)
                    {
                        destiFile += Path.DirectorySeparatorChar;
                    }
                    if (!Directory.Exists(destiFile))
                    {
                        Directory.CreateDirectory(destiFile);
                    }
                    CopyDirFiles(file, destiFile);
                }
                else
                {
                    // Existing destination files are overwritten.
                    File.Copy(file, destiFile, true);
                }
            });
        }

        /// <summary>
        /// 复制目录下的文件
        /// </summary>
        /// <param name="srcDir">原目录</param>
        /// <param name="destDir">目标目录</param>
        static void CopyDirFiles(string srcDir, string destDir)
        {
            // Only entries that are files are copied; subdirectory entries fail File.Exists and
            // are skipped.
            string[] files = Directory.GetFileSystemEntries(srcDir);
            foreach (string fileSystem in files)
            {
                if (File.Exists(fileSystem))
                {
                    File.Copy(fileSystem, destDir + Path.GetFileName(fileSystem), true);
                }
            }
        }
    }
}

using System;
using System.IO;

namespace VeldeVo.CloudClient.ViewModel
{
    /// <summary>
    /// 按文件名（扩展名）或目录节点类型取列表图标文件名，如"Rvt.png"
    /// </summary>
    public static class FileViewHelper
    {
        public static string GetImageFileName(string fileName, int? nodeType)
        {
            mFileType type;
            if (nodeType.HasValue && Enum.IsDefined(typeof(mFileType), nodeType.Value) && nodeType.Value >= (int)mFileType.DirectoryNode)
                type = (mFileType)nodeType.Value;
            else
            {
                string ext = Path.GetExtension(fileName ?? "").TrimStart('.').ToLowerInvariant();
                switch (ext)
                {
                    case "doc": case "docx": type = mFileType.Word; break;
                    case "dwg": type = mFileType.Drawing; break;
                    case "xls": case "xlsx": type = mFileType.Table; break;
                    case "png": case "jpg": case "jpeg": case "bmp": case "gif": type = mFileType.Picture; break;
                    case "mp4": case "avi": case "wmv": type = mFileType.Video; break;
                    case "rar": case "7z": type = mFileType.Package; break;
                    case "pptx": type = mFileType.Ppt; break;
                    case "720": type = mFileType.Z720; break;
                    default:
                        if (!Enum.TryParse(ext, true, out type) || ext.Length == 0 || char.IsDigit(ext[0])) type = mFileType.Other;
                        break;
                }
            }
            return type + ".png";
        }
    }
}

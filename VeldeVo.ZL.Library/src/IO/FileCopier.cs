using System;
using System.Collections.Generic;
using System.IO;

namespace VeldeVo.ZL.Library.IO
{
    /// <summary>
    /// 文件拷贝方式
    /// </summary>
    public enum FileCopyOperation
    {
        /// <summary>
        /// 拷贝，目标已存在时保留目标
        /// </summary>
        Copy,
        /// <summary>
        /// 拷贝并覆盖已存在的目标
        /// </summary>
        CoverFile,
        /// <summary>
        /// 替换目标文件
        /// </summary>
        Replace,
        /// <summary>
        /// 拷贝，目标目录不存在时创建
        /// </summary>
        CreateTask,
        /// <summary>
        /// 先删除目标文件，再拷贝
        /// </summary>
        Delete
    }

    /// <summary>
    /// 模板文件分类，每类文件放在模板库文件旁的同名目录中
    /// </summary>
    public enum ETemplateFileSearch
    {
        TotalStyle,
        DocumentTemplate,
        DrawingFrame,
        GeneralHyperlink,
        LongText,
        PartBentryParameter,
        Picture,
        Plan,
        PreAssemblyPlan,
        SemiStructuredTable,
        StructuredTableDefinition
    }

    /// <summary>
    /// 拷贝助手（事务方式）：BeginTask后登记的任务在Commit时才执行；
    /// CopyFile/CopyDir立即执行，RollBack时删除这些立即拷贝出的文件。
    /// </summary>
    public class FileCopier
    {
        private readonly List<Tuple<string, string, FileCopyOperation>> _tasks = new List<Tuple<string, string, FileCopyOperation>>();
        private readonly List<string> _created = new List<string>();

        /// <summary>
        /// 启动事务，清空未提交的任务
        /// </summary>
        public void BeginTask()
        {
            _tasks.Clear();
            _created.Clear();
        }

        /// <summary>
        /// 登记一个拷贝任务（覆盖目标）
        /// </summary>
        public void AddTask(string source, string dest)
        {
            PostOne(source, dest, FileCopyOperation.CoverFile);
        }

        /// <summary>
        /// 登记一个文件任务
        /// </summary>
        public void PostOne(string source, string dest, FileCopyOperation operation)
        {
            _tasks.Add(Tuple.Create(source, dest, operation));
        }

        /// <summary>
        /// 在本拷贝助手上执行一组操作，返回其结果
        /// </summary>
        public string AddCacheDir(Func<FileCopier, string> action)
        {
            return action(this);
        }

        /// <summary>
        /// 立即拷贝文件（覆盖），返回目标路径
        /// </summary>
        public string CopyFile(string source, string dest)
        {
            Run(source, dest, FileCopyOperation.CoverFile);
            return dest;
        }

        /// <summary>
        /// 立即拷贝模板库文件旁某一分类的目录到目标目录
        /// </summary>
        /// <param name="templateFile">模板库文件</param>
        /// <param name="destDir">目标目录</param>
        /// <param name="search">文件分类</param>
        public void CopyDir(string templateFile, string destDir, ETemplateFileSearch search)
        {
            string src = Path.Combine(Path.GetDirectoryName(templateFile), search.ToString());
            if (!Directory.Exists(src))
            {
                return;
            }
            foreach (var file in Directory.GetFiles(src, "*", SearchOption.AllDirectories))
            {
                Run(file, Path.Combine(destDir, search.ToString(), file.Substring(src.Length).TrimStart('\\', '/')), FileCopyOperation.CoverFile);
            }
        }

        /// <summary>
        /// 提交：按登记顺序执行全部任务
        /// </summary>
        public void Commit()
        {
            foreach (var task in _tasks)
            {
                Run(task.Item1, task.Item2, task.Item3);
            }
            _tasks.Clear();
            _created.Clear();
        }

        /// <summary>
        /// 回滚：放弃登记的任务，删除已立即拷贝出的文件
        /// </summary>
        public void RollBack()
        {
            _tasks.Clear();
            foreach (var file in _created)
            {
                FileHelper.DeleteFileWithRole(file);
            }
            _created.Clear();
        }

        private void Run(string source, string dest, FileCopyOperation operation)
        {
            bool exists = File.Exists(dest);
            if (exists && operation == FileCopyOperation.Copy)
            {
                return;
            }
            string dir = Path.GetDirectoryName(dest);
            if (!string.IsNullOrEmpty(dir))
            {
                Directory.CreateDirectory(dir);
            }
            if (exists && operation == FileCopyOperation.Delete)
            {
                FileHelper.DeleteFileWithRole(dest);
            }
            File.Copy(source, dest, true);
            if (!exists)
            {
                _created.Add(dest);
            }
        }
    }
}

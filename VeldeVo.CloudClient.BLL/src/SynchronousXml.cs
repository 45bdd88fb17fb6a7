/*
 * Keeps a per-subproject XML file that records the synced subproject and revision and, for each
 * synced file, its node ID, zip flag, MD5 values and delete flag. NewSynchro writes the file with
 * a ProjectSync root and a SubProjectId element. SetVersionToSyncXml and SetTextToSynchroXml load
 * that file, edit it and save it back, so the file must already exist when they run. ParseXmlFile
 * copies the header values into public fields, and GetFileListBySyncXml rebuilds the file entries
 * as SubProjectFileItem objects. File access goes through _syncLockObj, which only serializes
 * calls made on the same instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using VeldeVo.Common;

namespace VeldeVo.CloudClient.BLL
{
    /// <summary>
    /// 同步文件，在子工程路径下生成一个记录同步文件，此文件记录工程的某个版本下的文件同步情况
    /// 即：记录哪些文件已经下载、哪些文件还需要继续下载
    /// </summary>
    [System.Serializable]
    public class SynchronousXml   
    {
        /// <summary>
        /// Path of the XML file that every method reads or writes; the constructor sets it.
        /// </summary>
        public string _synchronousFileName;

        #region Xml文件中下面的数据

        public string LocalVersion;
        public string SubProjectId;
        public string SubProjectParentNodeId;
        public string ProjectId;
        public bool IsDel;

        #endregion

        /// <summary>
        /// Per-instance lock; two SynchronousXml objects for the same path don't share it.
        /// </summary>
        public object _syncLockObj = new object();

        /// <summary>
        /// Only stores the path; nothing is read or created until another method runs.
        /// </summary>
        public SynchronousXml(string xlmFileName)
        {
            _synchronousFileName = xlmFileName;
        }

        private void InitData()
        {
            // Resetting first means a missing file leaves the fields empty instead of holding
            // values from an earlier parse.
            LocalVersion = string.Empty;
            SubProjectId = string.Empty;
            SubProjectParentNodeId = string.Empty;
            ProjectId = string.Empty;
        }

        /// <summary>
        /// 解析Xml文件的基本信息
        /// </summary>
        public void ParseXmlFile()
        {
            InitData();

            // When the file is missing, the method returns with all four header fields as empty
            // strings.
            if (false == File.Exists(_synchronousFileName))
                return;

            // Setting XmlResolver to null stops Load from resolving external resources such as
            // DTDs.
            var xmlDoc = new XmlDocument { XmlResolver = null };
           
            lock (_syncLockObj)
            {
                xmlDoc.Load(_synchronousFileName);

                XmlElement rootElement = xmlDoc.DocumentElement;
                // The subproject ID is this element's text, while the parent node ID and project
                // ID are attributes on the same element.
                XmlNode oNode = rootElement?.SelectSingleNode("SubProjectId");

                // SubProjectRevision exists only after SetVersionToSyncXml has run, so before that
                // LocalVersion is null.
                LocalVersion = rootElement?.SelectSingleNode("SubProjectRevision")?.InnerText;

                SubProjectId = oNode?.InnerText;
                // GetAttribute returns an empty string when the attribute is absent; a missing
                // element makes these values null instead.
                SubProjectParentNodeId = (oNode as XmlElement)?.GetAttribute("SubProjectParentNodeId");
                ProjectId = (oNode as XmlElement)?.GetAttribute("ProjectId");
            }
        }

        /// <summary>
        /// 创建新的SynchronousFile，此方法是在打开子工程时创建
        /// </summary>
        /// <param name="subProjectId">子工程的节点ID</param>
        /// <param name="subProjectParentNodeId">子工程的父节点ID</param>
        /// <param name="projectId">工程ID</param>
        public void NewSynchro(string subProjectId, string subProjectParentNodeId, string projectId)
        {
            // Builds a new document and saves over any existing file, which discards recorded
            // SyncFile entries and the revision.
            var xmlDoc = new XmlDocument();

            XmlDeclaration declaration = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
            xmlDoc.AppendChild(declaration);

            XmlElement rootElement = xmlDoc.CreateElement("ProjectSync");

            XmlElement subProjectElement = xmlDoc.CreateElement("SubProjectId");
            subProjectElement.InnerText = subProjectId;
            subProjectElement.SetAttribute("SubProjectParentNodeId", subProjectParentNodeId);
            subProjectElement.SetAttribute("ProjectId", projectId);

            rootElement.AppendChild(subProjectElement);
            xmlDoc.AppendChild(rootElement);

            lock (_syncLockObj)
            {
                // Only the save is locked; the document is built in memory beforehand.
                xmlDoc.Save(_synchronousFileName);
            }
        }

        /// <summary>
        /// 设置版本内容
        /// </summary>
        /// <param name="revision"></param>
        public void SetVersionToSyncXml(string revision)
        {
            // Load, edit and save run under one lock, so concurrent calls on this instance can't
            // overwrite each other's changes.
            lock (_syncLockObj)
            {
                var xmlDoc = new XmlDocument { XmlResolver = null };
                xmlDoc.Load(_synchronousFileName);
                XmlElement rootElement = xmlDoc.DocumentElement;
                // An existing SubProjectRevision is updated in place; otherwise one is appended,
                // so this method never adds a second one.
                XmlNode oRevision = rootElement?.SelectSingleNode("SubProjectRevision");
                if (null != oRevision)
                {
                    (oRevision as XmlElement).InnerText = revision;
                }
                else
                {
                    XmlElement revisionElement = xmlDoc.CreateElement("SubProjectRevision");
                    revisionElement.InnerText = revision;
                    rootElement?.AppendChild(revisionElement);
                }
                xmlDoc.Save(_synchronousFileName);
            }

        }

        /// <summary>
        /// Writes the file's state as attributes, with booleans stored as "1" or "0". It is used
        /// for both new and matched entries, so a re-sync replaces the earlier values.
        /// </summary>
        private void InnerSetNodeAttribute(XmlElement node, SubProjectFileItem fileItem, string nodeId)
        {
            node.SetAttribute("NodeId", nodeId);
            string sisZip = fileItem.IsZip ? "1" : "0";

            node.SetAttribute("IsZip", sisZip);
            node.SetAttribute("FileMd5", fileItem.FileMd5);
            node.SetAttribute("ZipFileMd5", fileItem.ZipFileMd5);
            node.SetAttribute("IsDel", fileItem.IsDel ? "1" : "0");
        }

        public void SetTextToSynchroXml(SubProjectFileItem fileItem, string nodeId, string subProjectFileDir)
        {
            lock (_syncLockObj)
            {
                var xmlDoc = new XmlDocument { XmlResolver = null };
                xmlDoc.Load(_synchronousFileName);
                XmlElement rootElement = xmlDoc.DocumentElement;

                string fileName = fileItem.FileName;
                // Entries are keyed by the name that GetRelativePathFileName returns, and that key
                // is compared with each element's text below.
                string fileNameNoPath = FilePubfun.GetRelativePathFileName(fileName, subProjectFileDir);
                bool isFind = false;
                // Checks the text of every child of the root, not only SyncFile elements, and
                // updates the first match.
                foreach (XmlElement nItem in rootElement?.ChildNodes)
                {
                    if (nItem.InnerText == fileNameNoPath)
                    {
                        isFind = true;
                        InnerSetNodeAttribute(nItem, fileItem, nodeId);
                        break;
                    }

                }

                // A new SyncFile element is appended only when no child matched, so repeated calls
                // for one file keep a single entry.
                if (isFind == false)
                {
                    XmlElement newNode = xmlDoc.CreateElement("SyncFile");
                    newNode.InnerText = fileNameNoPath;
                    InnerSetNodeAttribute(newNode, fileItem, nodeId);
                    rootElement?.AppendChild(newNode);
                }

                xmlDoc.Save(_synchronousFileName);
            }
        }

        /// <summary>
        /// 根据SynchronousFile获取当前 已经同步的文件列表
        /// </summary>
        /// <returns></returns>
        public List<SubProjectFileItem> GetFileListBySyncXml(string subProjectFileDir)
        {
            var fileList = new List<SubProjectFileItem>();

            var xmlDoc = new XmlDocument { XmlResolver = null };

            // Only the load is locked; parsing then works on the in-memory copy.
            lock (_syncLockObj)
            {
                xmlDoc.Load(_synchronousFileName);
            }

            XmlElement rootElement = xmlDoc.DocumentElement;

            foreach (XmlElement nItem in rootElement?.ChildNodes)
            {
                // Only SyncFile elements become items; the SubProjectId and SubProjectRevision
                // elements are skipped.
                if (nItem.Name == "SyncFile")
                {                                     
                    SubProjectFileItem oItem = new SubProjectFileItem();
                    string sNodeId = nItem.GetAttribute("NodeId");
                    // Guid.Parse throws on a missing or malformed NodeId, and the IsZip attribute
                    // must parse as an integer, where 1 means true.
                    oItem.NodeId = Guid.Parse(sNodeId);
                    oItem.IsZip = Convert.ToInt32(nItem.GetAttribute("IsZip")) == 1;
                    oItem.FileMd5 = nItem.GetAttribute("FileMd5");
                    oItem.ZipFileMd5 = nItem.GetAttribute("ZipFileMd5");
                    // IsDel treats any value other than "1" as false.
                    oItem.IsDel = nItem.GetAttribute("IsDel") == "1";
                    oItem.FileNameNoPath = nItem.InnerText;
                    // The full name is rebuilt from the given directory, so with directory sub and
                    // stored name a.dwg, FileName becomes Path.Combine("sub", "a.dwg").
                    oItem.FileName = Path.Combine(subProjectFileDir, oItem.FileNameNoPath);
                    fileList.Add(oItem);
                }
            }
            return fileList;
        }
    }
}

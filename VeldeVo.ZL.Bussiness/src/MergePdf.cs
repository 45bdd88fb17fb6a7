/*
 * Merges per-node PDF files from a temp folder into one document in project-tree order, then adds
 * a bookmark outline that mirrors the tree. SetTree must be called first, because it builds the
 * nested ProTree from a flat node list. Merge walks the tree pre-order and queues each existing
 * node PDF into a library file list named by a fresh GUID. SetOutline loads the merged file and
 * walks the tree in the same order, adding one bookmark per node and advancing a running page
 * count by each file's page total, so that bookmark targets line up with the merged pages.
 */
using DebenuPDFLibraryDLL1012;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace VeldeVo.ZL.Bussiness
{
    public class MergePdf
    {
        /// <summary>
        /// The GUID keeps this instance's file list apart from any other list held by the shared
        /// library instance.
        /// </summary>
        string mergeFileName;
        string mergeDir;
        List<DbProjectTreeNodeInfor> treeNodes;
        /// <summary>
        /// Each created outline handle is paired with its node id so that a child bookmark can find
        /// its parent's handle.
        /// </summary>
        List<Tuple<int, string>> outLinehandle;
        /// <summary>
        /// The running page count starts at 0, so the first bookmark targets page 1, and a
        /// three-page first file sends the next bookmark to page 4.
        /// </summary>
        int destPage;
        int parent;
        ProTree tree;

        public MergePdf(string mergeDir)
        {
            mergeFileName = Guid.NewGuid().ToString();
            outLinehandle = new List<Tuple<int, string>>();
            this.mergeDir = mergeDir;
            PmPdfLibrary.LoadInstance();
        }

        public void SetTree(List<DbProjectTreeNodeInfor> treeNode, ProTree tr)
        {
            tree = tr;
            treeNodes = treeNode;
            TranslateToTree(tree);
        }

        private void TranslateToTree(ProTree node)
        {
            // Children are matched by ParentId and ordered by OrderId; the ParentId links must
            // form a tree, because a cycle would recurse without end.
            var treeChildrens = treeNodes.Where(item => item.ParentId == node.NodeId).ToList();
            if (treeChildrens.Count > 0)
            {
                node.Childrens = new List<ProTree>();
                node.HasChildren = true;

                treeChildrens.OrderBy(ls => ls.OrderId).ToList().ForEach(item =>
                {
                    var childNode = new ProTree
                    {
                        NodeId = item.NodeId,
                        ParentId = item.ParentId,
                        NodeData = item
                    };
                    node.Childrens.Add(childNode);

                    TranslateToTree(childNode);
                });
            }
        }

        private void TraverseTree(ProTree tree)
        {
            if (tree.NodeData != null && tree.NodeData.DataId != null && File.Exists(Path.Combine(Variable.TempFloder, mergeDir, tree.NodeData.DataId + ".pdf")))
            {
                var mergeFile = Path.Combine(Variable.TempFloder, mergeDir, tree.NodeData.DataId + ".pdf");
                PmPdfLibrary.Instance.AddToFileList(mergeFileName, mergeFile);
                PmPdfLibrary.Instance.LastErrorCode();
            }
            if (tree.HasChildren)
            {
                tree.Childrens.ForEach(item =>
                {
                    TraverseTree(item);
                });
            }
        }

        /// <summary>
        /// Each bookmark points to the page after the running page count at the moment its node is
        /// reached, and nodes without a file still get a bookmark at that page.
        /// </summary>
        private void SetBook(ProTree tree)
        {
            if (tree.NodeData != null)
            {
                // Pre-order traversal creates a parent's outline before its children; a node with
                // no recorded parent is placed at the top level as 0.
                var pa = outLinehandle.Where(item => tree.NodeData.ParentId == item.Item2).FirstOrDefault();
                parent = pa == null ? 0 : pa.Item1;

                var handle = PmPdfLibrary.Instance.NewOutline(parent, tree.NodeData.NodeName, destPage + 1, 20);
                outLinehandle.Add(new Tuple<int, string>(handle, tree.NodeData.NodeId));

                if (tree.NodeData.DataId != null)
                {
                    var file = Path.Combine(Variable.TempFloder, mergeDir, tree.NodeData.DataId + ".pdf");
                    if (File.Exists(file))
                    {
                        var fileCode = PmPdfLibrary.Instance.DAOpenFile(file, PmPdfLibrary.Instance.GetPdfKey());
                        destPage = destPage + PmPdfLibrary.Instance.DAGetPageCount(fileCode);
                        PmPdfLibrary.Instance.DACloseFile(fileCode);
                    }
                }
            }

            if (tree.HasChildren)
            {
                tree.Childrens.ForEach(item =>
                {
                    SetBook(item);
                });
            }
        }

        public bool Merge(string outPutFile)
        {
            TraverseTree(tree);
            PmPdfLibrary.Instance.MergeFileList(mergeFileName, outPutFile);
            // Success is judged only by the library's last error code after the merge call.
            if (PmPdfLibrary.Instance.LastErrorCode() == 0)
                return true;
            return false;
        }

        public void SetOutline(string orgFile, string destFile)
        {
            // orgFile needs to be the output of Merge, since the page targets assume exactly the
            // files that Merge queued, in the same order.
            PmPdfLibrary.Instance.LoadFromFile(orgFile, "");

            SetBook(tree);

            PmPdfLibrary.Instance.SaveToFile(destFile);
        }

    }
}

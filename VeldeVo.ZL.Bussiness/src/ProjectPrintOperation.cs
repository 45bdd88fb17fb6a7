/*
 * Turns project tree nodes fetched through an IProjectMge into ProjectPrintModel objects for
 * printing, and marks nodes as printed. Before mapping, a node's non-empty ExplainPath is
 * rewritten: each "Dtp" becomes a backslash, and the result is joined onto the data folder of the
 * node's template pack. Without a manager, every query returns an empty result and SetPrinted
 * returns false. Disposing releases the manager and clears the field, so later calls behave as if
 * none was given.
 */
using AutoMapper;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace VeldeVo.ZL.Bussiness
{
    public class ProjectPrintOperation : IDisposable
    {
        /// <summary>
        /// Null when built with the parameterless constructor or after Dispose; every public method
        /// checks it before use.
        /// </summary>
        private IProjectMge _projectMge = null;

        public ProjectPrintOperation()
            : this(null)
        {
        }

        public ProjectPrintOperation(IProjectMge projectMge)
        {
            _projectMge = projectMge;
        }

        /// <summary>
        /// Returns a default ProjectPrintModel when no manager is present. Mapping uses the static
        /// AutoMapper Mapper, which must already have a DbProjectTreeNode-to-ProjectPrintModel map
        /// configured.
        /// </summary>
        public ProjectPrintModel GetPrintNodeByKey(string id)
        {
            var model = new ProjectPrintModel();
            if (_projectMge != null)
            {
                var node = _projectMge.GetTreeNode(id);
                if (!string.IsNullOrEmpty(node.ExplainPath))
                {
                    var templatemge = _projectMge.TemplatePacksMge;
                    var templatepack = templatemge.Get(s => s.PackGuid == node.TemplatePackGuid).FirstOrDefault();
                    var pathpre = Functions.GetTemplateDataFolder(templatepack);
                    // The node is changed in place, so the mapping below sees the combined full
                    // path rather than the stored relative one.
                    node.ExplainPath = Path.Combine(pathpre, node.ExplainPath.Replace(@"Dtp", @"\"));
                }
                model = Mapper.Map<DbProjectTreeNode, ProjectPrintModel>(node);
            }
            return model;
        }

        /// <summary>
        /// Returns an empty list when no manager is present; otherwise every child node returned by
        /// the manager is mapped, whether or not it has an ExplainPath.
        /// </summary>
        public List<ProjectPrintModel> GetPrintCldNodes(string parentid)
        {
            var prints = new List<ProjectPrintModel>();
            if (_projectMge != null)
            {
                var nodes = _projectMge.GetPrintProjectCldNodes(parentid).ToArray();
                // Caches each template pack GUID's data folder, so sibling nodes sharing a pack
                // query the template manager only once.
                var dirDic = new Dictionary<string, string>();
                foreach (var node in nodes)
                {
                    if (!string.IsNullOrEmpty(node.ExplainPath))
                    {
                        var pathpre = string.Empty;
                        if (dirDic.Keys.Contains(node.TemplatePackGuid))
                        {
                            pathpre = dirDic[node.TemplatePackGuid];
                        }
                        else
                        {
                            var templatemge = _projectMge.TemplatePacksMge;
                            var templatepack = templatemge.Get(s => s.PackGuid == node.TemplatePackGuid).FirstOrDefault();
                            pathpre = Functions.GetTemplateDataFolder(templatepack);
                            dirDic.Add(node.TemplatePackGuid, pathpre);
                        }
                        node.ExplainPath = Path.Combine(pathpre, node.ExplainPath.Replace(@"Dtp", @"\"));
                    }
                }
                prints = Mapper.Map<DbProjectTreeNode[], List<ProjectPrintModel>>(nodes);
            }
            return prints;
        }

        /// <summary>
        /// Passes the manager's result straight through; false also covers the case where no
        /// manager exists.
        /// </summary>
        public bool SetPrinted(string id)
        {
            if (_projectMge != null)
            {
                return _projectMge.SetPrintStatus(id);
            }
            return false;
        }

        #region IDisposable Support
        private bool disposedValue = false; // 要检测冗余调用

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // The null-conditional call lets disposal succeed when no manager was
                    // supplied.
                    _projectMge?.Dispose();
                    _projectMge = null;
                }
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}

/*
 * Loads an IArchiteture implementation from the assemblies in a module folder through MEF and
 * forwards each architecture operation to it. The constructor builds a DirectoryCatalog for the
 * folder and composes this object, which fills _impl. Any composition failure is logged and leaves
 * _impl null. Callers should check Support, since every forwarding method quietly does nothing
 * when no implementation was imported, and Dispose releases the container.
 */
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.DBSqlite.DbContexts.Template;
using VeldeVo.ZL.DBSqlite.Initializers;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.IModule;
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;

namespace VeldeVo.ZL.Bussiness
{
    /// <summary>
    /// 通过解析dll的方式进行加载。
    /// </summary>
    public class Architeture : IArchiteture, IDisposable
    {

        #region Private Field

        /// <summary>
        /// 输入，输出类型。
        /// </summary>
        [Import(typeof(IArchiteture))]
        private IArchiteture _impl;
        /// <summary>
        /// Owns every part created from the module catalog and is disposed in Dispose(bool).
        /// </summary>
        private CompositionContainer _container;

        private bool disposedValue;
        #endregion

        /// <summary>
        /// 依赖注入
        /// </summary>
        /// <param name="moduleFolder"></param>
        public Architeture(string moduleFolder)
        {
            // The waiting view covers the directory scan and is closed in the finally block
            // whether composition succeeds or fails.
            VeldeVo.ZL.GARTEREL.Controls.CommonControls.DXSplashScreen.WaitingView.Show("请稍后...");
            try
            {
                AggregateCatalog catlog = new AggregateCatalog();

                catlog.Catalogs.Add(new DirectoryCatalog(moduleFolder));
                _container = new CompositionContainer(catlog);

                // Fills the [Import] field _impl. With a single-valued import, MEF rejects
                // composition when the folder exports no IArchiteture or more than one.
                this._container.ComposeParts(this);
            }
            catch (Exception er)
            {
                // The exception is swallowed, so the object is still constructed, with _impl null
                // and Support false.
                Core.Log.PmLogFactory.Instance.Fatal(er.Message, er);
            }
            finally
            {
                VeldeVo.ZL.GARTEREL.Controls.CommonControls.DXSplashScreen.WaitingView.Close();
            }
        }

        public void EditArchitetureCatalog(IProjectMge project, ITemplateMge templateMge)
        {
            // Only this operation rejects null arguments; the other two pass them on unchanged.
            if (project == null || templateMge == null)
            {
                return;
            }
            this._impl?.EditArchitetureCatalog(project, templateMge);
        }

        public void EditPlanCreateCell(IProjectMge project, ITemplateMge templateMge)
        {

            this._impl?.EditPlanCreateCell(project, templateMge);
        }

        public void CreateCellByArchiteture(IProjectMge project, ITemplateMge templateMge)
        {
            this._impl?.CreateCellByArchiteture(project, templateMge);
        }

        public bool Support
        {
            get
            {
                return this._impl != null;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            // After the first call, further calls do nothing.
            if (!this.disposedValue)
            {
                if (disposing)
                {
                    this._container.Dispose();
                }
                this._container = null;
                this.disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
    }
}

using System.Linq;
using VeldeVo.ZL.DBSqlite.DbContexts.Template;
using VeldeVo.ZL.Entity.Constant;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    /// <summary>
    /// 模板库管理者工厂：按模板包Guid打开工程所用模板包的模板库（{模板目录}{模板包}\{模板包}.db）
    /// </summary>
    public class TemplateMgeFactory
    {
        private readonly IProjectTemplatePacksMge _templatePacksMge;

        public TemplateMgeFactory(IProjectTemplatePacksMge templatePacksMge)
        {
            _templatePacksMge = templatePacksMge;
        }

        /// <summary>
        /// The template database of the project's pack with this Guid, or null when the project has no such pack.
        /// </summary>
        public ITemplateMge GetTemplateMge(string packGuid)
        {
            var pack = _templatePacksMge.Get(p => p.PackGuid == packGuid).FirstOrDefault();
            return pack == null ? null : new TemplateDbContext(string.Format(@"{0}{1}\{1}.db", Variable.TemplateFolder, pack.PackName));
        }
    }
}

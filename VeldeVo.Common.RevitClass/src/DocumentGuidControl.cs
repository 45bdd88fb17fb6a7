using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace VeldeVo.Common.RevitClass
{
    /// <summary>
    /// 工程的 GUID：作为扩展属性存在项目信息上，导出的模型以它认出是哪个工程
    /// </summary>
    public static class DocumentGuidControl
    {
        private static readonly Guid SchemaGuid = new Guid("6c1f3f7e-9d2a-4b57-8c61-2f0d9a4e7b13");
        private const string FieldName = "ProjectGuid";

        private static Schema GetSchema()
        {
            Schema schema = Schema.Lookup(SchemaGuid);
            if (schema == null)
            {
                SchemaBuilder builder = new SchemaBuilder(SchemaGuid);
                builder.SetSchemaName("PMProjectGuid");
                builder.AddSimpleField(FieldName, typeof(string));
                schema = builder.Finish();
            }
            return schema;
        }

        /// <summary>
        /// 没有时为空串
        /// </summary>
        public static string GetGuid(Document doc)
        {
            Entity entity = doc.ProjectInformation.GetEntity(GetSchema());
            return entity.IsValid() ? entity.Get<string>(FieldName) ?? "" : "";
        }

        /// <summary>
        /// 写入新的 GUID（需要在事务中），返回它
        /// </summary>
        public static string SetGuid(Document doc)
        {
            string guid = Guid.NewGuid().ToString();
            Entity entity = new Entity(GetSchema());
            entity.Set(FieldName, guid);
            doc.ProjectInformation.SetEntity(entity);
            return guid;
        }
    }
}

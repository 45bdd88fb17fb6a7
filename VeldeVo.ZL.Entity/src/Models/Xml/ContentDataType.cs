/*
 * Content kinds 0 to 5, with Text at 0. Each original has at least one alias; for example,
 * InfoSendModelCompany equals CompanyModel (5) and ProjectTable equals InfoStoreModel (4).
 */
namespace VeldeVo.ZL.Entity.Models.Xml
{
    using System.Runtime.CompilerServices;

    public enum ContentDataType
    {
        CompanyItemModel = 3,
        CompanyModel = 5,
        InfoStoreModel = 4,
        ProjectTypeModel = 1,
        StructTypeModel = 2,
        Text = 0,
        String = Text,
        ProjectTable = InfoStoreModel,
        InfoStoreModelCompany = CompanyItemModel,
        InfoSendTypeList = ProjectTypeModel,
        InfoSendBuildTypeList = StructTypeModel,
        InfoSendModelCompany = CompanyModel,
    }
}

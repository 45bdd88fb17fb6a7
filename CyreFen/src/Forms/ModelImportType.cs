/*
 * Lists the two kinds of model import, 土建 and 安装, as an enum.
 */
namespace CyreFen.Forms
{

    public enum ModelImportType
    {
        土建,
        安装
    }


}

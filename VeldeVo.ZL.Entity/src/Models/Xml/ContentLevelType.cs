/*
 * Content nesting levels 1 to 3, running from a tree node down to data inside a table row.
 */
namespace VeldeVo.ZL.Entity.Models.Xml
{
    using System.Runtime.CompilerServices;

    public enum ContentLevelType
    {
        ProjectTreeNode = 1,
        TableRow = 2,
        TableRowInsideData = 3
    }
}

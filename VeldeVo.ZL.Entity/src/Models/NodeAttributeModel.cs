using VeldeVo.ZL.Entity.Entities.Project;
using System.ComponentModel.DataAnnotations.Schema;

namespace VeldeVo.ZL.Entity.Models
{
    /// <summary>
    /// The class-level NotMapped keeps Entity Framework from mapping this subclass of
    /// DbProjectNodes as an entity type of its own. The two display-text properties are also
    /// excluded from mapping, so they never reach the database and are empty on anything loaded
    /// from it.
    /// </summary>
    [NotMapped]
    public class NodeAttributeModel : DbProjectNodes
    {
        private string _nodeTypeContent;

        /// <summary>
        /// Filled by the caller; nothing here derives it from the node's type.
        /// </summary>
        [NotMapped]
        public string NodeTypeContent
        {
            get
            {
                return _nodeTypeContent;
            }

            set
            {
                _nodeTypeContent = value;
            }
        }

        private string _isPrintContent;

        [NotMapped]
        public string IsPrintContent
        {
            get
            {
                return _isPrintContent;
            }

            set
            {
                _isPrintContent = value;
            }
        }
    }
}

/*
 * Carries a template node, a template node id string, a list of template examples, a preview-mode
 * flag and a focused project node. All five are plain get/set pairs with no validation, so each
 * starts as null or false and holds whatever the caller assigns.
 */
namespace VeldeVo.ZL.Bussiness.Message
{
    using global::VeldeVo.ZL.Entity.Entities.Template;
    using global::VeldeVo.ZL.Service.TreeListOper;
    using System.Collections.Generic;

    public class LoadExampleMessage
    {
        private TemplateTreeNode curTemplateNode;
        private string tempNodeId;
        private List<DbTemplateExample> exampleList;
        private bool isDemPreviewMode;
        private ProjectTreeNode currentFocusedNode;

        /// <summary>
        /// Named TempleNodeId but backed by tempNodeId.
        /// </summary>
        public string TempleNodeId
        {
            get
            {
                return this.tempNodeId;
            }
            set
            {
                this.tempNodeId = value;
            }
        }

        /// <summary>
        /// The setter stores the list reference, so changes the caller later makes to that list
        /// show through this property.
        /// </summary>
        public List<DbTemplateExample> ExampleList
        {
            get
            {
                return this.exampleList;
            }
            set
            {
                this.exampleList = value;
            }
        }

        /// <summary>
        /// Defaults to false until a caller sets it.
        /// </summary>
        public bool IsDemPreviewMode
        {
            get
            {
                return this.isDemPreviewMode;
            }
            set
            {
                this.isDemPreviewMode = value;
            }
        }

        public TemplateTreeNode CurrentTemplateNode
        {
            get
            {
                return this.curTemplateNode;
            }
            set
            {
                this.curTemplateNode = value;
            }
        }

        /// <summary>
        /// Kept in the field currentFocusedNode, separate from the template node.
        /// </summary>
        public ProjectTreeNode CurrentFocusedNode
        {
            get
            {
                return this.currentFocusedNode;
            }
            set
            {
                this.currentFocusedNode = value;
            }
        }
    }
}

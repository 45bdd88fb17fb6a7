/*
 * Carries a template tree node and a document edit mode, the same pair of values as the
 * change-document-load-example class. Neither setter checks its value, so the node may be null and
 * the mode holds the enum's zero value until assigned.
 */
namespace VeldeVo.ZL.Bussiness.Message
{
    using global::VeldeVo.ZL.Entity.Enum;
    using global::VeldeVo.ZL.Service.TreeListOper;
    using System;

    public class LoadExplainMessage
    {
        private TemplateTreeNode curTemplateNode;
        private DocumentEditMode mode;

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

        public DocumentEditMode Mode
        {
            get
            {
                return this.mode;
            }
            set
            {
                this.mode = value;
            }
        }
    }
}

/*
 * Carries a template tree node together with a document edit mode as one object. Both are plain
 * get/set pairs with no checks, so a null node is stored as given, and Mode holds the enum's zero
 * value until assigned.
 */
namespace VeldeVo.ZL.Bussiness.Message
{
    using global::VeldeVo.ZL.Entity.Enum;
    using global::VeldeVo.ZL.Service.TreeListOper;
    using System;

    public class ChangeDocumentLoadExampleMessage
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

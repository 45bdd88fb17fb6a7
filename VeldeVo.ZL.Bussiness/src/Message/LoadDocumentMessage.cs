/*
 * Carries a tree node, a document edit mode and a flag for changing the loaded example. The
 * constructor turns the flag on, so a new instance asks for the change unless a caller sets the
 * flag to false. Node and Mode keep their defaults, null and the enum's zero value, until
 * assigned.
 */
namespace VeldeVo.ZL.Bussiness.Message
{
    using global::VeldeVo.ZL.Entity.Enum;
    using global::VeldeVo.ZL.Service.TreeListOper;
    using System;

    public class LoadDocumentMessage
    {
        private bool isChangeDocumentLoadExample;
        private TreeNode node;
        private DocumentEditMode mode;

        public LoadDocumentMessage()
        {
            // The only non-default starting value in this class; callers who want no change must
            // set IsChangeDocumentLoadExample to false.
            this.isChangeDocumentLoadExample = true;
        }

        public TreeNode Node
        {
            get
            {
                return this.node;
            }
            set
            {
                this.node = value;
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

        public bool IsChangeDocumentLoadExample
        {
            get
            {
                return this.isChangeDocumentLoadExample;
            }
            set
            {
                this.isChangeDocumentLoadExample = value;
            }
        }
    }
}

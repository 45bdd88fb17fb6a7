/*
 * Carries the state for one cell operation: a learning-data message, a right-key flag, a project
 * node, a template node and three integers for an original start cell, end cell and column record.
 * The constructor gives start and end a sentinel before any caller sets them, and every property
 * is a plain get/set with no checks.
 */
namespace VeldeVo.ZL.Bussiness.Message
{
    using global::VeldeVo.ZL.GARTEREL.Pack.ConfigOper;
    using global::VeldeVo.ZL.Service.TreeListOper;

    public class JudgeCellMessage
    {
        /// <summary>
        /// Holds a reference to a CreateLearningDataMessage object, null until Msg is assigned.
        /// </summary>
        private CreateLearningDataMessage msg;
        private bool isCellRightKey;
        private ProjectTreeNode curNode;
        private TemplateTreeNode tempNode;
        private int originStartCell;
        private int originEndCell;
        /// <summary>
        /// Left at the int default 0, unlike the start and end fields.
        /// </summary>
        private int originalColRecord;

        /// <summary>
        /// Sets start and end to -1 through their properties; without this both would be 0, as
        /// OriginalColRecord still is. IsCellRightKey is set to false explicitly, which equals its
        /// default.
        /// </summary>
        public JudgeCellMessage()
        {
            this.OriginStartCell = -1;
            this.OriginEndCell = -1;
            this.IsCellRightKey = false;
        }

        public CreateLearningDataMessage Msg
        {
            get
            {
                return this.msg;
            }
            set
            {
                this.msg = value;
            }
        }

        public bool IsCellRightKey
        {
            get
            {
                return this.isCellRightKey;
            }
            set
            {
                this.isCellRightKey = value;
            }
        }

        public ProjectTreeNode CurNode
        {
            get
            {
                return this.curNode;
            }
            set
            {
                this.curNode = value;
            }
        }

        public TemplateTreeNode TempNode
        {
            get
            {
                return this.tempNode;
            }
            set
            {
                this.tempNode = value;
            }
        }

        public int OriginStartCell
        {
            get
            {
                return this.originStartCell;
            }
            set
            {
                this.originStartCell = value;
            }
        }

        public int OriginEndCell
        {
            get
            {
                return this.originEndCell;
            }
            set
            {
                this.originEndCell = value;
            }
        }

        public int OriginalColRecord
        {
            get
            {
                return this.originalColRecord;
            }
            set
            {
                this.originalColRecord = value;
            }
        }
    }
}

/*
 * Bundles a cell operation object, an enabled flag and a content control tag into one object. Each
 * value sits in its own field behind a plain get/set pair, with no checks.
 */
namespace VeldeVo.ZL.Bussiness.Message
{
    using global::VeldeVo.ZL.GARTEREL.Pack;
    using global::VeldeVo.ZL.Service.Model;

    public class EditEnabledMessage
    {
        private ICellOper cellOper;
        private bool isEnabled;
        private ContentControlTag mTag;

        public ICellOper CellOper
        {
            get
            {
                return this.cellOper;
            }
            set
            {
                this.cellOper = value;
            }
        }

        /// <summary>
        /// Defaults to false, so a new instance reports disabled until the flag is set.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return this.isEnabled;
            }
            set
            {
                this.isEnabled = value;
            }
        }

        /// <summary>
        /// Exposed as Tag but stored in the field mTag.
        /// </summary>
        public ContentControlTag Tag
        {
            get
            {
                return this.mTag;
            }
            set
            {
                this.mTag = value;
            }
        }
    }
}

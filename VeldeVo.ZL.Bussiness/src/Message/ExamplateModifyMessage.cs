/*
 * Carries an example's id and name as two strings, each null until assigned and stored as given.
 */
namespace VeldeVo.ZL.Bussiness.Message
{
    public class ExamplateModifyMessage
    {
        private string examleId;
        private string exampleName;

        public string ExampleName
        {
            get
            {
                return this.exampleName;
            }
            set
            {
                this.exampleName = value;
            }
        }

        /// <summary>
        /// Backed by the field examleId; the property and field names differ.
        /// </summary>
        public string ExampleId
        {
            get
            {
                return this.examleId;
            }
            set
            {
                this.examleId = value;
            }
        }
    }
}

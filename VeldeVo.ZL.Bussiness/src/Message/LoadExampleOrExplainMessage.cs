/*
 * Carries an id, a file path, a file type and a keep-display flag. Each is a plain get/set pair
 * with no checks: strings start null, the file type starts at the enum's zero value and the flag
 * starts false.
 */
namespace VeldeVo.ZL.Bussiness.Message
{
    using global::VeldeVo.ZL.Entity.Enum;
    using System;

    public class LoadExampleOrExplainMessage
    {
        private string currentId;
        private string filePath;
        private FileType mfileType;
        private bool isKeepCurrentDisplay;

        public string CurrentId
        {
            get
            {
                return this.currentId;
            }
            set
            {
                this.currentId = value;
            }
        }

        public string FilePath
        {
            get
            {
                return this.filePath;
            }
            set
            {
                this.filePath = value;
            }
        }

        /// <summary>
        /// Named in lower camel case unlike the other properties; it reads and writes the field
        /// mfileType.
        /// </summary>
        public FileType fileType
        {
            get
            {
                return this.mfileType;
            }
            set
            {
                this.mfileType = value;
            }
        }

        /// <summary>
        /// Defaults to false, so a caller must set it to true explicitly.
        /// </summary>
        public bool IsKeepCurrentDisplay
        {
            get
            {
                return this.isKeepCurrentDisplay;
            }
            set
            {
                this.isKeepCurrentDisplay = value;
            }
        }
    }
}

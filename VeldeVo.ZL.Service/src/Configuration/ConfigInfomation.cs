/*
 * Holds the user-facing feature switches for filling dates, parts and numbers, for template cell
 * input and for report linking. They live in one lazily created shared object that
 * ConfigurationManager.ConfigInfo hands out. The constructor seeds defaults and then calls
 * ReadConfigData from ConfigBase. The properties only read and write their backing fields and
 * persist nothing themselves.
 */
using VeldeVo.ZL.Service.Configuration.UserConfiguration;

namespace VeldeVo.ZL.Service.Configuration
{
    class ConfigInfomation : ConfigBase, IConfigInfomation
    {
        private static ConfigInfomation _instance;

        bool _autoFillDate;
        bool _autoFillPart;
        bool _isNumberBoxWhenAutoFillNumber;
        bool _isShowInputBoxWhenClickTemplateCell;
        bool _autoRelativeReport;
        int _originalRecordDateType;

        /// <summary>
        /// Defaults are assigned before ReadConfigData, so they are the values in place when that
        /// call runs; fields not set here start as false or zero.
        /// </summary>
        public ConfigInfomation()
        {
            _autoFillPart = true;
            _isShowInputBoxWhenClickTemplateCell = true;
            _autoRelativeReport = true;
            _originalRecordDateType = 1;
            ReadConfigData();
        }

        public static ConfigInfomation Instance
        {
            get
            {
                // Built on the first read, and the same object is returned on every later read.
                if (_instance == null)
                {
                    _instance = new ConfigInfomation();
                }
                return _instance;
            }
        }

        public bool AutoFillDate
        {
            get { return _autoFillDate; }
            set { _autoFillDate = value; }
        }

        public bool AutoFillPart
        {
            get { return _autoFillPart; }
            set { _autoFillPart = value; }
        }

        public bool IsNumberBoxWhenAutoFillNumber
        {
            get { return _isNumberBoxWhenAutoFillNumber; }
            set { _isNumberBoxWhenAutoFillNumber = value; }
        }

        public bool IsShowInputBoxWhenClickTemplateCell
        {
            get { return _isShowInputBoxWhenClickTemplateCell; }
            set { _isShowInputBoxWhenClickTemplateCell = value; }
        }

        public bool AutoRelativeReport
        {
            get { return _autoRelativeReport; }
            set { _autoRelativeReport = value; }
        }
            
        public int OriginalRecordDataType
        {
            get { return _originalRecordDateType; }
            set { _originalRecordDateType = value; }
        }
    }
}

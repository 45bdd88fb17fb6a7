/*
 * Holds the table and document settings as a configuration object and converts them to and from an
 * INI-backed counterpart, IniTableConfig. Each property setter passes its backing field, the new
 * value and the property's name to the base class's Set. The constructor supplies the defaults.
 * The three overrides tell the base class which INI type to use, map this object onto a new
 * instance of that type, and copy an instance of it back into this object.
 */
using System;
using VeldeVo.ZL.Service.Configuration.UserConfiguration;
using AutoMapper;

namespace VeldeVo.ZL.Service.Configuration.ConfigModel
{
    /// <summary>
    /// 文档配置
    /// </summary>
    public class TableConfig : SystomBaseConfig
    {
        #region 属性

        private bool autoFillNumber;
        /// <summary>
        /// 自动填表顺序
        /// </summary>
        public bool AutoFillNumber
        {
            get { return autoFillNumber; }
            // The property name is passed as a literal string, so renaming a property means
            // editing this string as well. The same pattern repeats in every setter below.
            set { Set(ref autoFillNumber, value, "AutoFillNumber"); }
        }

        private bool autoFillPart;
        /// <summary>
        /// 是否自动填写零件组
        /// </summary>
        public bool AutoFillPart
        {
            get { return autoFillPart; }
            set { Set(ref autoFillPart, value, "AutoFillPart"); }
        }

        private bool autoFillDate;
        /// <summary>
        /// 是否自动填写日期
        /// </summary>
        public bool AutoFillDate
        {
            get { return autoFillDate; }
            set { Set(ref autoFillDate, value, "AutoFillDate"); }
        }

        private bool autoImportLearnData;
        /// <summary>
        /// 自动导入收集的数据
        /// </summary>
        public bool AutoImportLearnData
        {
            get { return autoImportLearnData; }
            set { Set(ref autoImportLearnData, value, "AutoImportLearnData"); }
        }

        /// <summary>
        /// isNumberBox and autoFillDate are not assigned in the constructor, so they start as
        /// false. Every other bool field starts as true.
        /// </summary>
        bool isNumberBox;
        /// <summary>
        /// 序号栏是否自动检测为时间框
        /// </summary>
        public bool IsNumberBox
        {
            get { return isNumberBox; }
            set { Set(ref isNumberBox, value, "IsNumberBox"); }
        }

        bool isShowInputBox;
        /// <summary>
        /// 是否显示输入框
        /// </summary>
        public bool IsShowInputBox
        {
            get { return isShowInputBox; }
            set { Set(ref isShowInputBox, value, "IsShowInputBox"); }
        }

        bool autoRelativeReport;
        /// <summary>
        /// 测量输入之前是否自动关联报告
        /// </summary>
        public bool AutoRelativeReport
        {
            get { return autoRelativeReport; }
            set { Set(ref autoRelativeReport, value, "AutoRelativeReport"); }
        }

        string projectInspectDisplay;
        /// <summary>
        /// 尺寸线显示项
        /// </summary>
        public string ProjectInspectDisplay
        {
            get { return projectInspectDisplay; }
            set { Set(ref projectInspectDisplay, value, "ProjectInspectDisplay"); }
        }

        string inspectPartRow;
        /// <summary>
        /// 零件组序号栏
        /// </summary>
        public string InspectPartRow
        {
            get { return inspectPartRow; }
            set { Set(ref inspectPartRow, value, "InspectPartRow"); }
        }

        string dataType;
        /// <summary>
        /// 数据文件类型MDB、Sqlite
        /// </summary>
        public string DataType
        {
            get { return dataType; }
            set { Set(ref dataType, value, "DataType"); }
        }

        #endregion

        #region 构造方法

        public TableConfig():base()
        {
            autoFillNumber = true;
            autoFillPart = true;
            autoImportLearnData = true;
            isShowInputBox = true;
            autoRelativeReport = true;
            // The default is seven semicolon-separated entries, each set to "1".
            projectInspectDisplay = "1;1;1;1;1;1;1";
            // This is kept as a string, not a number, so any caller needing an integer has to
            // parse it.
            inspectPartRow = "5";
            // Defaults to "Sqlite", one of the two file types listed in this property's summary.
            dataType = "Sqlite";
        }

        #endregion

        /// <summary>
        /// 返回ini文件对应类的类型
        /// </summary>
        /// <returns></returns>
        protected override Type GetIniType()
        {
            return typeof(IniTableConfig);
        }

        /// <summary>
        /// 转换为ini类的对象
        /// </summary>
        /// <returns></returns>
        protected override IniConfigBase ToIniObject()
        {
            // AutoMapper's static Mapper needs a TableConfig-to-IniTableConfig map configured
            // before this runs; otherwise Map throws.
            return Mapper.Map<TableConfig, IniTableConfig>(this);
        }

        /// <summary>
        /// 拷贝
        /// </summary>
        /// <param name="obj"></param>
        protected override void CopyProperties(object obj)
        {
            // The 'as' cast gives null when obj is not an IniTableConfig, and null is what reaches
            // Copy in that case.
            DeepCopier.Copier.Copy<IniTableConfig, TableConfig>(obj as IniTableConfig, this);
        }
    }
}

namespace VeldeVo.ZL.Service
{
    /// <summary>
    /// 原始记录表的表头与批复单名单：每项的值及其所在行，值都在 SheetColIndex 列。
    /// 行为 -1 的项在模板中没有配置；RowNew 为按原始记录页的行数下移后的行。
    /// </summary>
    public class OriginalViewDto
    {
        /// <summary>值所在的列</summary>
        public int SheetColIndex { get; set; }
        /// <summary>页码所在行</summary>
        public int PageRow { get; set; } = -1;

        /// <summary>工程名称</summary>
        public string ProjectName { get; set; }
        public int ProjectRow { get; set; } = -1;
        /// <summary>委托文号</summary>
        public string ConsignNum { get; set; }
        public int ConsignNumRow { get; set; } = -1;
        /// <summary>混凝土强度</summary>
        public string ConcreteStrength { get; set; }
        public int ConcreteRow { get; set; } = -1;
        /// <summary>工程部位</summary>
        public string ProjectPart { get; set; }
        public int ProjectPartRow { get; set; } = -1;
        /// <summary>检验批容量</summary>
        public string ProjectInspect { get; set; }
        public int ProjectInspectRow { get; set; } = -1;
        /// <summary>使用仪器</summary>
        public string UsingInstrument { get; set; }
        public int UsingInstrumentRow { get; set; } = -1;
        /// <summary>检测时间</summary>
        public string InspectionTime { get; set; }
        public int InspectionTimeRow { get; set; } = -1;
        /// <summary>检验日期</summary>
        public string InspectionDate { get; set; }
        public int InspectionDateRow { get; set; } = -1;
        /// <summary>天气状况</summary>
        public string WeatherCondition { get; set; }
        public int WeatherConditionRow { get; set; } = -1;
        /// <summary>检测依据 - 生产期</summary>
        public string DetectionBasis { get; set; }
        public int DetectionBasisRow { get; set; } = -1;
        /// <summary>施工期</summary>
        public string ConstructionPeriod { get; set; }
        public int ConstructionPeriodRow { get; set; } = -1;
        /// <summary>监理期</summary>
        public string SupervisorPeriod { get; set; }
        public int SupervisorPeriodRow { get; set; } = -1;
        /// <summary>备注</summary>
        public string Note { get; set; }
        public int NoteRow { get; set; } = -1;

        /// <summary>报审授权人</summary>
        public string ReportLetterAuthKeyPeople { get; set; }
        public int ReportLetterAuthKeyPeopleRow { get; set; } = -1;
        public int ReportLetterAuthKeyPeopleRowIndex { get; set; } = -1;
        /// <summary>报审单位人员</summary>
        public string ReportLetterUnitPeople { get; set; }
        public int ReportLetterUnitPeopleRow { get; set; } = -1;
        public int ReportLetterUnitPeopleRowNew { get; set; } = -1;
        /// <summary>申请单位</summary>
        public string ApplicstionUnit { get; set; }
        public int ApplicstionUnitRow { get; set; } = -1;
        public int ApplicstionUnitRowNew { get; set; } = -1;
        /// <summary>申请部位</summary>
        public string ApplicationPosition { get; set; }
        public int ApplicationPositionRow { get; set; } = -1;
        public int ApplicationPositionRowNew { get; set; } = -1;
        /// <summary>申请开始时间</summary>
        public string ApplicationStartTime { get; set; }
        public int ApplicationStartTimeRow { get; set; } = -1;
        public int ApplicationStartTimeRowNew { get; set; } = -1;
        /// <summary>申请结束时间</summary>
        public string ApplicationEndTime { get; set; }
        public int ApplicationEndTimeRow { get; set; } = -1;
        public int ApplicationEndTimeRowNew { get; set; } = -1;
        /// <summary>填报单位</summary>
        public string FillUnit { get; set; }
        public int FillUnitRow { get; set; } = -1;
        public int FillUnitRowNew { get; set; } = -1;
        /// <summary>填报部位</summary>
        public string FillPosition { get; set; }
        public int FillPositionRow { get; set; } = -1;
        public int FillPositionRowNew { get; set; } = -1;
        /// <summary>填报人</summary>
        public string FillPeople { get; set; }
        public int FillPeopleRow { get; set; } = -1;
        public int FillPeopleRowNew { get; set; } = -1;
    }
}

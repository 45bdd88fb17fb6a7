/*
 * Byte-sized set of update kinds where each primary member owns one bit, from 1 up to 0x80, so a
 * single byte can carry all eight at once. The later members are aliases of those bits or of zero.
 */
namespace VeldeVo.ZL.Entity.Entities.Project
{
    public enum DataUpdateType : byte
    {
        DutNone = 0,
        DutAuditCell = 0x10,
        DutCapacity = 2,
        DutGerenal = 1,
        DutLearningData = 0x20,
        DutNumber = 4,
        DutPart = 8,
        Edit = 0x40,
        /// <summary>
        /// UpdateFont takes the top bit of the byte, so OR-ing all eight kinds gives 0xFF. There is
        /// no Flags attribute, so a mix such as DutGerenal | DutNumber (1 | 4 = 5) prints as the
        /// number 5.
        /// </summary>
        UpdateFont = 0x80,
        /// <summary>The update kinds of GetAllDataUpdateTypes and the delayed-load marks share the bits above.</summary>
        Read = DutGerenal,
        Update = Edit,
        ProjectSiGcDwdmUpdated = DutGerenal,
        Gyndwdm2GyddwdmUpdated = DutCapacity,
        ExistsUnitDocNodeUpdated = DutNumber,
        BlankChildrenNodeUpdated = DutPart,
        ParSubentrtAuditCelllNodeUpdated = DutAuditCell,
        ParSubentryCelllNodeUpdated = DutLearningData,
        STEP = Edit,
        COPY19 = UpdateFont,
        无更新 = DutNone,
        CommonData = DutGerenal,
        CardAndData = DutGerenal,
        单位工程数据 = DutGerenal,
        RestoreArithmetic = DutNumber,
        报送表状态改变 = DutPart,
        验收 = DutAuditCell,
        Restore = Edit,
        Excel = Edit,
        PPT = Edit,
    }
}

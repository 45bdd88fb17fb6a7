/*
 * Identifies one report by package guid, report id and name. Each setter uses ObservableObject's
 * Set, so bound views update only when a value actually changes.
 */
using System.ComponentModel.DataAnnotations;
using GalaSoft.MvvmLight;

namespace VeldeVo.ZL.Entity.Models
{
    public class ReportModel : ObservableObject
    {
        private string _packGuid;

        public string PackGuid
        {
            get { return _packGuid; }
            set { Set(ref _packGuid, value); }
        }

        private string _reportId;

        public string ReportId
        {
            get { return _reportId; }
            set { Set(ref _reportId, value); }
        }

        private string _reportName;

        public string ReportName
        {
            get { return _reportName; }
            set { Set(ref _reportName, value); }
        }
    }
}

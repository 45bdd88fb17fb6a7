/*
 * Builds and stores per-floor display settings. GetDisplaySetting maps floors read through
 * DaoFloor to VODisplaySetting entries in ShowId order. WriteSetting saves two global flags and
 * each floor's axis and work-segment choices to DisplaySetting.xml in the project folder, LoadXml
 * reads that file back and DeleteSetting removes it. Element and attribute names written by
 * WriteSetting are the ones LoadXml looks for, so a rename must be made in both.
 */
using VeldeVo.TORMEZO.Old.Data;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Xml;

namespace VeldeVo.TORMEZO.Old.HoopsShow.Common
{
    public class HoopsDisplaySettingService
    {
        DaoFloor _daoFloor;
        string _projectPath;
        
        public HoopsDisplaySettingService(DbHelper _modelDbHelper, string projectPath)
        {
            _daoFloor = new VeldeVo.TORMEZO.Data.DaoFloor(_modelDbHelper);
            _projectPath = projectPath;
            
        }
        /// <summary>
        /// 获取读取后的楼层显示设置
        /// </summary>
        public ObservableCollection<VODisplaySetting> GetDisplaySetting()
        {
            List<VODisplaySetting> listDispalySettting = new List<VODisplaySetting>();
            List<VeldeVo.TORMEZO.Data.ModelFloor> listFloor = _daoFloor.GetListOrderByShowId();
            foreach (ModelFloor item in listFloor)
            {
                // A ShowID of -1000 becomes 0 before sorting; the assignment changes the floor
                // object returned by the DAO.
                if (item.ShowID == -1000)
                {
                    item.ShowID = 0;
                }

                listDispalySettting.Add(new VODisplaySetting { Id = item.ID, FloorName = item.LCMC, ShowId = item.ShowID });

            }
            // Sort uses VODisplaySetting.CompareTo, giving ascending ShowId; List.Sort is
            // unstable, so floors sharing a ShowId may come out in any order.
            listDispalySettting.Sort();
            return Translate(listDispalySettting);
        }
        /// <summary>
        /// 将List转化成ObservableCollection
        /// </summary>
        private ObservableCollection<VODisplaySetting> Translate(List<VODisplaySetting> listDispalySettting)
        {
            ObservableCollection<VODisplaySetting> displaySettingList = new ObservableCollection<VODisplaySetting>();
            foreach (VODisplaySetting item in listDispalySettting)
            {
                displaySettingList.Add(item);
            }
            return displaySettingList;
        }

        /// <summary>
        /// 删除波次显示设置
        /// </summary>
        public void DeleteSetting()
        {           
            // Nothing happens when the file is missing, so repeated calls are harmless.
            string path = System.IO.Path.Combine(_projectPath, "DisplaySetting.xml");
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// 写入波次显示文件
        /// </summary>
        public void WriteSetting(bool CheckAxis, bool CheckWorksegment, ObservableCollection<VODisplaySetting> displaySettingList)
        {
            // Writes a DisplaySetting root with CheckAxis and CheckWorksegment and one
            // CustromSetting child per entry keyed by FloorId; bools are saved as True or False
            // text, which Convert.ToBoolean reads back. Save overwrites any existing file.
            XmlDocument xDoc = new XmlDocument();
            XmlElement xRoot = xDoc.CreateElement("DisplaySetting");
            xRoot.SetAttribute("CheckAxis", CheckAxis.ToString());
            xRoot.SetAttribute("CheckWorksegment", CheckWorksegment.ToString());
            foreach (VODisplaySetting item in displaySettingList)
            {
                XmlElement xTemp = xDoc.CreateElement("CustromSetting");
                xTemp.SetAttribute("FloorId", item.Id.ToString());
                xTemp.SetAttribute("IsAxisChecked", item.IsAxisChecked.ToString());
                xTemp.SetAttribute("IsWorksegChecked", item.IsWorksegChecked.ToString());
                xRoot.AppendChild(xTemp);
            }
            xDoc.AppendChild(xRoot);
            xDoc.Save(System.IO.Path.Combine(_projectPath, "DisplaySetting.xml"));
        }

        /// <summary>
        /// 读取波次显示文件
        /// </summary>
        public List<VODisplaySetting> LoadXml(ref bool checkAxis,ref bool checkWorksegment)
        {
            List<VODisplaySetting> displaySettingList = new List<VODisplaySetting>();           
            string path = System.IO.Path.Combine(_projectPath, "DisplaySetting.xml");
            if (File.Exists(path))
            {
                using (XmlTextReader reader = new XmlTextReader(path))
                {
                    // DTD content is ignored and no resolver is set, so the reader fetches no
                    // external entities.
                    reader.DtdProcessing = DtdProcessing.Ignore;
                    reader.XmlResolver = null;
                    while (reader.Read())
                    {
                        // An absent attribute comes back as null, which Convert.ToBoolean and
                        // Convert.ToInt32 turn into false and 0; text that is not a valid bool or
                        // int throws FormatException.
                        checkAxis = Convert.ToBoolean(reader.GetAttribute("CheckAxis"));
                        checkWorksegment = Convert.ToBoolean(reader.GetAttribute("CheckWorksegment"));
                        // ReadToDescendant moves to the first CustromSetting under the current
                        // element and ReadToNextSibling walks the rest; each entry gets only Id
                        // and the two flags, leaving ShowId and FloorName at defaults.
                        if (reader.ReadToDescendant("CustromSetting"))
                        {
                            do
                            {
                                int id = Convert.ToInt32(reader.GetAttribute("FloorId"));
                                bool axisChecked = Convert.ToBoolean(reader.GetAttribute("IsAxisChecked"));
                                bool worksegChecked = Convert.ToBoolean(reader.GetAttribute("IsWorksegChecked"));
                                displaySettingList.Add(new VODisplaySetting { Id = id, IsAxisChecked = axisChecked, IsWorksegChecked = worksegChecked });
                            }
                            while (reader.ReadToNextSibling("CustromSetting"));
                        }
                    }
                }
            }
            // With no file the list is empty and both ref flags keep the caller's values.
            return displaySettingList;
        }
    }
}

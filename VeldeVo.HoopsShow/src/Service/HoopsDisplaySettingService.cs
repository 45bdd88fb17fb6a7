/*
 * Stores and reads per-project display options, and lists the floors those options apply to. The
 * constructor opens the model's SQLite database, which GetDisplaySetting and GetWorkSegIDs query.
 * The options themselves live in DisplaySetting.xml under the project path. WriteSetting creates
 * or overwrites that file, LoadXml reads it back and DeleteSetting removes it, which restores the
 * defaults. WriteSetting and LoadXml share the element and attribute names, so a name changed in
 * one must be changed in the other.
 */
using VeldeVo.TORMEZO.Data;
using VeldeVo.TORMEZO.HoopsShow.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Xml;

namespace VeldeVo.TORMEZO.HoopsShow.Service
{
    public class HoopsDisplaySettingService
    {
        private DbHelper _modelDbHelper;
        private DaoFloor _daoFloor;
        private string _projectPath;

        public HoopsDisplaySettingService(string modelDbPath, string projectPath)
        {
            // The helper is built first because the floor DAO here and GetWorkSegIDs both query
            // through it.
            _modelDbHelper = GetDbHelper(modelDbPath);
            _daoFloor = new DaoFloor(_modelDbHelper);
            _projectPath = projectPath;
        }
        private DbHelper GetDbHelper(string modelDbFile)
        {
            // The path goes straight into the SQLite connection string, so a relative path is
            // resolved by the SQLite provider, not against _projectPath.
            var connStr = $"Data source={modelDbFile}";
            var modelHelper = new DbHelper("System.Data.SQLite", connStr);

            return modelHelper;
        }

        /// <summary>
        /// 获取显示设置列表
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<VODisplaySetting> GetDisplaySetting()
        {
            List<VODisplaySetting> listDispalySettting = new List<VODisplaySetting>();
            // Floors arrive ordered by show id. The final order still comes from the Sort call
            // below.
            var floorList = _daoFloor.GetListOrderByShowId();
            foreach (var qsfloor in floorList)
            {
                // A show id of -1000 is rewritten to 0 on the loaded floor object itself, so the
                // list and the floor object both carry 0.
                if (qsfloor.ShowID == -1000)
                {
                    qsfloor.ShowID = 0;
                }
                listDispalySettting.Add(new VODisplaySetting
                {
                    Id = qsfloor.ID,
                    FloorName = qsfloor.LCMC,
                    ShowId = qsfloor.ShowID,
                });
            }
            // Sorting uses VODisplaySetting's own comparison, so the resulting order depends on
            // that type.
            listDispalySettting.Sort();
            return Translate(listDispalySettting);
        }

        /// <summary>
        /// 显示设置转换把List转换为ObservableCollection
        /// </summary>
        /// <param name="listDispalySettting"></param>
        /// <returns></returns>
        private ObservableCollection<VODisplaySetting> Translate(List<VODisplaySetting> listDispalySettting)
        {
            ObservableCollection<VODisplaySetting> displaySettingList = new ObservableCollection<VODisplaySetting>();
            foreach (var qsfloor in listDispalySettting)
            {
                displaySettingList.Add(qsfloor);
            }
            return displaySettingList;
        }
        /// <summary>
        /// 还原默认设置
        /// </summary>
        public void DeleteSetting()
        {
            // With the file gone, LoadXml returns an empty list and leaves the caller's flags
            // untouched.
            if (File.Exists(Path.Combine(_projectPath, "DisplaySetting.xml")))
            {
                File.Delete(Path.Combine(_projectPath, "DisplaySetting.xml"));
            }
        }

        /// <summary>
        /// 把设置写入xml
        /// </summary>
        public void WriteSetting(bool CheckAxis, bool CheckWorksegment, ObservableCollection<VODisplaySetting> displaySettingList)
        {
            XmlDocument doc = new XmlDocument();
            // The two global checkbox states go on the root element as "True"/"False" strings.
            // LoadXml parses them back with Convert.ToBoolean.
            XmlElement SettingElement = doc.CreateElement("DisplaySetting");
            SettingElement.SetAttribute("CheckAxis", CheckAxis.ToString());
            SettingElement.SetAttribute("CheckWorksegment", CheckWorksegment.ToString());
            // Each floor writes only its id and its two per-floor flags. Floor name and show id
            // are rebuilt from the database instead.
            foreach (VODisplaySetting Setting in displaySettingList)
            {
                // "CustromSetting" must stay spelled exactly as LoadXml expects, or saved floors
                // will not be found on load.
                XmlElement oneSetting = doc.CreateElement("CustromSetting");
                oneSetting.SetAttribute("FloorId", Setting.Id.ToString());
                oneSetting.SetAttribute("IsAxisChecked", Setting.IsAxisChecked.ToString());
                oneSetting.SetAttribute("IsWorksegChecked", Setting.IsWorksegChecked.ToString());
                SettingElement.AppendChild(oneSetting);
            }
            doc.AppendChild(SettingElement);
            // Save replaces any existing file, so the whole setting set is written every time.
            doc.Save(Path.Combine(_projectPath, "DisplaySetting.xml"));
        }
        /// <summary>
        /// 加载显示设置xml
        /// </summary>
        public List<VODisplaySetting> LoadXml(ref bool checkAxis, ref bool checkWorksegment)
        {
            List<VODisplaySetting> settingList = new List<VODisplaySetting>();
            string XmlPath = Path.Combine(_projectPath, "DisplaySetting.xml");
            // If there is no file, nothing is read. The ref flags keep whatever values the caller
            // passed in.
            if (File.Exists(XmlPath))
            {
                using (XmlTextReader settingReader = new XmlTextReader(XmlPath))
                {
                    // A null resolver stops the reader from fetching external resources referenced
                    // by the file.
                    settingReader.XmlResolver = null;
                    while (settingReader.Read())
                    {
                        // The flags are read from the node the reader is on at each step.
                        // Convert.ToBoolean turns a missing attribute (null) into false.
                        checkAxis = Convert.ToBoolean(settingReader.GetAttribute("CheckAxis"));
                        checkWorksegment = Convert.ToBoolean(settingReader.GetAttribute("CheckWorksegment"));
                        // ReadToDescendant moves to the first per-floor element. ReadToNextSibling
                        // then walks the remaining ones at the same level.
                        if (settingReader.ReadToDescendant("CustromSetting"))
                        {
                            do
                            {
                                // A missing FloorId becomes 0 through Convert.ToInt32(null).
                                Int32 FloorId = Convert.ToInt32(settingReader.GetAttribute("FloorId"));
                                bool isAxisChecked = Convert.ToBoolean(settingReader.GetAttribute("IsAxisChecked"));
                                bool isWorksegChecked = Convert.ToBoolean(settingReader.GetAttribute("IsWorksegChecked"));
                                // Loaded items carry only the id and two flags, so callers match
                                // them to the database list by Id.
                                settingList.Add(new VODisplaySetting { Id = FloorId, IsAxisChecked = isAxisChecked, IsWorksegChecked = isWorksegChecked });

                            }
                            while (settingReader.ReadToNextSibling("CustromSetting"));
                        }

                    }
                }
            }
            return settingList;
        }

        public List<int> GetWorkSegIDs(int floorid, List<string> worksegs)
        {
            var daoBasementEntX = new DaoBasementEntX(_modelDbHelper);
            // A null filter means all work segments of the floor. Otherwise the DAO uses the names
            // given.
            if (worksegs == null)
            {
                return daoBasementEntX.GetWorkSegIDs(floorid);
            }
            return daoBasementEntX.GetWorkSegIDs(floorid, worksegs);
        }
    }

}

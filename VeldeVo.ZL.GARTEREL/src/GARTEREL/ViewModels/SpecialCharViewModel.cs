/*
 * Backs a special-character picker. At construction it reads an INI file whose "section" section
 * lists the group names. It builds one grid of 20-character rows per group and puts a recent-use
 * group in front. Selecting a group through SelectedGroupChangedCommand swaps GridItemsSource to
 * that group's cached rows. A double-click or the insert command passes the current cell's text to
 * the DoSetSpecialChar event and appends it to the recent-use entry in the same INI file. Rows are
 * cached only at load, so recording a character changes the file but not the grid on screen.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.Library;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.Service;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public class SpecialCharViewModel : ViewModelBase
    {
        /// <summary>
        /// Raised with the chosen cell text when a non-blank value is inserted; if no handler is
        /// attached, only the INI recording happens.
        /// </summary>
        public event SetSpecialChar DoSetSpecialChar;

        /// <summary>
        /// Maps each section name to its grid rows; filled once in CreateDataTable, and a repeated
        /// section name keeps the rows from its first build.
        /// </summary>
        private Dictionary<string, List<SpecialCharModel>> _tableViewDictionary;

        private ObservableCollection<NavBarItemsContentModel> _groupItemsSource;

        private List<SpecialCharModel> _gridItemsSource;

        /// <summary>
        /// Holds the selected cell's content; both insert paths read it through ToString, so a null
        /// cell produces no insert.
        /// </summary>
        private object _currentCellValue;

        public ObservableCollection<NavBarItemsContentModel> GroupItemsSource
        {
            get { return _groupItemsSource; }
            set { _groupItemsSource = value;
                RaisePropertyChanged(nameof(GroupItemsSource));
            }
        }

        private NavBarItemsContentModel _currentItemsSource;

        public NavBarItemsContentModel CurrentItemsSource
        {
            get { return _currentItemsSource; }
            set { _currentItemsSource = value;
                RaisePropertyChanged(nameof(CurrentItemsSource));
            }
        }
   

        /// <summary>
        /// Always replaced as a whole list rather than changed in place, because a List raises no
        /// change events; the setter's notification is what refreshes the grid.
        /// </summary>
        public List<SpecialCharModel> GridItemsSource
        {
            get { return _gridItemsSource; }
            set { _gridItemsSource = value;
                RaisePropertyChanged(nameof(GridItemsSource));
            }
        }

        public ICommand ViewMouseDoubleClick { get; set; }

        public ICommand InsertSpecial { get; set; }

        public ICommand SelectedGroupChangedCommand { get; set; }

        public object CurrentCellValue
        {
            get { return _currentCellValue; }
            set
            {
                _currentCellValue = value;
                RaisePropertyChanged(nameof(CurrentCellValue));
            }
        }

        public SpecialCharViewModel()
        {
            // The dictionary must exist before InitDataTables runs, because CreateDataTable adds
            // to it.
            _tableViewDictionary = new Dictionary<string, List<SpecialCharModel>>();
            // Double-click and the insert command share one path; the mouse event arguments are
            // not used.
            ViewMouseDoubleClick = new RelayCommand<MouseButtonEventArgs>(DoViewMouseDoubleClick);
            InsertSpecial = new RelayCommand(DoInsertSpecial);
            SelectedGroupChangedCommand = new RelayCommand<NavBarItemsContentModel>(DoNavBarItemClick);
            InitDataTables();
        }

        private void DoInsertSpecial()
        {
            InsertSpecialChar(CurrentCellValue?.ToString());
        }

        /// <summary>
        /// 鼠标双击单元格
        /// </summary>
        /// <param name="obj"></param>
        private void DoViewMouseDoubleClick(MouseButtonEventArgs obj)
        {
            InsertSpecialChar(CurrentCellValue?.ToString());
        }

        private void InsertSpecialChar(string value)
        {
            // Null, empty and whitespace-only values are dropped; a value that passes is sent on
            // untrimmed.
            if (!string.IsNullOrEmpty(value?.Trim()))
            {
                DoSetSpecialChar?.Invoke(value);
                // The event is raised before the INI write, so subscribers get the value even when
                // recording skips it as already present.
                WriteString("最近使用的令牌", value);
            }
        }

        private void DoNavBarItemClick(NavBarItemsContentModel group)
        {
            // A section with no cached rows gets a fresh empty list, which is not stored in the
            // dictionary.
            GridItemsSource = _tableViewDictionary.ContainsKey(group.BarSection) ? 
                _tableViewDictionary[group.BarSection] : 
                new List<SpecialCharModel>();
        }

        /// <summary>
        /// 初始化二级目录和子表内容
        /// </summary>
        private void InitDataTables()
        {
            // Later adds go straight to the backing collection; ObservableCollection raises its
            // own change notification for each added group.
            GroupItemsSource = new ObservableCollection<NavBarItemsContentModel>();
            GridItemsSource = new List<SpecialCharModel>();

            // One IniFile instance serves every read below, including those in CreateDataTable,
            // and is disposed after all groups are built.
            using (var inifile = new IniFile(Variable.SpecailCharFile))
            {
                // 所有Section
                var sections = inifile.ReadSection("section");
                // 添加推荐tab，放在第一位
                sections.Insert(0,"最近使用的令牌");

                // The recent-use name sits at index 0, so its group is listed first and its grid
                // is built before any other.
                foreach (var section in sections)
                {
                    // 特殊处理筛选最近使用，默认没有key
                    if (section == "最近使用的令牌")
                    {
                        // The recent-use group gets a fixed label because its name is not read as
                        // a key of the "section" section.
                        _groupItemsSource.Add(new NavBarItemsContentModel
                        {
                            BarContent = "最近输入过的字符",
                            BarSection = "最近使用的令牌"
                        });
                    }
                    else
                    {
                        // 添加底部二级导航
                        _groupItemsSource.Add(new NavBarItemsContentModel
                        {
                            // 根据Key获取Value
                            BarContent = inifile.ReadString("section", section, ""),
                            BarSection = section
                        });
                    }
                    
                    // 分类型创建DataTable
                    CreateDataTable(inifile, section);
                }
            }

            // 默认选中第一个分组
            CurrentItemsSource = GroupItemsSource?.FirstOrDefault();
        }

        /// <summary>
        /// 记录最近使用的令牌
        /// </summary>
        private void WriteString(string section, string addValue)
        {
            using (var inifile = new IniFile(Variable.SpecailCharFile))
            {
                // ReadSection returns the key names of a section, as CreateDataTable also relies
                // on; with no keys nothing is recorded, so the recent-use section must already
                // hold a key in the file.
                var sections = inifile.ReadSection(section);
                if (sections.Count > 0)
                {
                    // 每次点击更新TabBar，添加的值是新section第一个key，但是增加了“最近使用的令牌”第一个位置（特殊场景）
                    var sectionKey = sections[0];
                    // When the recent-use section holds exactly two keys, the second key receives
                    // the value; in every other case the first key does.
                    if (section == "最近使用的令牌" && sections.Count == 2)
                    {
                        sectionKey = sections[1];
                    }
                    bool isAdd = true;
                    
                    // The whole addValue is searched as a substring of the first key's value; this
                    // check uses sections[0] even when sectionKey is the second key.
                    if (!inifile.ReadString(section, sections[0], "").Contains(addValue))
                    {
                        var valuestr = inifile.ReadString(section, sectionKey, "");
                        int length = valuestr.Length;
                        // Compares each single character of the target value with addValue, so
                        // this scan can only find a match when addValue is one character long.
                        for (int i = 0; i < length; i++)
                        {
                            if (Convert.ToString(valuestr[i]) == addValue)
                            {
                                isAdd = false;
                                break;
                            }
                        }

                        if (isAdd)
                        {
                            // Keeps the stored value near 60 characters: at 59 characters the new
                            // one is appended to reach 60; at 60 the oldest, leftmost character is
                            // dropped and the new one appended, staying at 60.
                            if (length < 60)
                            {
                                valuestr = valuestr + addValue;
                            }
                            else
                            {
                                valuestr = valuestr.Substring(1) + addValue;
                            }

                            // 记录最近使用值
                            inifile.WriteString(section, sectionKey, valuestr);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// 创建表格适配数据
        /// </summary>
        /// <param name="inifile"></param>
        /// <param name="section"></param>
        private void CreateDataTable(IniFile inifile,string section)
        {
            // Key names of the section; each key's value starts its own run of rows, so characters
            // from different keys never share a row.
            var strlist = inifile.ReadSection(section);
            List<SpecialCharModel> dsp = new List<SpecialCharModel>();
            foreach (var key in strlist)
            {
                string value = inifile.ReadString(section, key, "");
                int rowcount;
                // Ceiling division into rows of 20: a 45-character value gives 3 rows, 40 gives 2,
                // and an empty value gives none.
                if (value.Length % 20 == 0)
                {
                    rowcount = value.Length / 20;
                }
                else
                {
                    rowcount = value.Length / 20 + 1;
                }

                for (int i = 0; i < rowcount; i++)
                {
                    SpecialCharModel t = new SpecialCharModel();
                    // Every row but the last is full, so indexes i*20 to i*20+19 all exist; each
                    // char becomes a one-character string.
                    if (i < rowcount - 1)
                    {
                        t.Field0 = Convert.ToString(value[i * 20]);
                        t.Field1 = Convert.ToString(value[i * 20 + 1]);
                        t.Field2 = Convert.ToString(value[i * 20 + 2]);
                        t.Field3 = Convert.ToString(value[i * 20 + 3]);
                        t.Field4 = Convert.ToString(value[i * 20 + 4]);
                        t.Field5 = Convert.ToString(value[i * 20 + 5]);
                        t.Field6 = Convert.ToString(value[i * 20 + 6]);
                        t.Field7 = Convert.ToString(value[i * 20 + 7]);
                        t.Field8 = Convert.ToString(value[i * 20 + 8]);
                        t.Field9 = Convert.ToString(value[i * 20 + 9]);
                        t.Field10 = Convert.ToString(value[i * 20 + 10]);
                        t.Field11 = Convert.ToString(value[i * 20 + 11]);
                        t.Field12 = Convert.ToString(value[i * 20 + 12]);
                        t.Field13 = Convert.ToString(value[i * 20 + 13]);
                        t.Field14 = Convert.ToString(value[i * 20 + 14]);
                        t.Field15 = Convert.ToString(value[i * 20 + 15]);
                        t.Field16 = Convert.ToString(value[i * 20 + 16]);
                        t.Field17 = Convert.ToString(value[i * 20 + 17]);
                        t.Field18 = Convert.ToString(value[i * 20 + 18]);
                        t.Field19 = Convert.ToString(value[i * 20 + 19]);
                    }
                    else
                    {
                        // The last row takes only the remaining characters and places each one by
                        // j % 20. For 45 characters, j runs from 40 to 44 and fills Field0 to
                        // Field4, leaving Field5 to Field19 unset.
                        for (int j = i * 20; j < value.Length; j++)
                        {
                            if (j % 20 == 0)
                            {
                                t.Field0 = Convert.ToString(value[j]);
                            }
                            else if (j % 20 == 1)
                            {
                                t.Field1 = Convert.ToString(value[j]);
                            }
                            else if (j % 20 == 2)
                            {
                                t.Field2 = Convert.ToString(value[j]);
                            }
                            else if (j % 20 == 3)
                            {
                                t.Field3 = Convert.ToString(value[j]);
                            }
                            else if (j % 20 == 4)
                            {
                                t.Field4 = Convert.ToString(value[j]);
                            }
                            else if (j % 20 == 5)
                            {
                                t.Field5 = Convert.ToString(value[j]);
                            }
                            else if (j % 20 == 6)
                            {
                                t.Field6 = Convert.ToString(value[j]);
                            }
                            else if (j % 20 == 7)
                            {
                                t.Field7 = Convert.ToString(value[j]);
                            }
                            else if (j % 20 == 8)
                            {
                                t.Field8 = Convert.ToString(value[j]);
                            }
                            else if (j % 20 == 9)
                            {
                                t.Field9 = Convert.ToString(value[j]);
                            }


                            // This second chain covers positions 10 to 19; together with the first
                            // chain, exactly one field is set per character.
                            if (j % 20 == 10)
                            {
                                t.Field10 = Convert.ToString(value[j]);
                            }
                            else if (j % 20 == 11)
                            {
                                t.Field11 = Convert.ToString(value[j]);
                            }
                            else if (j % 20 == 12)
                            {
                                t.Field12 = Convert.ToString(value[j]);
                            }
                            else if (j % 20 == 13)
                            {
                                t.Field13 = Convert.ToString(value[j]);
                            }
                            else if (j % 20 == 14)
                            {
                                t.Field14 = Convert.ToString(value[j]);
                            }
                            else if (j % 20 == 15)
                            {
                                t.Field15 = Convert.ToString(value[j]);
                            }
                            else if (j % 20 == 16)
                            {
                                t.Field16 = Convert.ToString(value[j]);
                            }
                            else if (j % 20 == 17)
                            {
                                t.Field17 = Convert.ToString(value[j]);
                            }
                            else if (j % 20 == 18)
                            {
                                t.Field18 = Convert.ToString(value[j]);
                            }
                            else if (j % 20 == 19)
                            {
                                t.Field19 = Convert.ToString(value[j]);
                            }
                        }
                    }

                    dsp.Add(t);
                }
            }

            // Only the first build for a section name is kept; a later section of the same name is
            // built but not cached.
            if (!_tableViewDictionary.ContainsKey(section))
            {
                _tableViewDictionary.Add(section, dsp);
            }

            // Shows the recent-use grid at load, matching CurrentItemsSource being set to the
            // first group, which is the recent-use group.
            if (section == "最近使用的令牌")
            {
                GridItemsSource = dsp;
            }
        }
    }
}

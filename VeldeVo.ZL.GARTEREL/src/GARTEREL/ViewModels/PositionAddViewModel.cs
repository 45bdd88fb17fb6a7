/*
 * Adds a position type and a position node under it, and any threshold entries attached to the
 * node, from the values entered in an add dialog. LoadPositionTypeList fills the type drop-down,
 * and a change of type through TypeNameChanged reloads the matching node names. AddPositionCommand
 * looks up the type by name or creates it, then looks up or creates the node, and then writes the
 * AddContent entries for that node. PositionNodeId and PositionNodeParentId keep the ids from the
 * last attempt. DialogResultValue turns true only when the whole chain succeeds, and false on
 * cancel.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using DevExpress.Xpf.Editors;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using VeldeVo.ZL.DBSqlite.DbContexts.System;
using VeldeVo.ZL.Entity.Entities.System;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.Service;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public class PositionAddViewModel : ViewModelBase
    {
        /// <summary>
        /// TypeId stamped onto newly created type rows in DoAddPosition.
        /// </summary>
        private int _positionTypeTypeId = 1;
        /// <summary>
        /// TypeId stamped onto newly created node rows in DoAddPosition.
        /// </summary>
        private int _positionNodeTypeId = 2;
        /// <summary>
        /// Id of the node used by the last add attempt; -1 means none was resolved.
        /// </summary>
        public int PositionNodeId { get; set; }

        /// <summary>
        /// Id of the type that owns that node; -1 when the attempt stopped before a type was found
        /// or created.
        /// </summary>
        public int PositionNodeParentId { get; set; }

        /// <summary>
        /// Stays null until the dialog is confirmed by a successful add (true) or cancelled
        /// (false).
        /// </summary>
        private bool? _dialogResult = null;

        /// <summary>
        /// 新增职位时，初始的职位列表
        /// </summary>
        public ObservableCollection<string> AddContent { get; set; }

        private ObservableCollection<string> _positionTypeList;
        public ObservableCollection<string> PositionTypeList
        {
            get
            {
                return _positionTypeList;
            }
            set
            {
                // MvvmLight Set stores the value and raises PropertyChanged only when the
                // reference changes, so replacing the whole collection refreshes the bound list.
                Set(() => PositionTypeList, ref _positionTypeList, value);
            }
        }

        private ObservableCollection<string> _positionNodeList;
        public ObservableCollection<string> PositionNodeList
        {
            get
            {
                return _positionNodeList;
            }
            set
            {
                Set(() => PositionNodeList, ref _positionNodeList, value);
            }
        }

        /// <summary>
        /// 职位类型名称
        /// </summary>
        private string _positionTypeName;

        public string PositionTypeName
        {
            get
            {
                return _positionTypeName;
            }
            set
            {
                Set(() => PositionTypeName, ref _positionTypeName, value);
            }
        }

        /// <summary>
        /// 职位节点名称
        /// </summary>
        private string _positionNodeName;

        public string PositionNodeName
        {
            get
            {
                return _positionNodeName;
            }
            set
            {
                Set(() => PositionNodeName, ref _positionNodeName, value);
            }
        }

        public bool? DialogResultValue
        {
            get { return _dialogResult; }
            set
            {
                Set(() => DialogResultValue, ref _dialogResult, value);
            }
        }

        public ICommand TypeNameChanged { get; set; }

        public ICommand AddPositionCommand { get; set; }

        public ICommand CancelCommand { get; set; }

        /// <summary>
        /// Both ids start at -1 so a caller can tell that nothing has been saved yet.
        /// </summary>
        public PositionAddViewModel()
        {
            PositionNodeId = -1;
            PositionNodeParentId = -1;

            #region 命令实例化

            // Takes the editor's change event arguments so the newly chosen type name can be read
            // from NewValue.
            TypeNameChanged = new RelayCommand<EditValueChangedEventArgs>(DoTypeNameChanged);
            AddPositionCommand = new RelayCommand(DoAddPositionCommand);
            CancelCommand = new RelayCommand(Cancel);

            #endregion 命令实例化
        }

        /// <summary>
        /// 下拉框中的值变化之后，获取相应的职位节点列表
        /// </summary>
        /// <param name="obj"></param>
        private void DoTypeNameChanged(EditValueChangedEventArgs obj)
        {
            // A null event or a null value passes null through, which leaves the node list empty.
            LoadPositionNodeList(obj?.NewValue?.ToString());
        }

        /// <summary>
        /// 下载初始化职位列表
        /// </summary>
        public void LoadPositionTypeList()
        {
            // A new collection is built on each call, so repeated loads do not duplicate entries.
            PositionTypeList = new ObservableCollection<string>();
            ISystemPositionTypeMge mge = SystemDbContextFactory.UserInstance.SystemPositionTypeMge;
            // The always-true filter returns every stored type, and only the names are kept for
            // the drop-down.
            foreach (DbSystemPositionType positionType in mge.Get(pt => true))
            {
                PositionTypeList.Add(positionType.NodeName);
            }
        }

        private void LoadPositionNodeList(string newPositionTypeName)
        {
            PositionNodeList = new ObservableCollection<string>();
            // An empty or missing type name, or a name with no stored type, leaves the newly
            // created node list empty.
            if (!string.IsNullOrEmpty(newPositionTypeName))
            {
                DbSystemPositionType pt = SystemDbContextFactory.UserInstance.SystemPositionTypeMge.Get(n => n.NodeName == newPositionTypeName)?.FirstOrDefault();
                if (pt != null)
                {
                    foreach (var positionType in SystemDbContextFactory.UserInstance.SystemPositionNodeMge.Get(n => n.PositionTypeId == pt.Id))
                    {
                        PositionNodeList.Add(positionType.NodeName);
                    }
                }
            }
        }

        private void DoAddPositionCommand()
        {
            if (DoAddPosition())
            {
                DialogResultValue = true;
            }
        }

        /// <summary>
        /// Returns true only after the type, the node and the threshold entries are all written. On
        /// any failure it shows a message box and returns false.
        /// </summary>
        private bool DoAddPosition()
        {
            // The ids are reset on each attempt so values from an earlier attempt do not remain
            // after a failure.
            PositionNodeId = -1;
            PositionNodeParentId = -1;

            bool result = false;
            if (!string.IsNullOrEmpty(PositionTypeName) && !string.IsNullOrEmpty(PositionNodeName))
            {
                // Only the first type with a matching name is used if names repeat.
                DbSystemPositionType pt = SystemDbContextFactory.UserInstance.SystemPositionTypeMge.Get(pattr => pattr.NodeName == PositionTypeName)?.FirstOrDefault();

                if (pt != null)
                {
                    PositionNodeParentId = pt.Id;
                    // A node matches only when both its name and its owning type match, so the
                    // same node name can exist under different types.
                    DbSystemPositionNode node = SystemDbContextFactory.UserInstance.SystemPositionNodeMge.Get(n => n.NodeName == PositionNodeName && n.PositionTypeId == pt.Id)?.FirstOrDefault();
                    if (node == null)
                    {
                        node = new DbSystemPositionNode();
                        // The new id is one past the current maximum; for example, a maximum of 7
                        // gives 8.
                        node.Id = SystemDbContextFactory.UserInstance.SystemPositionNodeMge.GetMaxId() + 1;
                        node.NodeName = PositionNodeName;
                        // OrderId counts within the owning type, so the node goes after that
                        // type's last node.
                        node.OrderId = SystemDbContextFactory.UserInstance.SystemPositionNodeMge.GetMaxOrderId(pt.Id) + 1;
                        node.PositionTypeId = pt.Id;
                        node.TypeId = _positionNodeTypeId;

                        // The id returned by Add, not the one assigned above, becomes
                        // PositionNodeId and is passed on to the store step.
                        PositionNodeId = SystemDbContextFactory.UserInstance.SystemPositionNodeMge.Add(node);

                        result = AddPositionStore(PositionNodeId);
                    }
                    else
                    {
                        // An existing node is reused, and its threshold entries are still written.
                        PositionNodeId = node.Id;

                        result = AddPositionStore(PositionNodeId);
                    }
                }
                else
                {
                    pt = new DbSystemPositionType();
                    pt.Id = SystemDbContextFactory.UserInstance.SystemPositionTypeMge.GetMaxId() + 1;
                    pt.OrderId = SystemDbContextFactory.UserInstance.SystemPositionTypeMge.GetMaxOrderId() + 1;
                    pt.NodeName = PositionTypeName;
                    pt.TypeId = _positionTypeTypeId;

                    // Add returns the new type's id. Zero or less is treated as failure, so no
                    // node is created and result stays false.
                    var i = SystemDbContextFactory.UserInstance.SystemPositionTypeMge.Add(pt);
                    if (i > 0)
                    {
                        PositionNodeParentId = i;

                        DbSystemPositionNode node = new DbSystemPositionNode();
                        node.Id = SystemDbContextFactory.UserInstance.SystemPositionNodeMge.GetMaxId() + 1;
                        node.NodeName = PositionNodeName;
                        node.OrderId = SystemDbContextFactory.UserInstance.SystemPositionNodeMge.GetMaxOrderId(i) + 1;
                        node.PositionTypeId = i;
                        node.TypeId = _positionNodeTypeId;

                        PositionNodeId = SystemDbContextFactory.UserInstance.SystemPositionNodeMge.Add(node);

                        result = AddPositionStore(PositionNodeId);
                    }
                }

                // Any false result from the branches above leads to one shared failure message.
                if (!result)
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.OK, "添加数据失败！");
                }
            }
            else
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.OK, "职位名称和节点名称不能为空！");
            }
            return result;
        }

        /// <summary>
        /// 如果职位节点信息中填写了职业门槛信息，则需要将门槛信息存储进库
        /// </summary>
        /// <param name="positionId"></param>
        /// <returns></returns>
        private bool AddPositionStore(int positionId)
        {
            // With AddContent null nothing is written and the call counts as success.
            bool result = false;
            SystemDbContextFactory.UserInstance.SystemPositionStoreMge.Get(s => s.PositionId == positionId);
            if (AddContent != null)
            {
                // Ids continue after the table's current maximum and OrderId restarts at 1 for
                // this position. For example, a maximum of 10 and three entries give ids 11, 12
                // and 13 with OrderIds 1, 2 and 3.
                int id = SystemDbContextFactory.UserInstance.SystemPositionStoreMge.GetMaxId();
                var storeList = new System.Collections.Generic.List<DbSystemPositionStore>();
                for (var i = 0; i < AddContent.Count; i++)
                {
                    DbSystemPositionStore store = new DbSystemPositionStore();
                    store.Id = id + i + 1;
                    store.Content = AddContent[i];
                    store.PositionId = positionId;
                    store.OrderId = i + 1;
                    storeList.Add(store);
                }

                // Any non-negative return counts as success, including zero when AddContent was
                // empty.
                if (SystemDbContextFactory.UserInstance.SystemPositionStoreMge.AddRange(storeList.ToArray()) >= 0)
                {
                    result = true;
                }
            }
            else
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// 添加窗口取消按钮的事件
        /// </summary>
        private void Cancel()
        {
            // False signals a cancelled dialog, unlike the null initial value.
            DialogResultValue = false;
        }
    }
}

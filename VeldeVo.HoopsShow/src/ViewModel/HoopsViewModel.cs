/*
 * Drives a model view through the IHoopsContainer and IHoopsView interfaces. It builds the
 * right-click menu, highlights search results and starts component loading. HoopsBaseViewModel
 * calls the overridden hooks. After either a cache load or a full load, the context menu is
 * rebuilt from the base's menu flags. A cache load also filters which entities are shown first.
 */
using VeldeVo.TORMEZO.HoopsShow.Interface;
using VeldeVo.TORMEZO.HoopsShow.Enums;
using System;
using System.Collections.Generic;

namespace VeldeVo.TORMEZO.HoopsShow.ViewModel
{
    /// <summary>
    /// DevExpress generates a runtime subclass of this POCO view model. Create builds instances
    /// through ViewModelSource so that generated behaviour is present.
    /// </summary>
    [DevExpress.Mvvm.DataAnnotations.POCOViewModel]
    public class HoopsViewModel : HoopsBaseViewModel
    {
        public static HoopsViewModel Create()
        {
            return DevExpress.Mvvm.POCO.ViewModelSource.Create(() => new HoopsViewModel());
        }
        /// <summary>
        /// 加载命令类型判断
        /// </summary>
        public LoadCommandType CommandType { get; set; } = LoadCommandType.Other;

        /// <summary>
        /// 设置右键菜单
        /// </summary>
        public void SetHoopsContextMenu()
        {
            // Items are added as (id, label) pairs in the order cost, documents, properties, QR
            // code. The menu order follows this list, not the ids, and the view receives an empty
            // list when no flag is set.
            List<Tuple<int, string>> menus = new List<Tuple<int, string>>();
            if (ShowCostMenu)
            {
                menus.Add(new Tuple<int, string>(3, "造价"));
            }
            if (ShowDatumMenu)
            {
                menus.Add(new Tuple<int, string>(2, "资料"));
            }
            if (ShowPropertyMenu)
            {
                menus.Add(new Tuple<int, string>(1, "属性"));
            }
            if (ShowQrCodeMenu)
            {
                menus.Add(new Tuple<int, string>(4, "二维码"));
            }
            (_view as IHoopsContainer).SetContextMenu(menus);
        }

        /// <summary>
        /// 构件搜索时设置构件高亮选中
        /// </summary>
        /// <param name="handles"></param>
        /// <param name="floorShowid"></param>
        public void SetComEntHighLight(List<string> handles, int floorShowid)
        {
            // The service turns the searched handles for the given floor into handles to
            // highlight. A null result leaves the current view highlight unchanged.
            var highlightHandles = _service.GetComEntHighLight(handles, floorShowid);
            if (highlightHandles != null)
            {
                (_view as IHoopsContainer).SetHighLight(highlightHandles);
            }
        }

        /// <summary>
        /// 缓存加载之后的操作
        /// </summary>
        protected override void AfterCacheLoad()
        {
            base.AfterCacheLoad();
            // Entity filtering runs before the menu is set, and only on the cache path.
            FilterHoopsEntShow();
            SetHoopsContextMenu();
        }

        protected override void AfterLoad()
        {
            base.AfterLoad();
            SetHoopsContextMenu();
        }
        public virtual void SwitchProject(object args)
        {
            (_view as IHoopsView).SwitchProject(CurSubProjectItem.ItemID);
        }
        /// <summary>
        /// 具体的加载操作
        /// </summary>
        protected override void LoadComponent()
        {
            switch (_loadMethodType)
            {
                case (int)WebViewLoadMethodType.外网文件:
                    // An external file that needs preprocessing is loaded as a 编译后的包文件 package
                    // instead, so the view gets a different load method from _loadMethodType.
                    if (_isNeedPreProcess)//需要预处理
                    {

                        (_view as IHoopsContainer).LoadComponent((int)CommandType, (int)ContainerLoadMethodType.编译后的包文件, _FloorMark, _floorid, _ver.Value, _modelDbPath);
                    }
                    else
                    {
                        (_view as IHoopsContainer).LoadComponent((int)CommandType, _loadMethodType, _FloorMark, _floorid, _ver.Value, _modelDbPath);
                    }
                    break;
                case (int)WebViewLoadMethodType.本地文件:
                    (_view as IHoopsContainer).LoadComponent((int)CommandType, _loadMethodType, _FloorMark, _floorid, _ver.Value, _modelDbPath);
                    break;
                // The 网络访问 and 编译后的包文件 types start no load from here.
                case (int)WebViewLoadMethodType.网络访问:
                    break;
                case (int)WebViewLoadMethodType.编译后的包文件:
                    break;
            }
        }
    }
}

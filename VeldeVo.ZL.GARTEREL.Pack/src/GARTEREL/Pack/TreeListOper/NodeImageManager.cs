/*
 * Caches one image per project tree node type, read once from the system database's node type
 * table and then looked up by type ID. Initialize must run before GetNodeImageSource, which
 * returns null for any type that was not loaded. The singleton instance holds both the cache and
 * the loaded flag.
 */
using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using VeldeVo.SecDev.Cache;
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.DBSqlite.DbContexts.System;
using VeldeVo.ZL.Service;

namespace VeldeVo.ZL.GARTEREL.Pack.TreeListOper
{
    /// <summary>
    /// 项目树节点图标
    /// </summary>
    public class NodeImageManager
    {
        private readonly IPmCache _cache;

        private static NodeImageManager _instance;

        public static NodeImageManager Instance
        {
            get
            {
                lock (Lock)
                {
                    if (_instance == null)
                    {
                        _instance = new NodeImageManager();
                    }
                }
                return _instance;
            }
        }

        private static readonly object Lock = new object();

        private NodeImageManager()
        {
            _cache = new PmCacheHelper();
        }

        private bool _inited = false;

        /// <summary>
        /// 初始化内存缓存
        /// </summary>
        private void LoadFromDataBase()
        {
            // Later calls return at once, so node types added to the database after the first load
            // are not picked up.
            if (_inited)
            {
                return;
            }

            ISystemNodeTypeMge mge = SystemDbContextFactory.Instance.NodeTypeMge;
            // The predicate accepts every row, so each stored node type gets an image.
            var nodes = mge.Get(p => true);
            foreach (var node in nodes)
            {
                string key = GetKey(node.TypeId);
                ImageSource img = CreateNodeImage(node.Ico);
                _cache.AddInstanceCacheItem(img, key);
            }
            _inited = true;
        }

        private ImageSource CreateNodeImage(string ico)
        {
            try
            {
                // Ico is taken as a resource path inside the application and is prefixed with the
                // application pack URI root.
                return new BitmapImage(new Uri(string.Format(@"pack://application:,,,/{0}", ico)));
            }
            catch (Exception e)
            {
                // A failure is logged and replaced by a fixed empty image, so one bad Ico value
                // does not stop the loading loop.
                PmLogFactory.Instance.Fatal(e.Message, e);
                return new BitmapImage(new Uri(@"pack://application:,,,/VeldeVo.ZL.GARTEREL.Res;component/Images/Project/Empty.png"));
            }
        }

        /// <summary>
        /// 初始化图标
        /// </summary>
        public static void Initialize()
        {
            Instance.LoadFromDataBase();
        }

        private string GetKey(int typeId)
        {
            // Type 5 gives the key nodeImage_5.
            return string.Format("{0}_{1}", @"nodeImage", typeId);
        }

        /// <summary>
        /// 根据节点识别标识获取节点图标对象
        /// </summary>
        /// <param name="typeId"></param>
        /// <returns></returns>
        public ImageSource GetNodeImageSource(int typeId)
        {
            string key = GetKey(typeId);
            var value = _cache.Get(key);
            return value as ImageSource;
        }
    }
}

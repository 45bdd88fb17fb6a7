/*
 * Keeps the software's product, contact and service-address settings as key/value rows in the
 * system SQLite store and serves them as one shared object, reached through
 * ConfigurationManager.SoftInfomation. On first access the private constructor reads every row
 * once into cached fields. Getters return only those cached strings, so changes made to the table
 * from elsewhere afterwards are not seen. Each setter updates its field and then writes the same
 * key back through Set, which inserts a row when the key is missing. The key string in each setter
 * must match the one used in Initialization, or a saved value will not be loaded again.
 */
using System.Collections.Generic;
using System.Linq;
using VeldeVo.ZL.DBSqlite.DbContexts.System;
using VeldeVo.ZL.Entity.Entities.System;

namespace VeldeVo.ZL.Service.Configuration
{
    class DbConfiguration: ISoftInfomation
    {
        /// <summary>
        /// Created once by Instance; Lock guards only that creation, not the setters or Set.
        /// </summary>
        private static DbConfiguration _instance = null;
        private static readonly object Lock = new object();

        #region 配置文件字段

        private string _softName;
        private string _softId;
        private string _softVersion;
        private string _copyRights;
        private string _licenseWarning;
        private string _telephone;
        private string _address;
        private string _homePage;
        private string _companyName;
        private string _supportUrl;
        private string _studyVideoUrl;
        private string _areaId;
        private string _secretUrl;
        private string _cloudUrl;
        private string _cloudApiGroup;
        private string _cloudAesIv;
        private string _softStartUrl;
        private string _barometerUrl;
        private string _showNewsUrl;

        #endregion

        #region 操作

        /// <summary>
        /// Returns the value stored under key, or an empty string when the dictionary is null or
        /// lacks the key. Every cached field is therefore non-null after loading unless a row
        /// itself holds null.
        /// </summary>
        private string Get(string key, Dictionary<string, string> dictionary)
        {
            return dictionary == null
                ? string.Empty
                : dictionary.ContainsKey(key) ? dictionary[key] : string.Empty;
        }

        /// <summary>
        /// Persists one setting: it finds the first row whose Key equals key and updates its Value,
        /// or adds a new row when none exists.
        /// </summary>
        private void Set(string key, string value)
        {
            // If several rows share the key, only the first one returned is changed.
            var item = SystemDbContextFactory.Instance.SystemSoftInfoMge.Get(x => x.Key == key).FirstOrDefault();

            if (item == null)
            {
                // A new row takes the current maximum Id plus one; for example, with rows numbered
                // up to 18 the new row gets Id 19.
                item = new DbSystemSoftInfo
                {
                    Id = SystemDbContextFactory.Instance.SystemSoftInfoMge.GetMaxId() + 1,
                    Key = key,
                    Value = value
                };
                SystemDbContextFactory.Instance.SystemSoftInfoMge.Add(item);
            }
            else
            {
                // The existing row keeps its Id; only Value changes before Update writes it back.
                item.Value = value;
                SystemDbContextFactory.Instance.SystemSoftInfoMge.Update(item);
            }
        }

        /// <summary>
        /// Loads the whole table into a dictionary first, so the store is queried once rather than
        /// once per setting, then copies each known key into its field.
        /// </summary>
        private void Initialization()
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            // The predicate x => true selects every row, including keys this class never reads;
            // those are loaded and then ignored.
            foreach (var item in SystemDbContextFactory.Instance.SystemSoftInfoMge.Get(x => true))
            {
                // Dictionary.Add throws on a repeated key, so two rows with the same Key make the
                // load fail, and with it the first Instance access.
                dictionary.Add(item.Key, item.Value);
            }

            // Missing keys become empty strings through Get; for example, a table without a
            // CloudAesIv row leaves CloudAesIv as an empty string rather than null.
            _softName = Get("SoftName", dictionary);
            _softId = Get("SoftId", dictionary);
            _softVersion = Get("SoftVersion", dictionary);
            _copyRights = Get("CopyRights", dictionary);
            _licenseWarning = Get("LicenseWarning", dictionary);
            _telephone = Get("Telephone", dictionary);
            _address = Get("Address", dictionary);
            _homePage = Get("HomePage", dictionary);
            _companyName = Get("CompanyName", dictionary);
            _supportUrl = Get("SupportUrl", dictionary);
            _studyVideoUrl = Get("StudyVideoUrl", dictionary);
            _areaId = Get("AreaId", dictionary);
            _secretUrl = Get("SecretUrl", dictionary);
            _cloudUrl = Get("CloudUrl", dictionary);
            _cloudApiGroup = Get("CloudApiGroup", dictionary);
            _cloudAesIv = Get("CloudAesIv", dictionary);
            _softStartUrl = Get("SoftStartUrl", dictionary);
            _barometerUrl = Get("BarometerUrl", dictionary);
            _showNewsUrl = Get("ShowNewsUrl", dictionary);
            dictionary = null;
        }

        #endregion

        /// <summary>
        /// Private, so Instance is the only way to obtain the object; building it reads the
        /// database immediately.
        /// </summary>
        private DbConfiguration()
        {
            Initialization();
        }

        /// <summary>
        /// 获取 DbConfiguration 类的单例
        /// </summary>
        public static DbConfiguration Instance
        {
            get
            {
                // Double-checked creation: the outer test skips the lock on the common path, and
                // the inner test inside the lock stops a thread that waited on it from building a
                // second instance and reloading the table.
                if (_instance == null)
                {
                    lock (Lock)
                    {
                        if (_instance == null)
                        {
                            _instance = new DbConfiguration();
                        }
                    }
                }
                return _instance;
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// <para>软件名称</para>
        /// <para>Software Name</para>
        /// </summary>
        public string SoftName
        {
            get { return _softName; }
            // The cached field is assigned before Set writes to the store, so if that write
            // throws, the getter already returns the new value.
            set
            {
                _softName = value;
                // Every setter follows this pattern, and each call goes to the database, so
                // setting the same value twice writes it twice.
                Set("SoftName", value);
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// 软件全局唯一ID
        /// </summary>
        public string SoftId
        {
            get { return _softId; }
            set
            {
                _softId = value;
                Set("SoftId", value);
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// 软件版本
        /// </summary>
        public string SoftVersion
        {
            get { return _softVersion; }
            set
            {
                _softVersion = value;
                Set("SoftVersion", value);
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// 版权信息
        /// </summary>
        public string CopyRights
        {
            get { return _copyRights; }
            set
            {
                _copyRights = value;
                Set("CopyRights", value);
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// 授权需求
        /// </summary>
        public string LicenseWarning
        {
            get { return _licenseWarning; }
            set
            {
                _licenseWarning = value;
                Set("LicenseWarning", value);
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// 联系电话
        /// </summary>
        public string Telephone
        {
            get { return _telephone; }
            set
            {
                _telephone = value;
                Set("Telephone", value);
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// 地址
        /// </summary>
        public string Address
        {
            get { return _address; }
            set
            {
                _address = value;
                Set("Address", value);
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// 主页
        /// </summary>
        public string HomePage
        {
            get { return _homePage; }
            set
            {
                _homePage = value;
                Set("HomePage", value);
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// 公司名称
        /// </summary>
        public string CompanyName
        {
            get { return _companyName; }
            set
            {
                _companyName = value;
                Set("CompanyName", value);
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// 支持网站
        /// </summary>
        public string SupportUrl
        {
            get { return _supportUrl; }
            set
            {
                _supportUrl = value;
                Set("SupportUrl", value);
            }
        }

        /// <summary>
        /// 学习视频网站
        /// </summary>
        public string StudyVideoUrl
        {
            get { return _studyVideoUrl; }
            set
            {
                _studyVideoUrl = value;
                Set("StudyVideoUrl", value);
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// 地区ID
        /// </summary>
        public string AreaId
        {
            get { return _areaId; }
            set
            {
                _areaId = value;
                Set("AreaId", value);
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// 密钥提取地址
        /// </summary>
        public string SecretUrl
        {
            get { return _secretUrl; }
            set
            {
                _secretUrl = value;
                Set("SecretUrl", value);
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// 雲服务器域名
        /// </summary>
        public string CloudUrl
        {
            get { return _cloudUrl; }
            set
            {
                _cloudUrl = value;
                Set("CloudUrl", value);
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// 雲服务器Api群组
        /// </summary>
        public string CloudApiGroup
        {
            get { return _cloudApiGroup; }
            set
            {
                _cloudApiGroup = value;
                Set("CloudApiGroup", value);
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// 云服务报文AES偏移向量
        /// </summary>
        public string CloudAesIv
        {
            get { return _cloudAesIv; }
            set
            {
                _cloudAesIv = value;
                Set("CloudAesIv", value);
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// 软件启动地址
        /// </summary>
        public string SoftStartUrl
        {
            get { return _softStartUrl; }
            set
            {
                _softStartUrl = value;
                Set("SoftStartUrl", value);
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// 进度查询地址
        /// </summary>
        public string BarometerUrl
        {
            get { return _barometerUrl; }
            set
            {
                _barometerUrl = value;
                Set("BarometerUrl", value);
            }
        }

        /// <summary>
        /// Persisted and loaded under the ShowNewsUrl key, the same string Initialization reads.
        /// </summary>
        public string ShowNewsUrl
        {
            get { return _showNewsUrl; }
            set
            {
                _showNewsUrl = value;
                Set("ShowNewsUrl", value);
            }
        }
    }
}

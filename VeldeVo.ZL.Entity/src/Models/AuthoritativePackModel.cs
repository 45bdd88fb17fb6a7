/*
 * Describes one library pack offered for selection and download: the pack's id, name and guid, the
 * area and spec it belongs to (each as id, name and code), a count, selection, download and
 * authorization state, version, software and download address. Every setter stores its value
 * through the Set inherited via PackFileModel. Nothing here ties the fields together, so AreaId,
 * AreaName and AreaCode are assigned one by one and can disagree if a caller updates only one of
 * them.
 */
using System;
using System.Xml.Serialization;

namespace VeldeVo.ZL.Entity.Models
{
    /// <summary>
    /// 权属库数据模型
    /// </summary>
    public class AuthoritativePackModel : PackFileModel
    {
        private string _packId;
        /// <summary>
        /// 库包ID
        /// </summary>
        public string PackId
        {
            get { return _packId; }
            set { Set(ref _packId, value); }
        }
        private int _areaId;
        /// <summary>
        /// 地区ID
        /// </summary>
        public int AreaId
        {
            get { return _areaId; }
            set { Set(ref _areaId, value); }
        }
        private int _specId;
        /// <summary>
        /// 规范ID
        /// </summary>
        public int SpecId
        {
            get { return _specId; }
            set { Set(ref _specId, value); }
        }
        /// <summary>
        /// Kept as a string, so the total is whatever text was supplied and needs parsing before
        /// any arithmetic.
        /// </summary>
        private string _numberCount;
        /// <summary>
        /// 定额总数
        /// </summary>
        public string NumberCount
        {
            get { return _numberCount; }
            set { Set(ref _numberCount, value); }
        }
        private string _packName;
        /// <summary>
        /// 库名称
        /// </summary>
        public string PackName
        {
            get { return _packName; }
            set { Set(ref _packName, value); }
        }
        /// <summary>
        /// Selection is stored on each item, so a list of packs carries its own checked state with
        /// no separate selection collection.
        /// </summary>
        private bool _selected;
        /// <summary>
        /// 是否选择
        /// </summary>
        public bool Selected
        {
            get { return _selected; }
            set { Set(ref _selected, value); }
        }

        private string _areaName;
        /// <summary>
        /// 地区名称
        /// </summary>
        public string AreaName
        {
            get { return _areaName; }
            set { Set(ref _areaName, value); }
        }

        private string _areaCode;
        /// <summary>
        /// 地区编号
        /// </summary>
        public string AreaCode
        {
            get { return _areaCode; }
            set { Set(ref _areaCode, value); }
        }

        /// <summary>
        /// SpecId, SpecName and SpecCode are independent fields with no lookup between them, the
        /// same as the area trio.
        /// </summary>
        private string _specName;
        /// <summary>
        /// 规范名称
        /// </summary>
        public string SpecName
        {
            get { return _specName; }
            set { Set(ref _specName, value); }
        }

        private string _specCode;
        /// <summary>
        /// 规范标识
        /// </summary>
        public string SpecCode
        {
            get { return _specCode; }
            set { Set(ref _specCode, value); }
        }

        /// <summary>
        /// An int, unlike the bool Authorized below; this class gives no meaning to particular
        /// values.
        /// </summary>
        private int _downloaded;
        /// <summary>
        /// 已下载
        /// </summary>
        public int Downloaded
        {
            get { return _downloaded; }
            set { Set(ref _downloaded, value); }
        }
        private bool _authorized;
        /// <summary>
        /// 已授权
        /// </summary>
        public bool Authorized
        {
            get { return _authorized; }
            set { Set(ref _authorized, value); }
        }

        /// <summary>
        /// Stored as text, so ordering versions means parsing it; plain string comparison only
        /// works if every value shares one format.
        /// </summary>
        private string _version;
        /// <summary>
        /// 版本时间
        /// </summary>
        public string Version
        {
            get { return _version; }
            set { Set(ref _version, value); }
        }

        private int _softId;
        /// <summary>
        /// 软件ID
        /// </summary>
        public int SoftId
        {
            get { return _softId; }
            set { Set(ref _softId, value); }
        }

        private string _softName;
        /// <summary>
        /// 软件名称
        /// </summary>
        public string SoftName
        {
            get { return _softName; }
            set { Set(ref _softName, value); }
        }

        private string _packGuid;
        /// <summary>
        /// 包标识
        /// </summary>
        public string PackGuid
        {
            get { return _packGuid; }
            set { Set(ref _packGuid, value); }
        }

        /// <summary>
        /// Only stored; nothing here checks it or builds it from PackGuid or PackId.
        /// </summary>
        private string _url;
        /// <summary>
        /// 包下载地址
        /// </summary>
        public string Url
        {
            get { return _url; }
            set { Set(ref _url, value); }
        }
    }
}

/*
 * Exposes the key and token strings of the Authorize configuration section on top of the base
 * configuration helper, and makes the stored paths usable as soon as an instance exists. The
 * constructor hands the file name to the base class first, then calls Complate. Complate refreshes
 * the file API address from the login server URL and rewrites every relative path as an absolute
 * one. Paths that are already rooted are left unchanged.
 */
using VeldeVo.CloudCommon;
using System;


namespace VeldeVo.CloudClient.BLL
{
    /// <summary>
    /// 客户端配置【客户端Main线程globa属性 只在ClieCongfiYaonew里面new 其他地方不要new】 
    /// </summary>
    public sealed class CloudClientConfig:ClientConfigHelper
    {
        /// <summary>
        /// 正版魔方公钥
        /// </summary>
        public string AuthorizePublicKey1 => Config.GetString(AuthorizeSection, "AuthorizePublicKey1", "");

        /// <summary>
        /// 正版魔方私钥
        /// </summary>
        public string AuthorizePrivateKey2 => Config.GetString(AuthorizeSection, "AuthorizePrivateKey2", "");

        /// <summary>
        /// 登录服务器公钥（DER Base64），加密登录信息
        /// </summary>
        public string LoginPublicKey => Config.GetString(AuthorizeSection, "LoginPublicKey", "");

        /// <summary>
        /// 客户端私钥（DER Base64），解密登录服务器的应答
        /// </summary>
        public string LoginPrivateKey => Config.GetString(AuthorizeSection, "LoginPrivateKey", "");

        /// <summary>
        /// 给插件的结果签名用的令牌
        /// </summary>
        public string SignatureToken => Config.GetString(AuthorizeSection, "SignatureToken", "");

        /// <summary>
        /// Section name shared by the five getters above; each getter looks the value up again on
        /// every access instead of caching it.
        /// </summary>
        private const string AuthorizeSection = "Authorize";

        /// <summary>
        /// Runs the base address update first, so the web API URL read on the next line is already
        /// the new one; "fileapi/" is appended with no separator added.
        /// </summary>
        public override void ChangeLoginServerAddress()
        {
            base.ChangeLoginServerAddress();
            //重新设置文件服务器APi地址
            VeldeVo.TorroRel.FileManConfig.FileOperateWebUrl = this.CloudClientWebApiServerUrl + "fileapi/";
        }

        public void Complate()
        {
            // The file API URL is refreshed before the paths, so it is set even when every path is
            // already rooted.
            ChangeLoginServerAddress();
            //拼接缓存目录
            if (!System.IO.Path.IsPathRooted(SerializeDataPath))
                SerializeDataPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SerializeDataPath);
            // CacheRootPath must be made absolute before the seven sub-cache paths below, because
            // they are combined with it; for example "Cache" becomes BaseDirectory\Cache, and a
            // sub path "Model" then becomes BaseDirectory\Cache\Model. A second call changes no
            // path, since all of them are rooted after the first.
            if (!System.IO.Path.IsPathRooted(CacheRootPath))
                CacheRootPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CacheRootPath);
            if (!System.IO.Path.IsPathRooted(DownloadRootPath))
                DownloadRootPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DownloadRootPath);
            if (!System.IO.Path.IsPathRooted(ProjectImageCacheRootPath))
                ProjectImageCacheRootPath = System.IO.Path.Combine(CacheRootPath, ProjectImageCacheRootPath);
            if (!System.IO.Path.IsPathRooted(ModelImageCacheRootPath))
                ModelImageCacheRootPath = System.IO.Path.Combine(CacheRootPath, ModelImageCacheRootPath);
            if (!System.IO.Path.IsPathRooted(CompanyImageCacheRootPath))
                CompanyImageCacheRootPath = System.IO.Path.Combine(CacheRootPath, CompanyImageCacheRootPath);
            if (!System.IO.Path.IsPathRooted(UserImageCacheRootPath))
                UserImageCacheRootPath = System.IO.Path.Combine(CacheRootPath, UserImageCacheRootPath);
            if (!System.IO.Path.IsPathRooted(ProjectCacheRootPath))
                ProjectCacheRootPath = System.IO.Path.Combine(CacheRootPath, ProjectCacheRootPath);
            if (!System.IO.Path.IsPathRooted(ModelCacheRootPath))
                ModelCacheRootPath = System.IO.Path.Combine(CacheRootPath, ModelCacheRootPath);
            if (!System.IO.Path.IsPathRooted(DocumentCacheRootPath))
                DocumentCacheRootPath = System.IO.Path.Combine(CacheRootPath, DocumentCacheRootPath);
        }

        /// <summary>
        /// 魔方客户端配置
        /// </summary>
        /// <param name="strConfigFileName"></param>
        public CloudClientConfig(string strConfigFileName)
            : base(strConfigFileName)
        {
            // Runs after base(strConfigFileName), so the configuration values read by Complate are
            // already available.
            Complate();
        }
    }
}

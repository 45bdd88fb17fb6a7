/*
 * Shows the release history of one cloud template pack. BindTemplateReleaseData clears
 * TemplateReleaseInfoList and fetches the pack's releases. It rewrites each record's
 * Unix-timestamp publishDate as yyyy/MM/dd and its numeric packVersion through ParsePackVersion,
 * then adds it to the list. BindPublishContent then joins the list into one text block exposed as
 * PublishContents. Title is set independently of both.
 */
namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    using System;
    using System.Text;
    using System.Collections.ObjectModel;
    using DevExpress.Mvvm;
    using DevExpress.Mvvm.DataAnnotations;
    using DevExpress.Mvvm.POCO;
    using GalaSoft.MvvmLight.Messaging;
    using VeldeVo.ZL.Entity.Constant;
    using VeldeVo.ZL.IModule.SDK.Model;
    using VeldeVo.ZL.Bussiness;

    [POCOViewModel]
    public class TemplateHistoryViewModel : PMBaseViewModel
    {
        /// <summary>
        /// 发布内容
        /// </summary>
        public string _publishContents;

        /// <summary>
        /// 标题
        /// </summary>
        private string _title;

        /// <summary>
        /// 获取或设置发布内容
        /// </summary>
        public string PublishContents
        {
            get
            {
                return _publishContents;
            }

            set
            {
                Set(ref _publishContents, value, false, "PublishContents");
            }
        }

        /// <summary>
        /// 获取或设置标题
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { Set(ref _title, value, false, "Title"); }
        }

        /// <summary>
        /// 发布历史记录
        /// </summary>
        public ObservableCollection<TemplateReleaseInfo> TemplateReleaseInfoList { get; set; }

        /// <summary>
        /// viewmodle
        /// </summary>
        /// <returns></returns>
        public static TemplateHistoryViewModel Create()
        {
            return ViewModelSource.Create(() => new TemplateHistoryViewModel());
        }

        protected TemplateHistoryViewModel()
        {
            TemplateReleaseInfoList = new ObservableCollection<TemplateReleaseInfo>();
        }

        #region 绑定模板发布历史信息

        /// <summary>
        /// 绑定模板发布历史信息
        /// </summary>
        /// <param name="packId"></param>
        public void BindTemplateReleaseData(string packId)
        {
            // Clearing comes before the packId check, so an empty or null packId leaves an empty
            // list. PublishContents keeps its previous text, because BindPublishContent is not
            // reached.
            TemplateReleaseInfoList.Clear();
            if (string.IsNullOrEmpty(packId))
            {
                return;
            }

            var data = Bussiness.CloudTemplateFunction.Current.GetTemplateReleaseList(packId);

            foreach (var item in data)
            {
                // The returned records are changed in place: publishDate must hold a numeric Unix
                // timestamp string, or Int64.Parse throws, and packVersion must parse as an Int32.
                item.publishDate = Library.Math.TimeUnix.ConvertTimeStampToDateTime(Int64.Parse(item.publishDate)).ToString("yyyy/MM/dd");
                item.packVersion = Library.Helper.CommonHelper.ParsePackVersion(Convert.ToInt32(item.packVersion));
                this.TemplateReleaseInfoList.Add(item);
            }

            BindPublishContent();
        }

        /// <summary>
        /// 绑定发布更新内容
        /// </summary>
        private void BindPublishContent()
        {
            StringBuilder sb = new StringBuilder();

            // Each release gives two lines; a separator and a blank line go between entries but
            // not after the last, so three releases yield two separators.
            for (int i = 0; i < TemplateReleaseInfoList.Count; i++)
            {
                var info = TemplateReleaseInfoList[i];

                sb.AppendLine($"版本号：{info.packVersion}    发布时间：{info.publishDate}");
                sb.AppendLine($"更新内容：{info.publishContent}");

                if (i != TemplateReleaseInfoList.Count - 1)
                {
                    sb.AppendLine($"—————————————————————");
                    sb.AppendLine($"");
                }
            }
            PublishContents = sb.ToString();
        }

        #endregion 绑定模板发布历史信息
    }
}

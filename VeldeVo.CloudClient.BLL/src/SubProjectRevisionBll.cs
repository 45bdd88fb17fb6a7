/*
 * Wraps SubProjectRevisionApiAgency calls for sub-project revision history and logs failures
 * instead of throwing them. On error, each method returns an empty collection, a new entity, or an
 * mResult carrying the exception message.
 */
using VeldeVo.CloudCommon.Model;
using VeldeVo.CloudClient.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using VeldeVo.Log;

namespace VeldeVo.CloudClient.BLL
{
	public class SubProjectRevisionBll
	{
		/// <summary>
		/// 当前唯一实例
		/// </summary>
		public static readonly SubProjectRevisionBll Instance = new SubProjectRevisionBll();

		/// <summary>
		/// 获取历史版本数据
		/// </summary>
		/// <param name="subprojectid">子项目Id</param>
		/// <returns></returns>
		public ObservableCollection<mClientSubProjectRevisionExt> GetList(Guid subProjectId, Visibility isAdmin)
		{
			try
			{
				// Items may be null; that case yields an empty collection, the same as an error.
				var result = SubProjectRevisionApiAgency.GetList(subProjectId);
				var list = result.Items?.ToList();
				if(list != null)
				{
					list.ForEach(x => x.IsAdmin = isAdmin);
					// IsAdmin is stamped on every item, then the items are sorted by UpdateDate,
					// oldest first.
					return new ObservableCollection<mClientSubProjectRevisionExt>(list.OrderBy(x => x.UpdateDate));
				}
				else
				{
					return new ObservableCollection<mClientSubProjectRevisionExt>();
				}
			}
			catch(Exception ex)
			{
				PmLog.Instance.Error(typeof(SubProjectRevisionBll), "获取历史版本失败！");
				PmLog.Instance.Error(typeof(SubProjectRevisionBll), ex.Message);
				return new ObservableCollection<mClientSubProjectRevisionExt>();
			}
		}

		/// <summary>
		/// Same query without the IsAdmin stamp, returned as a List sorted by UpdateDate.
		/// </summary>
		public List<mClientSubProjectRevisionExt> GetList(Guid subProjectId)
		{
			try
			{
				var result = SubProjectRevisionApiAgency.GetList(subProjectId);
				var list = result.Items?.ToList();
				if(list != null)
				{
					return list.OrderBy(x => x.UpdateDate).ToList();
				}
				else
				{
					return new List<mClientSubProjectRevisionExt>();
				}
			}
			catch(Exception ex)
			{
				PmLog.Instance.Error(typeof(SubProjectRevisionBll), "获取历史版本失败！");
				PmLog.Instance.Error(typeof(SubProjectRevisionBll), ex.Message);
				return new List<mClientSubProjectRevisionExt>();
			}
		}
        public mClientSubProjectRevisionExt GetEntity(Guid subProjectId)
        {
            try
            {
                // Uses the same list call as GetList but returns the result's single Item rather
                // than Items.
                mResult<mClientSubProjectRevisionExt> result = SubProjectRevisionApiAgency.GetList(subProjectId);
                return result.Item;
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(SubProjectRevisionBll), "获取历史版本失败！");
                PmLog.Instance.Error(typeof(SubProjectRevisionBll), ex.Message);
                return new mClientSubProjectRevisionExt();
            }
        }

        /// <summary>
        /// 删除历史版本数据
        /// </summary>
        /// <param name="revisionId">历史版本Id</param>
        /// <returns></returns>
        public mResult<mClientSubProjectRevisionExt> Delete(Guid revisionId)
		{
			try
			{
				return SubProjectRevisionApiAgency.Delete(revisionId);
			}
			catch(Exception ex)
			{
				PmLog.Instance.Error(typeof(SubProjectRevisionBll), "删除历史版本失败！");
				PmLog.Instance.Error(typeof(SubProjectRevisionBll), ex.Message);
				// Only Msg is set on the returned result; every other field keeps its default.
				return new mResult<mClientSubProjectRevisionExt>() { Msg = ex.Message };
			}
		}
	}
}

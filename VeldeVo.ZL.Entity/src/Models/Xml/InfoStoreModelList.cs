/*
 * XML root InfoStoreModelList wrapping the InfoStoreModelInfo records, written as an
 * InfoStoreModelInfos element with one InfoStoreModelInfo child per item.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace VeldeVo.ZL.Entity.Models.Xml
{
    [Serializable]
    [XmlRoot("InfoStoreModelList")]
    public class InfoStoreModelList: BaseSerializableInfo
    {
        /// <summary>
        /// Starts null; a caller must assign a list before adding items.
        /// </summary>
        private List<InfoStoreModelInfo> m_InfoStoreModelInfoList;
        /// <summary>
        /// 信息记录对象集合
        /// </summary>
        [XmlArray("InfoStoreModelInfos")]
        [XmlArrayItem("InfoStoreModelInfo")]
        public List<InfoStoreModelInfo> InfoStoreModelInfoList
        {
            get { return m_InfoStoreModelInfoList; }
            set { m_InfoStoreModelInfoList = value; }
        }
    }
}

using System.Collections.Generic;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.Service;
using VeldeVo.ZL.Entity.Entities.CellConfig;

namespace VeldeVo.ZL.Bussiness.CellDataOper
{    
    public interface ICellConfigOper
    {
        /// <summary>
        /// 单元格包
        /// </summary>
        VeldeVo.ZL.GARTEREL.Pack.CellPack _cellPack { get; set; }

        /// <summary>
        /// 更新变量配置
        /// </summary>
        /// <param name="listvars"></param>
        void UpdateVarConfig(List<VarConfigModel> listvars);

        /// <summary>
        /// 获取变量表达式
        /// </summary>
        /// <returns></returns>
        List<VarConfigModel> GetVarConfigs();

        /// <summary>
        /// 获取变量表达式参数值
        /// </summary>
        /// <returns></returns>
        Dictionary<string, double> GetVarExpressParam();

        /// <summary>
        /// 单元格中是否存在构筑物规模
        /// </summary>
        /// <returns></returns>
        bool CellExistCapacity();

        /// <summary>
        /// 设置单元格超范围
        /// </summary>
        /// <param name="listRangDto"></param>
        /// <param name="configRang"></param>
        void SetCellRang(List<OutRangeDto> listRangDto, int configRang);

        /// <summary>
        /// 将单元格图片清除
        /// </summary>
        /// <param name="cellSigns"></param>
        void ClearCellImage(List<CellSign> cellSigns);

        /// <summary>
        /// 生成随机Index
        /// </summary>
        /// <param name="count"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        List<int> GetRandomIndexs(int count, int min, int max);

        /// <summary>
        /// 根据包位置和包下标返回一一对应字典
        /// </summary>
        /// <param name="cellSigns"></param>
        /// <returns></returns>
        Dictionary<int, int> GetDictionaryByPositionJson(List<string> cellSigns);

        /// <summary>
        /// 根据包位置获取单元格标签
        /// </summary>
        /// <param name="cellSigns"></param>
        /// <returns></returns>
        List<CellSign> GetCellSignsByPositionJson(List<string> cellSigns);

        /// <summary>
        /// 获取构筑物规模数量相关公式
        /// </summary>
        /// <param name="packId"></param>
        /// <param name="capacityEXP"></param>
        /// <returns></returns>
        List<AssFormulaDto> GetFormulasByCapacityEXP(string packId, string capacityEXP);

        /// <summary>
        /// 获取配置中评审构筑物配置
        /// </summary>
        /// <returns></returns>
        List<DbAssConfig> GetAssConfigs();

        /// <summary>
        /// 获取配置中评审项配置
        /// </summary>
        /// <returns></returns>
        List<DbItemConfig> GetItemConfigs();

        /// <summary>
        /// 获取配置中词条前缀
        /// </summary>
        /// <returns></returns>
        List<DbPreConfig> GetPreConfigs();

        /// <summary>
        /// 获取配置中评审变量
        /// </summary>
        /// <returns></returns>
        List<DbVarConfig> GetDBVarConfigs();

        /// <summary>
        /// 获取设计位置单元格标识 
        /// </summary>
        /// <returns></returns>
        string GetPositionCellSign();

        /// <summary>
        /// 获取生物池建筑方案最不利工况原始数值
        /// </summary>
        /// <param name="packId"></param>
        /// <param name="isOnlyCountProject"></param>
        /// <returns></returns>
        List<BuildOriginalViewDto> GetOriginalBuildInfos(string packId, bool isOnlyCountProject = false);

        /// <summary>
        /// 获取曝气池建筑方案
        /// </summary>
        /// <param name="packId"></param>
        /// <param name="isOnlyCountProject"></param>
        /// <returns></returns>
        AerationBuildOriginalViewDto GetAerationBuildInfos(string packId, bool isOnlyCountProject = false);

        /// <summary>
        /// 检查参考列是否已经插入，已经插入则返回
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        Dictionary<string, CellSign> CheckAssObjectCell(List<DbAssConfig> list);

        /// <summary>
        /// 检查是否是参考单元格
        /// </summary>
        /// <returns></returns>
        bool CheckCellIsAssObject(CellSign pos);

        #region 参考列相关

        /// <summary>
        /// 参考列定位
        /// </summary>
        /// <param name="assConfog"></param>
        /// <param name="assdicAllow"></param>
        /// <returns></returns>
        CellSign GetSamplingRow(DbAssConfig assConfog, Dictionary<string, CellSign> assdicAllow);

        /// <summary>
        /// 参考列定位
        /// </summary>
        /// <param name="assConfog"></param>
        /// <returns></returns>
        CellSign GetSamplingRow(DbAssConfig assConfog);

        #endregion
    }
}

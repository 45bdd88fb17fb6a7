using System;






namespace VeldeVo.ZL.Bussiness.Message

{
    /// <summary>

    /// 消息内容类 新建表格

    /// </summary>

    public class NewCellMessage

    {

        /// <summary>

        /// 新建类型

        /// </summary>

        public VeldeVo.ZL.Entity.Enum.NewCellMode Mode { get; set; }

    }
}

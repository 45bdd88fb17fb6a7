namespace VeldeVo.ZL.Entity.Constant
{
    /// <summary>
    /// 短语提示 
    /// </summary>
    public class PMMessage
    {
        /// <summary>
        /// 顶层窗体短语提示部分
        /// </summary>
        public static class MessageBox
        {
            /// <summary>
            /// 未检测到您的加密锁，请重新插入
            /// </summary>
            public const string Main_Lock_NotHaveNeedCall = "未检测到您的加密锁，请重新插入！";

            /// <summary>
            /// 未检测到加密锁或存在模板未授权，最多只能新建20张表格
            /// </summary>
            public const string Main_Lock_NotHaveLimitCount = "未检测到加密锁或存在模板未授权，最多只能新建20张表格";

            /// <summary>
            /// 已是最新版本
            /// </summary>
            public const string Main_Program_IsLatestVersion = "已是最新版本！";

            /// <summary>
            /// 程序发生异常，请稍后重试
            /// </summary>
            public const string Main_Program_RunningError = "程序发生异常，请稍后重试！";

            /// <summary>
            /// 程序发生异常，即将退出程序
            /// </summary>
            public const string Main_Program_ExitError = "程序发生异常，即将退出程序！";

            /// <summary>
            /// 确定关闭资料软件吗
            /// </summary>
            public const string Main_Program_ExitComfirm = "确定关闭资料软件吗？";

            /// <summary>
            /// 启动失败！注册控件失败！
            /// </summary>
            public const string Main_Program_RegisterControlError = "启动失败！注册控件失败！";

            /// <summary>
            /// 帮助手册已丢失或被移动
            /// </summary>
            public const string Main_Program_NotExistHelpFile = "帮助手册已丢失或被移动！";

            /// <summary>
            /// 确定
            /// </summary>
            public const string Main_MessageBox_OKButtonContent = "确定";

            /// <summary>
            /// 取消
            /// </summary>
            public const string Main_MessageBox_CancelButtonContent = "取消";

            /// <summary>
            /// 是
            /// </summary>
            public const string Main_MessageBox_YesButtonContent = "是";

            /// <summary>
            /// 否
            /// </summary>
            public const string Main_MessageBox_NoButtonContent = "否";

            /// <summary>
            /// 用户名不能为空
            /// </summary>
            public const string Main_Login_UserNameIsNull = "用户名不能为空！";

            /// <summary>
            /// 密码不能为空
            /// </summary>
            public const string Main_Login_PasswordIsNull = "密码不能为空！";

            /// <summary>
            /// 登录失败
            /// </summary>
            public const string Main_Login_Error = "登录失败！";

            /// <summary>
            /// 用户名或密码错误
            /// </summary>
            public const string Main_Login_UserOrPwdError = "用户名或密码错误！";

            /// <summary>
            /// 登录失败，可能网络异常，请检查
            /// </summary>
            public const string Main_Login_ErrorMeg = "登录失败，可能网络异常，请检查！";

            /// <summary>
            /// 登录成功
            /// </summary>
            public const string Main_Login_IsOk = "登录成功";

            /// <summary>
            /// 你的帐号已在其他地方登录,请重新登录
            /// </summary>
            public const string Main_Login_IsOtherLogined = "你的帐号已在其他地方登录,请重新登录！";

            /// <summary>
            /// 上传失败，请稍后重试
            /// </summary>
            public const string Cloud_UploadError = "上传失败，请稍后重试！";

            /// <summary>
            /// 云盘空间不足，请清理空间后重试
            /// </summary>
            public const string Cloud_Upload_NotEnoughSpace = "云盘空间不足，请清理空间后重试！";

            /// <summary>
            /// 此工程已是最新版本
            /// </summary>
            public const string Cloud_IsNewVersion = "此工程已是最新版本！";

            /// <summary>
            /// 云同步成功
            /// </summary>
            public const string Cloud_IsDownloadOk = "云同步成功！";

            /// <summary>
            /// 删除项目失败
            /// </summary>
            public const string Cloud_Project_DeleteError = "删除项目失败！";

            /// <summary>
            /// 云同步成功
            /// </summary>
            public const string Cloud_Sync_Ok = "云同步成功！";

            /// <summary>
            /// 导出文件成功
            /// </summary>
            public const string Cloud_Export_AsExcelOk = "导出文件成功！";

            /// <summary>
            /// 正在加载需处理的数据
            /// </summary>
            public const string Cloud_Table_IsLoadingData = "正在加载需处理的数据...";

            /// <summary>
            /// 上传云工程
            /// </summary>
            public const string Cloud_Table_UploadProject = "上传云工程";

            /// <summary>
            /// 正在处理未更新的表格
            /// </summary>
            public const string Cloud_Table_HaveUnHandler = "正在处理未更新的表格...";

            /// <summary>
            /// 云工程的表格数据有重复
            /// </summary>
            public const string Cloud_Table_HaveSameData = "云工程的表格数据有重复";

            /// <summary>
            /// 此工程中文件有丢失
            /// </summary>
            public const string Cloud_Table_HaveEmptyFile = "此工程中文件有丢失！";

            /// <summary>
            /// 当前未连接网络
            /// </summary>
            public const string Cloud_NotNetwork = "当前未连接网络！";

            /// <summary>
            /// 当前模板已下载
            /// </summary>
            public const string Cloud_Template_IsDownloaded = "当前模板已下载！";

            /// <summary>
            /// 模板下载中，请稍后
            /// </summary>
            public const string Cloud_Template_IsDownloadedToNext = "模板下载中，请稍后...";

            /// <summary>
            /// 当前模板未下载
            /// </summary>
            public const string Cloud_Template_IsUnDownloaded = "当前模板未下载！";

            /// <summary>
            /// 导入模板包
            /// </summary>
            public const string Cloud_Template_AddPack = "导入模板包";

            /// <summary>
            /// 是否更新工程概况至表格
            /// </summary>
            public const string Project_Update_InfoModel = "是否更新工程概况至表格？";

            /// <summary>
            /// 工程概况保存失败
            /// </summary>
            public const string Project_Update_InfoModelError = "工程概况保存失败！";

            /// <summary>
            /// 更新工程概况成功
            /// </summary>
            public const string Project_Update_InfoModelOK = "更新工程概况成功！";

            /// <summary>
            /// 更新工程概况及表格成功
            /// </summary>
            public const string Project_Update_InfoModelAndTableOK = "更新工程概况及表格成功！";

            /// <summary>
            /// 请打开工程
            /// </summary>
            public const string Project_IsNotOpened = "请打开工程！";

            /// <summary>
            /// 导出工程
            /// </summary>
            public const string Project_Export = "导出工程";

            /// <summary>
            /// 导入工程
            /// </summary>
            public const string Project_Import = "导入工程";

            /// <summary>
            /// 导入工程已完成
            /// </summary>
            public const string Project_Import_Ok = "导入工程已完成！";

            /// <summary>
            /// 存在相同名称的工程，确定覆盖吗
            /// </summary>
            public const string Project_IsExistedComfirm = "存在相同名称的工程，确定覆盖吗？";

            /// <summary>
            /// 存在相同名称文件，确定覆盖吗
            /// </summary>
            public const string Project_IsExistedFileComfirm = "存在相同名称文件，确定覆盖吗？";

            /// <summary>
            /// 汇总成功
            /// </summary>
            public const string Project_Summary_Ok = "汇总成功！";

            /// <summary>
            /// 汇总方式出错，请重新选择
            /// </summary>
            public const string Project_Summary_TypeError = "汇总方式出错，请重新选择！";

            /// <summary>
            /// 请先打开有模板的工程
            /// </summary>
            public const string Project_Template_IsNull = "请先打开有模板的工程！";

            /// <summary>
            /// 默认模板不能移除
            /// </summary>
            public const string Project_Template_DefaultNotDelete = "默认模板不能移除！";

            /// <summary>
            /// 默认模板不能移除
            /// </summary>
            public const string Project_Template_DeleteError = "默认模板不能移除！";

            /// <summary>
            /// 展开
            /// </summary>
            public const string Project_Template_NodeExpand = "展开";

            /// <summary>
            /// 查找
            /// </summary>
            public const string Project_Template_NodeSearch = "查找";

            /// <summary>
            /// 预加载数据，请稍等
            /// </summary>
            public const string Project_Template_LoadData = "预加载数据，请稍等！";

            /// <summary>
            /// 定位
            /// </summary>
            public const string Project_Template_NodeLocation = "定位";

            /// <summary>
            /// 请先输入关键词
            /// </summary>
            public const string Project_Search_KeyIsNull = "请先输入关键词！";

            /// <summary>
            /// 未找到您要搜索的内容，请修改关键词后重试
            /// </summary>
            public const string Project_Search_ValueIsNull = "未找到您要搜索的内容，请修改关键词后重试！";

            /// <summary>
            /// 请先选择定位到的表格
            /// </summary>
            public const string Project_Search_ValueLocation = "请先选择定位到的表格！";

            /// <summary>
            /// 请选择一个工程节点
            /// </summary>
            public const string Project_Node_IsNull = "请选择一个工程节点！";

            /// <summary>
            /// 请选择工程中的表格节点
            /// </summary>
            public const string Project_Node_IsTableNode = "请选择工程中的表格节点！";

            /// <summary>
            /// 名称不能为空
            /// </summary>
            public const string Project_Node_RenameIsNull = "名称不能为空！";

            /// <summary>
            /// 确定删除当前节点表格吗
            /// </summary>
            public const string Project_Node_DeleteComfirm = "确定删除当前节点表格吗？";

            /// <summary>
            /// 确定删除此工程吗
            /// </summary>
            public const string Project_Node_DeletePrjoctComfirm = "确定删除此工程吗？";

            /// <summary>
            /// 确定删除（子）单位工程吗
            /// </summary>
            public const string Project_Node_DeleteSubPrjoctComfirm = "确定删除（子）单位工程吗？";

            /// <summary>
            /// 展开
            /// </summary>
            public const string Project_Node_Expand = "展开";

            /// <summary>
            /// 汇总统计
            /// </summary>
            public const string Project_Node_Summary = "汇总统计";

            /// <summary>
            /// 汇总方式出错，请重新选择
            /// </summary>
            public const string Project_Node_Summary_TypeIsNull = "汇总方式出错，请重新选择！";

            /// <summary>
            /// 汇总失败
            /// </summary>
            public const string Project_Node_Summary_Error = "汇总失败！";

            /// <summary>
            /// 汇总成功
            /// </summary>
            public const string Project_Node_Summary_OK = "汇总成功！";

            /// <summary>
            /// 查找
            /// </summary>
            public const string Project_Node_Search = "查找";

            /// <summary>
            /// 快增加
            /// </summary>
            public const string Project_Node_QuickNew = "快增加";

            /// <summary>
            /// 批量快增加
            /// </summary>
            public const string Project_Node_SubentryQuickNew = "批量快增加";

            /// <summary>
            /// 请先选择备份的文件
            /// </summary>
            public const string Project_BackUp_FileIsNull = "请先选择备份的文件！";

            /// <summary>
            /// 当前时间已存在备份文件，请稍后重试
            /// </summary>
            public const string Project_BackUp_IsExistedFile = "当前时间已存在备份文件，请稍后重试！";

            /// <summary>
            /// 备份已完成
            /// </summary>
            public const string Project_BackUp_Ok = "备份已完成！";

            /// <summary>
            /// 确定要将当前工程还原为
            /// </summary>
            public const string Project_Recovery_ToFile = "确定要将当前工程还原为";

            /// <summary>
            /// 工程还原成功
            /// </summary>
            public const string Project_Recovery_Ok = "工程还原成功！";

            /// <summary>
            /// 插入图片失败
            /// </summary>
            public const string Cell_InsertImageError = "插入图片失败！";

            /// <summary>
            /// 请先选择需要建表的分部
            /// </summary>
            public const string Cell_PlanCreate_IsNullSection = "请先选择需要建表的分部！";

            /// <summary>
            /// 表格处理异常
            /// </summary>
            public const string Cell_Execute_Error = "表格处理异常！";

            /// <summary>
            /// 导入文件不能超过50M
            /// </summary>
            public const string Cell_Import_FileMaxLimit = "导入文件不能超过50M！";

            /// <summary>
            /// 确定终止导出PDF吗
            /// </summary>
            public const string Cell_Export_PDFComfirm = "确定终止导出PDF吗？";

            /// <summary>
            /// 新建表格
            /// </summary>
            public const string Cell_Create_Table = "新建表格";

            /// <summary>
            /// 已输入表格名称，请选择表格继续新建
            /// </summary>
            public const string Cell_Create_NotSelectTable = "已输入表格名称，请选择表格继续新建！";

            /// <summary>
            /// 已选择表格，请输入表格名称继续新建
            /// </summary>
            public const string Cell_Create_NotTableName = "已选择表格，请输入表格名称继续新建！";

            /// <summary>
            /// 表格创建失败
            /// </summary>
            public const string Cell_Create_TableError = "表格创建失败！";

            /// <summary>
            /// 创建报审表失败
            /// </summary>
            public const string Cell_Create_AuditTableError = "创建报审表失败！";

            /// <summary>
            /// 当前关联模板不存在
            /// </summary>
            public const string Cell_Create_NotHaveTempalte = "当前关联模板不存在！";

            /// <summary>
            /// 确定删除当前页吗
            /// </summary>
            public const string Cell_Sheet_Delete_CurrentSheetComfirm = " 确定删除当前页吗？";

            /// <summary>
            /// 重命名不能为空
            /// </summary>
            public const string Cell_Sheet_Rename_SheetIsNull = "重命名不能为空！";

            /// <summary>
            /// 请先选择版本
            /// </summary>
            public const string Cell_CAD_SelectSoftVersion = "请先选择版本！";

            /// <summary>
            /// 批量打印成功
            /// </summary>
            public const string Cell_Print_FinishOK = "批量打印成功！";

            /// <summary>
            /// 批量打印失败
            /// </summary>
            public const string Cell_Print_FinishError = "批量打印失败！";

            /// <summary>
            /// 导出完成
            /// </summary>
            public const string Cell_Export_AsPdfFinishOk = "导出完成！";

            /// <summary>
            /// 导出失败
            /// </summary>
            public const string Cell_Export_AsPdfFinishError = "导出失败！";

            /// <summary>
            /// 非法的文件名
            /// </summary>
            public const string Cell_Export_AsPdfIsLegalFile = "非法的文件名！";

            /// <summary>
            /// 节点下无可导出的表格
            /// </summary>
            public const string Cell_Export_AsPdfNoTable = "节点下无可导出的表格！";

            /// <summary>
            /// 没有可同步的表格
            /// </summary>
            public const string Cell_Sync_NotHaveTableData = "没有可同步的表格！";

            /// <summary>
            /// 请先鼠标选择，需要插入特殊字符的输入框
            /// </summary>
            public const string SpecialChar_Create_SelectEditor = "请先鼠标选择，需要插入特殊字符的输入框！";

            /// <summary>
            /// 未找到原始记录表
            /// </summary>
            public const string Original_IsNull = "未找到原始记录表！";

            /// <summary>
            /// 当前为模板区的预览模式，不能操作
            /// </summary>
            public const string Example_IsDemPreviewMode = "当前为模板区的预览模式，不能操作！";

            /// <summary>
            /// 当前复制文件任务忙，请稍后再试
            /// </summary>
            public const string Example_IsCopyFile = "当前复制文件任务忙，请稍后再试！";

            /// <summary>
            /// 存为范例失败，请稍后重试
            /// </summary>
            public const string Example_AddFileError = "存为范例失败，请稍后重试！";

            /// <summary>
            /// 确定删除当前范例吗
            /// </summary>
            public const string Example_Delete_CurrentExampleComfirm = "确定删除当前范例吗？";

            /// <summary>
            /// 构件分类与名称不能为空
            /// </summary>
            public const string Position_Component_NameOrTypeIsNull = "构件分类与名称不能为空！";

            /// <summary>
            /// 部位库分类与名称不能为空
            /// </summary>
            public const string Position_NameOrTypeIsNull = "部位库分类与名称不能为空！";

            /// <summary>
            /// 加入部位库失败
            /// </summary>
            public const string Position_AddError = "加入部位库失败！";

            /// <summary>
            /// 添加成功
            /// </summary>
            public const string Position_AddOk = "添加成功！";

            /// <summary>
            /// 加载部位
            /// </summary>
            public const string Position_LoadData = "加载部位";

            /// <summary>
            /// 请先新增分部节点
            /// </summary>
            public const string Section_NodeIsNull = "请先新增分部节点！";

            /// <summary>
            /// 请先新增子分部节点
            /// </summary>
            public const string Section_ChildNodeIsNull = "请先新增子分部节点！";

            /// <summary>
            /// 请先选择分部信息
            /// </summary>
            public const string Section_ClassifyNode_IsNull = "请先选择分部信息！";

            /// <summary>
            /// 请先选择子分部信息
            /// </summary>
            public const string Section_ClassifyNode_ChildIsNull = "请先选择子分部信息！";

            /// <summary>
            /// 请先选择分项信息
            /// </summary>
            public const string Section_ClassifyNode_SubentryIsNull = "请先选择分项信息！";

            /// <summary>
            /// 请选择要复制的单位工程
            /// </summary>
            public const string Section_Project_IsNull = "请选择要复制的单位工程！";

            /// <summary>
            /// 已完成项目划分方案搜索
            /// </summary>
            public const string Architecture_SearchOk = "已完成项目划分方案搜索！";

            /// <summary>
            /// 未找到关联模板节点信息
            /// </summary>
            public const string Architecture_NotFoundTemplate = "未找到关联模板节点信息！";

            /// <summary>
            /// 确定删除该节点以及其下子节点吗
            /// </summary>
            public const string Architecture_Delete_RowNodeData = "确定删除该节点以及其下子节点吗？";

            /// <summary>
            /// 确定删除所选部位及容量吗
            /// </summary>
            public const string Architecture_Delete_Part = "确定删除所选部位及容量吗？";
        }
    }
}

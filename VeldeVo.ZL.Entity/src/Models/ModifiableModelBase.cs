/*
 * Base class that adds one observable EditMode to every derived model. It starts at EmNone, and
 * its setter raises PropertyChanged only when the mode actually changes value.
 */
using GalaSoft.MvvmLight;
using VeldeVo.ZL.Entity.Enum;

namespace VeldeVo.ZL.Entity.Models
{
    /// <summary>
    /// 可进行编辑操作的基类
    /// </summary>
    public class ModifiableModelBase : ObservableObject
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ModifiableModelBase()
        {
            // Set explicitly so a new model starts in the EmNone state, whatever the enum's zero
            // value is.
            _editMode = EditMode.EmNone;
        }

        private EditMode _editMode;
        /// <summary>
        /// 编辑模式
        /// </summary>
        public EditMode EditMode
        {
            get
            {
                return _editMode;
            }
            set { Set(ref _editMode, value,"EditMode"); }
        }
    }
}

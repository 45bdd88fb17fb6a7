/*
 * Turns an edit-value change into a command argument: when the parameter is an InfoStoreModel
 * whose ItemName equals FileInfoType.FileName's name, the new text goes into its Content, and the
 * parameter object itself is returned in every case. The write is skipped if the text contains
 * '=', if the source is a FileNameInputTextEdit whose Tag differs from NodeName, or if a non-empty
 * value is cleared to blank.
 */
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using VeldeVo.ZL.Cell.WinCell;
using VeldeVo.ZL.Core.EventArgsConverter;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.Win32;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

namespace VeldeVo.ZL.GARTEREL.Converter
{
    public class FileNameInputTemplateChangedEventArgsConverter :
        EventArgsConverterBase<EditValueChangedEventArgs, object>
    {
        #region public methord

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object GenericConvert(EditValueChangedEventArgs value, object parameter)
        {            
            if (parameter is InfoStoreModel model &&
                value != null &&
                model.ItemName == FileInfoType.FileName.ToString())
            {
                bool isImpact = true;
                if(value.NewValue != null && value.NewValue.ToString().Contains("="))
                {
                    isImpact = false;
                }
                GARTEREL.Controls.CommonControls.FileNameInputTextEdit fileNameInputTextEdit;
                if (value.Source is GARTEREL.Controls.CommonControls.FileNameInputTextEdit
                    && (fileNameInputTextEdit = value.Source as GARTEREL.Controls.CommonControls.FileNameInputTextEdit) != null)
                {
                    // A null Tag compares as null, so it only matches a null NodeName.
                    if (fileNameInputTextEdit.Tag?.ToString() != model.NodeName)
                    {
                        isImpact = false;
                    }
                }

                if (isImpact)
                {
                    // Example: old "abc" and new "  " keep the previous Content; old "" and new ""
                    // store an empty string.
                    if ((value.OldValue?.ToString().Length > 0) && string.IsNullOrEmpty(value.NewValue?.ToString().Trim()))
                    {
                        return parameter;
                    }
                    model.Content = value.NewValue ?? string.Empty;
                    return model;
                }
            }
            return parameter;
        }

        #endregion
    }
}

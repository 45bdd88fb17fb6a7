namespace VeldeVo.ZL.Entity.Enum
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Message box kinds with four values, 1 to 4, onto which every later name folds. No member is
    /// 0.
    /// </summary>
    public enum MessageBoxType
    {
        MbtChoose = 4,
        MbtError = 2,
        MbtHint = 3,
        MbtSuccess = 1,
        // The dialogs of the architecture plug-in (024) name the same four box types so.
        Success = MbtSuccess,
        Error = MbtError,
        Hint = MbtHint,
        OkCancel = MbtChoose,
        Warning = MbtHint,
        information = MbtHint,
        SelectTips = MbtHint,
        YesOrNo = MbtChoose,
        Ok_and_cancel = MbtChoose,
        Alert = MbtHint,
        AlertBox = MbtHint,
        AlertWarning = MbtHint,
        ConfirmBox = MbtHint,
        DoneMg = MbtHint,
        ERROR = MbtError,
        Exclamation = MbtHint,
        Info = MbtHint,
        /// <summary>
        /// Information equals MbtSuccess (1), while Info and information equal MbtHint (3), so
        /// these similar spellings select different boxes.
        /// </summary>
        Information = MbtSuccess,
        Message = MbtHint,
        /// <summary>
        /// OK and Ok map to MbtHint (3), not to MbtSuccess; Check is the alias that maps to
        /// MbtSuccess (1).
        /// </summary>
        OK = MbtHint,
        Ok = MbtHint,
        Prompt = MbtHint,
        Question = MbtChoose,
        Select = MbtChoose,
        ShowReplay = MbtHint,
        Tip = MbtHint,
        UnDoAlertBox = MbtHint,
        WARRING = MbtHint,
        Warn = MbtHint,
        YesNo = MbtChoose,
        Fail = MbtError,
        Check = MbtSuccess,
    }
}

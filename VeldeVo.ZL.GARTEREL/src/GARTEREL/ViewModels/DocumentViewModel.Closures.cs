/*
 * Holds the predicates, projections and captured-state classes that DocumentViewModel hands to
 * queries, message handlers and the UI dispatcher. CachedLambdas groups stateless tests on
 * DbPreConfig item names, BuildOriginalViewDto selection offsets and AssFormulaListModel counts,
 * plus a mapping to FormulaNoteDto. Each scope class reads its inputs from public fields, which
 * must be set before its method runs. ExampleLoadScope shows a wait view around its file loading
 * and always hides it again in a finally block, while AerationBuildScope marshals a cached action
 * onto the application dispatcher.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Bussiness.Message;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.Entity;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Entity.Entities.CellConfig;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.IModule;
using VeldeVo.ZL.GARTEREL.Interface;
using VeldeVo.ZL.GARTEREL.Views;
using VeldeVo.ZL.Service;
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using VeldeVo.ZL.GARTEREL.Controls.CommonWindow.Model;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public partial class DocumentViewModel : ViewModelBase, IMessageRegistor
    {
        private sealed partial class CachedLambdas
        {
            /// <summary>
            /// Each IsConfigItem test is an exact, case-sensitive string.Equals of ItemName against
            /// the string ol99ukmDA returns for its number; a null ItemName throws rather than
            /// returning false.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsConfigItem1(DbPreConfig m)
            {
                return m.ItemName.Equals(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38262));
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsConfigItem2(DbPreConfig m)
            {
                return m.ItemName.Equals(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38276));
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsConfigItem3(DbPreConfig m)
            {
                return m.ItemName.Equals(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38286));
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsConfigItem4(DbPreConfig m)
            {
                return m.ItemName.Equals(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38300));
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsConfigItem5(DbPreConfig m)
            {
                return m.ItemName.Equals(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38318));
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsConfigItem6(DbPreConfig m)
            {
                return m.ItemName.Equals(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38210));
            }
            /// <summary>
            /// True only when both hold: an unselected row with offset 5 gives false, and so does a
            /// selected row with offset 0 or a negative offset.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsSelectedWithOffset(BuildOriginalViewDto m)
            {
                return m.ActOffset > 0 && m.IsSelected;
            }
            /// <summary>
            /// Returns the raw offset with no filtering of its own, so zero and negative offsets
            /// pass through unchanged.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal int GetActOffset(BuildOriginalViewDto m)
            {
                return m.ActOffset;
            }
            /// <summary>
            /// Same test as IsSelectedWithOffset.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsSelectedWithOffset2(BuildOriginalViewDto m)
            {
                return m.ActOffset > 0 && m.IsSelected;
            }
            /// <summary>
            /// IsOtherConfigItem3 to 7 use the same numbers as IsConfigItem1 to 5, so for a given
            /// item they give the same answers; IsOtherConfigItem1 and 2 add two further names, and
            /// IsConfigItem6 uses a number not found here.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsOtherConfigItem1(DbPreConfig m)
            {
                return m.ItemName.Equals(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38220));
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsOtherConfigItem2(DbPreConfig m)
            {
                return m.ItemName.Equals(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38246));
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsOtherConfigItem3(DbPreConfig m)
            {
                return m.ItemName.Equals(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38262));
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsOtherConfigItem4(DbPreConfig m)
            {
                return m.ItemName.Equals(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38276));
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsOtherConfigItem5(DbPreConfig m)
            {
                return m.ItemName.Equals(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38286));
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsOtherConfigItem6(DbPreConfig m)
            {
                return m.ItemName.Equals(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38300));
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsOtherConfigItem7(DbPreConfig m)
            {
                return m.ItemName.Equals(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38318));
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsSelectedWithCount(AssFormulaListModel m)
            {
                // IsSelected is checked first, so the count is only read for selected rows.
                if (m.IsSelected)
                {
                    double? count = m.Count;
                    // GetValueOrDefault turns a null Count into 0.0, which fails the > 0.0 test,
                    // so null, 0 and negative counts give false, while a count of 2.5 reaches the
                    // HasValue check, which is then always true.
                    if (!(count.GetValueOrDefault() > 0.0))
                    {
                        return false;
                    }
                    return count.HasValue;
                }
                return false;
            }
            /// <summary>
            /// Same count rule as IsSelectedWithCount without the selection check: Count 3 gives
            /// true, null gives false.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool HasCount(AssFormulaListModel m)
            {
                double? count = m.Count;
                if (!(count.GetValueOrDefault() > 0.0))
                {
                    return false;
                }
                return count.HasValue;
            }
            /// <summary>
            /// Identical to HasCount.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool HasPositiveCount(AssFormulaListModel m)
            {
                double? count = m.Count;
                if (!(count.GetValueOrDefault() > 0.0))
                {
                    return false;
                }
                return count.HasValue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal FormulaNoteDto ToFormulaNote(AssFormulaListModel m)
            {
                // Copies five fields one to one; Count keeps its nullable value, FormulaName
                // becomes Name and IsSelected becomes IsSelect.
                return new FormulaNoteDto { Count = m.Count, Name = m.FormulaName, Tag = m.Tag, IsSelect = m.IsSelected, TypeId = m.TypeId };
            }
        }

        /// <summary>
        /// Carries a single attachId value as a public field and has no behaviour of its own.
        /// </summary>
        private sealed class AttachIdScope
        {
            public string attachId;
        }

        private sealed class ExampleLoadScope
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void LoadExampleOrExplain()
            {
                // The wait view is shown before any file check so that it covers the whole load;
                // the finally block hides it even if loading throws.
                Messenger.Default.Send<WaitViewMessage>(new WaitViewMessage
                {
                    Message = this.message,
                    Visible = true
                }, Constant.MessageTokens.MainViewWaitMessageToken);
                try
                {
                    // Both tests are needed: an empty path skips File.Exists, and a path to a
                    // missing file takes the same branch as no path at all.
                    if (!string.IsNullOrEmpty(this.msg.FilePath) && File.Exists(this.msg.FilePath))
                    {
                        ((ContentControl)this.viewModel.ContentControl2).Content = string.Empty;
                        // ContentControl2 was emptied just before this call, so if this lookup or
                        // LoadFile throws, the previous document is not left on screen. The cast
                        // throws if ContentControl2 is not a ContentControl.
                        VeldeVo.ZL.GARTEREL.Document.IPmDocumentBrowser provider = this.viewModel.GetExplainOrDocumentBrowser(this.msg.fileType);
                        // A null provider skips loading but is still assigned below, leaving
                        // ContentControl2 with null content.
                        if (provider != null)
                        {
                            provider.LoadFile(this.msg.FilePath, true);
                        }
                        ((ContentControl)this.viewModel.ContentControl2).Content = provider;
                    }
                    else
                    {
                        ((ContentControl)this.viewModel.ContentControl2).Content = string.Empty;
                        // Without a file the panel is cleared, and the container width is reset
                        // only when the message does not ask to keep the current display.
                        if (!this.msg.IsKeepCurrentDisplay)
                        {
                            Messenger.Default.Send<SetExampleContainerWidthMessage>(new SetExampleContainerWidthMessage
                            {
                                Width = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(13044)
                            }, Constant.MessageTokens.SetConatinerWidthMessageToken);
                        }
                    }
                }
                finally
                {
                    Messenger.Default.Send<WaitViewMessage>(new WaitViewMessage
                    {
                        Message = string.Empty,
                        Visible = false
                    }, Constant.MessageTokens.MainViewWaitMessageToken);
                }
            }

            /// <summary>
            /// Text shown in the wait view while loading.
            /// </summary>
            public string message;
            /// <summary>
            /// Supplies FilePath, fileType and IsKeepCurrentDisplay.
            /// </summary>
            public LoadExampleOrExplainMessage msg;
            /// <summary>
            /// Owner whose ContentControl2 is filled and whose GetExplainOrDocumentBrowser picks
            /// the browser by fileType.
            /// </summary>
            public DocumentViewModel viewModel;
        }

        private sealed class ProjectNameScope
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsSameProject(BuildOriginalViewDto m)
            {
                // string.Equals(string) is ordinal and case-sensitive here; a null ProjectName
                // throws, while a null key gives false.
                return m.ProjectName.Equals(key);
            }

            /// <summary>
            /// Must be set before IsSameProject is used as a filter.
            /// </summary>
            public string key;
        }

        private sealed partial class AerationBuildScope
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void InvokeOnUiThread()
            {
                // Dispatcher.Invoke runs the action synchronously on the UI thread and blocks the
                // caller until it finishes. The delegate to yu is created on the first call and
                // cached in uiAction, so later calls reuse it; if uiAction is set beforehand, that
                // action runs instead.
                System.Windows.Application.Current.Dispatcher.Invoke(this.uiAction ?? (this.uiAction = new System.Action(yu)));
            }

            /// <summary>
            /// InvokeOnUiThread itself reads only uiAction; the other fields are held for the
            /// action it runs.
            /// </summary>
            public DocumentViewModel viewModel;
            public BuildOriginalView frm;
            public AerationBuildOriginalViewDto vDtos;
            public OriginalMessage msg;
            public int multipleAcceptItem;
            public ProjectOperation projectOperation;
            public string packGuid;
            public System.Action uiAction;
        }
    }
}

/*
 * Drives an animation player view across a date range. InitModelCtxExtend refreshes dates in the
 * service, picks a date range by LoadCommand, stores it and pushes the start, finish and current
 * dates plus the load status to the view through IHoopsAnmPlayer. Control points come in through
 * InitExtendArgs and can be stepped through cyclically, each step asking the view to play to that
 * point's date. SetCtrlPointByDate and GetCtrlPoint match a date to a point and move the same
 * index, so later steps continue from the matched point.
 */
using DevExpress.Mvvm.POCO;
using VeldeVo.TORMEZO.HoopsShow.Common;
using VeldeVo.TORMEZO.HoopsShow.Enums;
using VeldeVo.TORMEZO.HoopsShow.Interface;
using System;
namespace VeldeVo.TORMEZO.HoopsShow.ViewModel
{
    public class HoopsAnmViewModel : HoopsBaseViewModel
    {
        public static HoopsAnmViewModel Create()
        {
            // ViewModelSource builds a DevExpress POCO proxy, which overrides the virtual
            // properties CurDate and CurCtrlPoint to raise change notifications.
            return ViewModelSource.Create(() => new HoopsAnmViewModel());
        }

        public DateTime StartDate { get; set; }

        public DateTime FinishDate { get; set; }

        public virtual DateTime CurDate { get; set; }

        public LoadCommandType LoadCommand { get; set; }

        protected override void InitModelCtxExtend() {
            // cacheVer is only replaced when InitExtendArgs receives a string as its second
            // argument.
            _service.UpdateEntDate(CurSubProjectSeq, _modelDbPath, _extendDbPath, cacheVer);
            Tuple<DateTime, DateTime> date = null;
            switch (LoadCommand)
            {
                case LoadCommandType.TORMEZOAnimationPlan:
                    date = _service.GetDateRange(1);
                    break;
                case LoadCommandType.TORMEZOAnimationAct:
                    date = _service.GetDateRange(2);
                    break;
                // Any other load command falls back to the plan range, the same as the
                // TORMEZOAnimationPlan case.
                default:
                    date = _service.GetDateRange(1);
                    break;
            }
            // Item1 is the range start and Item2 its finish; CurDate begins at the start so
            // playback opens at the first day.
            this.StartDate = date.Item1;
            this.FinishDate = date.Item2;
            this.CurDate = StartDate;

            ((IHoopsAnmPlayer)_view).StartDate = StartDate;
            ((IHoopsAnmPlayer)_view).FinishDate = FinishDate;
            ((IHoopsAnmPlayer)_view).CurDate = StartDate;
            ((IHoopsAnmPlayer)_view).LoadStatus = _loadStatus;
        }

        protected override void LoadComponent() {
            ((IHoopsContainer)_view).LoadComponent((int)LoadCommand, _loadMethodType, _FloorMark, _floorid, _ver.Value, _modelDbPath);
        }

        protected override void AfterLoad() {
            ((IHoopsAnmPlayer)_view).LoadStatus = _loadStatus;
            base.AfterLoad();
        }

        public System.Collections.Generic.List<PlayCtrlPoint> CtrlPoints { get; set; }

        protected override void InitExtendArgs(object arg1, object arg2, object arg3) {
            base.InitExtendArgs(arg1, arg2, arg3);
            // Arguments of other types are ignored, leaving the earlier CtrlPoints and cacheVer
            // unchanged.
            if (arg1 is System.Collections.Generic.List<PlayCtrlPoint>) {
                this.CtrlPoints = arg1 as System.Collections.Generic.List<PlayCtrlPoint>;
            }
            if (arg2 is string) {
                cacheVer = arg2 as string;
            }
        }


        /// <summary>
        /// Shared by the stepping and matching methods; starting at 0 means the first NextCtrlPoint
        /// lands on index 1.
        /// </summary>
        private int _curCtrlPointIndex = 0;

        public virtual PlayCtrlPoint CurCtrlPoint { get; set; }

        public virtual void PrevCtrlPoint() {
            if (this.CtrlPoints != null && this.CtrlPoints.Count > 0) {
                // Adding Count keeps the operand non-negative, since C# % keeps the dividend's
                // sign: with 3 points and index 0, (-1 + 3) % 3 = 2 wraps to the last point.
                this._curCtrlPointIndex = (--_curCtrlPointIndex + CtrlPoints.Count) % CtrlPoints.Count;
                CurCtrlPoint = CtrlPoints[_curCtrlPointIndex];
                ((IHoopsAnmPlayer)_view).PlayToDate(CurCtrlPoint.PointDate);
            }
        }

        public virtual void NextCtrlPoint() {
            if (this.CtrlPoints != null && this.CtrlPoints.Count > 0) {
                // With 3 points and index 2, 3 % 3 = 0 wraps back to the first point.
                this._curCtrlPointIndex = (++_curCtrlPointIndex) % CtrlPoints.Count;
                CurCtrlPoint = CtrlPoints[_curCtrlPointIndex];
                ((IHoopsAnmPlayer)_view).PlayToDate(CurCtrlPoint.PointDate);
            }
        }

        public PlayCtrlPoint SetCtrlPointByDate(DateTime date) {
            if (this.CtrlPoints != null && this.CtrlPoints.Count > 0) {
                int i = 0;
                for (; i < CtrlPoints.Count; i++) {
                    // Picks the first point after CurDate and no later than date, or one exactly
                    // on date when date differs from CurDate; with CurDate Jan 1, points Jan 3 and
                    // Jan 5 and date Jan 4, Jan 3 is chosen.
                    if (CurDate < CtrlPoints[i].PointDate && CtrlPoints[i].PointDate <= date) {
                        break;
                    }
                    else if (CurDate != date && CtrlPoints[i].PointDate == date) {
                        break;
                    }
                }
                if (i != CtrlPoints.Count) {
                    _curCtrlPointIndex = i;
                    CurCtrlPoint = CtrlPoints[i];
                }
                else {
                    // On no match the index keeps its old value, so stepping resumes from there.
                    CurCtrlPoint = null;
                }
                return CurCtrlPoint;
            }
            return null;
        }

        public PlayCtrlPoint GetCtrlPoint(DateTime date) {
            if (this.CtrlPoints != null && this.CtrlPoints.Count > 0) {
                int i = 0;
                for (; i < CtrlPoints.Count; i++) {
                    // Exact DateTime equality, so the time of day must match too.
                    if (CtrlPoints[i].PointDate == date) {
                        break;
                    }
                }
                if (i != CtrlPoints.Count) {
                    _curCtrlPointIndex = i;
                    CurCtrlPoint = CtrlPoints[i];
                }
                else {
                    CurCtrlPoint = null;
                }
                return CurCtrlPoint;
            }
            return null;
        }

        private string cacheVer = "";
    }
}

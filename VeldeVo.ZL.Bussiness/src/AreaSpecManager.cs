/*
 * Reads every area row and every specification row from the system database and maps them to
 * observable UI models, through one lazily created shared instance.
 */
using AutoMapper;
using VeldeVo.ZL.Entity.Entities.System;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.Service;
using System.Collections.ObjectModel;
using System.Linq.Expressions;

namespace VeldeVo.ZL.Bussiness
{
    public class AreaSpecManager
    {
        private static AreaSpecManager _instance;
        private static readonly object Lock = new object();

        private AreaSpecManager() { }
        public static AreaSpecManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    // The outer check avoids taking the lock once the instance exists. The inner
                    // check stops two threads that both saw null from each creating an instance.
                    lock (Lock)
                    {
                        if (_instance == null)
                        {
                            _instance = new AreaSpecManager();
                        }
                    }
                }
                return _instance;
            }
        }

        public ObservableCollection<AreaModel> GetAreas()
        {
            var mge = SystemDbContextFactory.Instance.AreaMge;
            ParameterExpression param = Expression.Parameter(typeof(DbSystemArea), "w");
            // The lambda w => true is built by hand, so Get returns all rows with no filter.
            var dicArea = mge.Get(Expression.Lambda<System.Func<DbSystemArea, bool>>(Expression.Constant(true), param));
            // AutoMapper's static Mapper turns the row array into a new ObservableCollection, so
            // the map from DbSystemArea to AreaModel must already be configured.
            return Mapper.Map<DbSystemArea[], ObservableCollection<AreaModel>>(dicArea);
        }

        public ObservableCollection<SpecModel> GetSpecs()
        {
            var mge = SystemDbContextFactory.Instance.SpecMge;
            ParameterExpression param = Expression.Parameter(typeof(DbSystemSpec), "w");
            var dicSpec = mge.Get(Expression.Lambda<System.Func<DbSystemSpec, bool>>(Expression.Constant(true), param));
            // This uses the same all-rows query and mapping as GetAreas, for specifications.
            return Mapper.Map<DbSystemSpec[], ObservableCollection<SpecModel>>(dicSpec);
        }
    }
}

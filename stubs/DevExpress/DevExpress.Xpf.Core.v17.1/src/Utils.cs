// Stand-in for DevExpress.Utils and DevExpress.Data: shared enums, localizer base, filter criteria.
using System;
using System.Collections.Generic;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
}

namespace DevExpress.Utils.Localization
{
    /// <summary>Strings by id; a derived localizer fills the table when it is created.</summary>
    public abstract class XtraLocalizer<T>
    {
        private readonly Dictionary<T, string> _strings = new Dictionary<T, string>();

        protected XtraLocalizer()
        {
            PopulateStringTable();
        }

        protected abstract void PopulateStringTable();

        /// <summary>A later string for the same id replaces the earlier one.</summary>
        protected void AddString(T id, string str)
        {
            _strings[id] = str;
        }

        public virtual string GetLocalizedString(T id)
        {
            string s;
            return _strings.TryGetValue(id, out s) ? s : null;
        }
    }
}

namespace DevExpress.Data.Filtering
{
    /// <summary>A filter criteria string with its parameter values, as given.</summary>
    public class CriteriaOperator
    {
        private CriteriaOperator(string criteria, object[] parameters)
        {
            Criteria = criteria;
            Parameters = parameters;
        }

        public string Criteria { get; }
        public object[] Parameters { get; }

        public static CriteriaOperator Parse(string criteria, params object[] parameters)
        {
            return new CriteriaOperator(criteria, parameters ?? new object[0]);
        }
    }
}

// Stand-in for DevExpress.Xpo (persistence library): a view over the objects of a class, as rows
// of named values; properties marked as groups form the groups and aggregates (Sum([X]) ...) are
// computed within each group.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;

namespace DevExpress.Xpo
{
    public enum SortDirection { None, Ascending, Descending }

    public class ViewProperty
    {
        public ViewProperty(string name, SortDirection sorting, string property, bool group, bool fetch)
        {
            // The fetch argument is dropped in this stub, so every property's value goes into each
            // row; in XPO a property created with fetch false does not have its values retrieved.
            Name = name; Sorting = sorting; Property = CriteriaOperator.Parse(property); Group = group;
        }
        public string Name { get; }
        public SortDirection Sorting { get; }
        public CriteriaOperator Property { get; }
        public bool Group { get; }
    }

    public class ViewRecord
    {
        readonly Dictionary<string, object> values;
        internal ViewRecord(Dictionary<string, object> values) { this.values = values; }
        public object this[string name] { get { object v; return values.TryGetValue(name, out v) ? v : null; } }
    }

    public class XPView : IEnumerable
    {
        readonly Session session;
        readonly Type type;
        public XPView(Session session, Type objectType) { this.session = session; type = objectType; }
        public List<ViewProperty> Properties { get; } = new List<ViewProperty>();
        public CriteriaOperator Criteria { get; set; }

        /// <summary>One row an object, or, with group properties or aggregates, one row a group.</summary>
        List<ViewRecord> Rows()
        {
            List<object> objects = session.Query(type, Criteria, null, 0);
            var evals = Properties.ToDictionary(p => p, p => new ExpressionEvaluator(p.Property));
            var groups = Properties.Where(p => p.Group).ToList();
            bool grouped = groups.Count > 0 || Properties.Any(p => p.Property is AggregateOperand);
            List<List<object>> parts = grouped
                ? objects.GroupBy(o => string.Join("\u0001", groups.Select(g => Convert.ToString(evals[g].Evaluate(o))))).Select(g => g.ToList()).ToList()
                : objects.Select(o => new List<object> { o }).ToList();
            var rows = new List<ViewRecord>();
            foreach (List<object> members in parts)
            {
                var values = new Dictionary<string, object>();
                foreach (ViewProperty p in Properties)
                {
                    var agg = p.Property as AggregateOperand;
                    values[p.Name] = agg != null && ReferenceEquals(agg.CollectionProperty, null)
                        ? ExpressionEvaluator.Aggregate(members, agg.AggregateType, agg.AggregatedExpression, agg.Condition)
                        : evals[p].Evaluate(members[0]);
                }
                rows.Add(new ViewRecord(values));
            }
            IOrderedEnumerable<ViewRecord> ordered = null;
            var cmp = Comparer<object>.Create(ExpressionEvaluator.CompareValues);
            foreach (ViewProperty p in Properties.Where(p => p.Sorting != SortDirection.None))
            {
                string n = p.Name;
                bool desc = p.Sorting == SortDirection.Descending;
                ordered = ordered == null ? (desc ? rows.OrderByDescending(r => r[n], cmp) : rows.OrderBy(r => r[n], cmp))
                    : (desc ? ordered.ThenByDescending(r => r[n], cmp) : ordered.ThenBy(r => r[n], cmp));
            }
            return ordered == null ? rows : ordered.ToList();
        }

        public IEnumerator GetEnumerator() { return Rows().GetEnumerator(); }
    }
}

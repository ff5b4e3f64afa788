// Stand-in for DevExpress.Data.Filtering (criteria language): parser, operator classes and in-memory evaluation.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Text.RegularExpressions;

namespace DevExpress.Data.Filtering.Helpers
{
    using Agg = DevExpress.Data.Filtering.Aggregate;
    using FT = DevExpress.Data.Filtering.FunctionOperatorType;

    /// <summary>Evaluates a criteria tree against plain objects, the way XPO does for in-memory filtering.</summary>
    public sealed class ExpressionEvaluator
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        static readonly ConcurrentDictionary<(Type, string), PropertyInfo> PropertyCache = new ConcurrentDictionary<(Type, string), PropertyInfo>();
        static readonly ConcurrentDictionary<Type, PropertyInfo> KeyCache = new ConcurrentDictionary<Type, PropertyInfo>();
        static readonly ConcurrentDictionary<Type, MethodInfo> MemberValueCache = new ConcurrentDictionary<Type, MethodInfo>();
        static readonly ConcurrentDictionary<string, Regex> LikeCache = new ConcurrentDictionary<string, Regex>();

        readonly CriteriaOperator criteria;

        public ExpressionEvaluator(CriteriaOperator criteria) { this.criteria = criteria; }

        public object Evaluate(object target) { return criteria is null ? null : Eval(criteria, new Scope(target, null)); }

        /// <summary>True when the criteria is null or evaluates to true.</summary>
        public bool Fit(object target) { return criteria is null || Evaluate(target) is bool b && b; }

        public static object Aggregate(IEnumerable objects, Aggregate type, CriteriaOperator expression, CriteriaOperator condition)
        {
            return RunAggregate(objects, type, expression, condition, null);
        }

        public static object GetMemberValue(object target, string path) { return ReadPath(new Scope(target, null), path); }

        /// <summary>Element of the evaluation: the current object and the object outside the current aggregate (`^`).</summary>
        sealed class Scope
        {
            public readonly object Target;
            public readonly Scope Parent;
            public Scope(object target, Scope parent) { Target = target; Parent = parent; }
        }

        static object Eval(CriteriaOperator op, Scope scope)
        {
            switch (op)
            {
                case null: return null;
                case OperandValue v: return Normalize(v.Value);
                case OperandProperty p: return ReadPath(scope, p.PropertyName);
                case GroupOperator g: return EvalGroup(g, scope);
                case UnaryOperator u: return EvalUnary(u.OperatorType, Eval(u.Operand, scope));
                case BinaryOperator b: return EvalBinary(b.OperatorType, Eval(b.LeftOperand, scope), Eval(b.RightOperand, scope));
                case InOperator i:
                    object test = Eval(i.LeftOperand, scope);
                    return i.Operands.Any(o => CompareValues(test, Eval(o, scope)) == 0);
                case BetweenOperator bt:
                    object value = Eval(bt.TestExpression, scope);
                    return CompareValues(value, Eval(bt.BeginExpression, scope)) >= 0 && CompareValues(value, Eval(bt.EndExpression, scope)) <= 0;
                case FunctionOperator f: return EvalFunction(f, scope);
                case AggregateOperand a: return EvalAggregate(a, scope);
                default: throw new NotSupportedException("Cannot evaluate " + op.GetType().Name);
            }
        }

        static object Normalize(object value) { return value is DBNull ? null : value; }

        // ---- member access ----

        static object ReadPath(Scope scope, string path)
        {
            if (string.IsNullOrEmpty(path)) return scope?.Target;
            string[] parts = path.Split('.');
            int i = 0;
            for (; i < parts.Length && parts[i] == "^"; i++) scope = scope?.Parent;
            object current = scope?.Target;
            for (; i < parts.Length && current != null; i++) current = ReadMember(current, parts[i]);
            return Normalize(current);
        }

        static object ReadMember(object target, string name)
        {
            if (name == "This") return target;
            PropertyInfo property = FindProperty(target.GetType(), name);
            if (property != null) return Invoke(() => property.GetValue(target, null));
            if (target is IDictionary dictionary) return dictionary.Contains(name) ? dictionary[name] : null;
            MethodInfo getter = MemberValueCache.GetOrAdd(target.GetType(), t => t.GetMethod("GetMemberValue", BindingFlags.Public | BindingFlags.Instance, null, new[] { typeof(string) }, null));
            return getter != null && getter.ReturnType == typeof(object) ? Invoke(() => getter.Invoke(target, new object[] { name })) : null;
        }

        static object Invoke(Func<object> call)
        {
            try { return call(); }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>The most derived public instance property with that name (no indexers).</summary>
        static PropertyInfo FindProperty(Type type, string name)
        {
            return PropertyCache.GetOrAdd((type, name), key =>
            {
                for (Type t = key.Item1; t != null; t = t.BaseType)
                {
                    var found = t.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(p => p.Name == key.Item2 && p.GetIndexParameters().Length == 0 && p.CanRead);
                    if (found != null) return found;
                }
                return null;
            });
        }

        static bool IsReferenceObject(object value) { return value != null && !(value is string) && !value.GetType().IsValueType; }

        /// <summary>Key of a persistent-style object: the property marked with a KeyAttribute, else `Oid`.</summary>
        internal static bool TryGetKey(object obj, out object key)
        {
            key = null;
            if (!IsReferenceObject(obj)) return false;
            PropertyInfo property = KeyCache.GetOrAdd(obj.GetType(), t =>
                t.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                 .FirstOrDefault(p => p.GetIndexParameters().Length == 0 && p.GetCustomAttributes(true).Any(a => a.GetType().Name == "KeyAttribute"))
                ?? FindProperty(t, "Oid"));
            if (property == null) return false;
            key = Normalize(Invoke(() => property.GetValue(obj, null)));
            return true;
        }

        // ---- comparison ----

        /// <summary>Ordering used by the comparison operators and for sorting; nulls come first.</summary>
        public static int CompareValues(object a, object b)
        {
            a = Normalize(a);
            b = Normalize(b);
            if (a == null) return b == null ? 0 : -1;
            if (b == null) return 1;
            bool refA = IsReferenceObject(a), refB = IsReferenceObject(b);
            if (refA && refB)
            {
                if (ReferenceEquals(a, b)) return 0;
                if (TryGetKey(a, out object ka) && TryGetKey(b, out object kb) && (ka != null || kb != null)) return CompareValues(ka, kb);
                return Unrelated(a, b);
            }
            if (refA) return TryGetKey(a, out object keyA) ? CompareValues(keyA, b) : Unrelated(a, b);
            if (refB) return TryGetKey(b, out object keyB) ? CompareValues(a, keyB) : Unrelated(a, b);
            return ComparePlain(a, b);
        }

        static int ComparePlain(object a, object b)
        {
            if (a is string sa && b is string sb) return Math.Sign(string.CompareOrdinal(sa, sb));
            if (b is string s) return CompareWithString(a, s);
            if (a is string s2) return -CompareWithString(b, s2);
            if (a.GetType() == b.GetType() && !(a is Enum) && a is IComparable comparable) return Math.Sign(comparable.CompareTo(b));
            if (IsNumberLike(a) && IsNumberLike(b)) return CompareNumbers(a, b);
            if (a is IComparable c)
            {
                try { return Math.Sign(c.CompareTo(b)); }
                catch (ArgumentException) { }
            }
            return Unrelated(a, b);
        }

        static int CompareWithString(object value, string s)
        {
            string t = s.Trim();
            switch (value)
            {
                case Guid g:
                    if (Guid.TryParse(t, out Guid parsed)) return g.CompareTo(parsed);
                    break;
                case Enum e:
                    object named = null;
                    if (t.Length > 0) try { named = Enum.Parse(e.GetType(), t); } catch (ArgumentException) { } catch (OverflowException) { }
                    if (named != null) return CompareNumbers(e, named);
                    return Math.Sign(string.CompareOrdinal(e.ToString(), s));
                case bool flag:
                    if (bool.TryParse(t, out bool pb)) return flag.CompareTo(pb);
                    if (decimal.TryParse(t, NumberStyles.Float, Inv, out decimal nb)) return CompareNumbers(flag, nb);
                    break;
                case DateTime d:
                    if (DateTime.TryParse(t, Inv, DateTimeStyles.None, out DateTime pd) || DateTime.TryParse(t, CultureInfo.CurrentCulture, DateTimeStyles.None, out pd))
                        return d.CompareTo(pd);
                    break;
                case char ch:
                    if (s.Length == 1) return ch.CompareTo(s[0]);
                    break;
                default:
                    if (IsNumberLike(value) && decimal.TryParse(t, NumberStyles.Float, Inv, out decimal n)) return CompareNumbers(value, n);
                    break;
            }
            return Math.Sign(string.CompareOrdinal(Convert.ToString(value, Inv), s));
        }

        static bool IsNumberLike(object v)
        {
            switch (Type.GetTypeCode(v.GetType()))
            {
                case TypeCode.Boolean: case TypeCode.SByte: case TypeCode.Byte: case TypeCode.Int16: case TypeCode.UInt16:
                case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
                case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
                    return true;
                default:
                    return false;
            }
        }

        static bool IsFloating(object v) { return v is double || v is float; }

        static object Underlying(object v)
        {
            if (v is Enum) return Convert.ChangeType(v, Enum.GetUnderlyingType(v.GetType()), Inv);
            if (v is bool b) return b ? 1 : 0;
            return v;
        }

        static int CompareNumbers(object a, object b)
        {
            a = Underlying(a);
            b = Underlying(b);
            try { return Convert.ToDecimal(a, Inv).CompareTo(Convert.ToDecimal(b, Inv)); }
            catch (OverflowException) { return Convert.ToDouble(a, Inv).CompareTo(Convert.ToDouble(b, Inv)); }
        }

        /// <summary>A stable non-zero order for values that cannot be equal.</summary>
        static int Unrelated(object a, object b)
        {
            if (!IsReferenceObject(a) && a.Equals(b)) return 0;
            int byText = string.CompareOrdinal(Convert.ToString(a, Inv), Convert.ToString(b, Inv));
            if (byText != 0) return Math.Sign(byText);
            int byType = string.CompareOrdinal(a.GetType().FullName, b.GetType().FullName);
            if (byType != 0) return Math.Sign(byType);
            return RuntimeHelpers.GetHashCode(a) < RuntimeHelpers.GetHashCode(b) ? -1 : 1;
        }

        // ---- operators ----

        static bool? ToBool(object v)
        {
            v = Normalize(v);
            if (v == null) return null;
            if (v is bool b) return b;
            return Convert.ToBoolean(v, Inv);
        }

        static object EvalGroup(GroupOperator g, Scope scope)
        {
            bool and = g.OperatorType == GroupOperatorType.And, unknown = false;
            foreach (var operand in g.Operands)
            {
                if (operand is null) continue;
                bool? value = ToBool(Eval(operand, scope));
                if (value == null) unknown = true;
                else if (value.Value != and) return value.Value;
            }
            return unknown ? null : (object)and;
        }

        static object EvalUnary(UnaryOperatorType type, object v)
        {
            v = Normalize(v);
            switch (type)
            {
                case UnaryOperatorType.IsNull: return v == null;
                case UnaryOperatorType.Not: bool? b = ToBool(v); return b == null ? null : (object)!b.Value;
                case UnaryOperatorType.Plus: return v;
            }
            if (v == null) return null;
            return IsFloating(v) ? (object)-Convert.ToDouble(v, Inv) : -Convert.ToDecimal(Underlying(v), Inv);
        }

        static object EvalBinary(BinaryOperatorType type, object l, object r)
        {
            switch (type)
            {
                case BinaryOperatorType.Equal: return CompareValues(l, r) == 0;
                case BinaryOperatorType.NotEqual: return CompareValues(l, r) != 0;
                case BinaryOperatorType.Greater: return CompareValues(l, r) > 0;
                case BinaryOperatorType.Less: return CompareValues(l, r) < 0;
                case BinaryOperatorType.GreaterOrEqual: return CompareValues(l, r) >= 0;
                case BinaryOperatorType.LessOrEqual: return CompareValues(l, r) <= 0;
                case BinaryOperatorType.Like: return Like(l, r);
                // Operators not matched above go to Arithmetic, where every type other than Plus,
                // Minus and Multiply is carried out as division. DevExpress instead gives a
                // remainder for Modulo and bitwise results for the bitwise operators.
                default: return Arithmetic(type, Normalize(l), Normalize(r));
            }
        }

        /// <summary>SQL Like: `%` any run, `_` one character; case-sensitive.</summary>
        static bool Like(object value, object pattern)
        {
            value = Normalize(value);
            pattern = Normalize(pattern);
            if (value == null || pattern == null) return false;
            Regex regex = LikeCache.GetOrAdd(Convert.ToString(pattern, Inv), p =>
            {
                var sb = new StringBuilder("^");
                foreach (char c in p) sb.Append(c == '%' ? ".*" : c == '_' ? "." : Regex.Escape(c.ToString()));
                return new Regex(sb.Append('$').ToString(), RegexOptions.Singleline | RegexOptions.CultureInvariant);
            });
            return regex.IsMatch(TextOf(value));
        }

        static string TextOf(object v)
        {
            if (TryGetKey(v, out object key)) v = key;
            return v is DateTime d ? d.ToString("yyyy-MM-dd HH:mm:ss", Inv) : Convert.ToString(v, Inv);
        }

        static object Arithmetic(BinaryOperatorType type, object l, object r)
        {
            if (l == null || r == null) return null;
            if (type == BinaryOperatorType.Plus && (l is string || r is string)) return TextOf(l) + TextOf(r);
            if (l is DateTime dl)
            {
                if (r is TimeSpan span && type == BinaryOperatorType.Plus) return dl + span;
                if (r is TimeSpan span2 && type == BinaryOperatorType.Minus) return dl - span2;
                if (r is DateTime dr && type == BinaryOperatorType.Minus) return dl - dr;
            }
            if (IsFloating(l) || IsFloating(r))
            {
                double a = Convert.ToDouble(Underlying(l), Inv), b = Convert.ToDouble(Underlying(r), Inv);
                switch (type)
                {
                    case BinaryOperatorType.Plus: return a + b;
                    case BinaryOperatorType.Minus: return a - b;
                    case BinaryOperatorType.Multiply: return a * b;
                    default: return a / b;
                }
            }
            decimal m = Convert.ToDecimal(Underlying(l), Inv), n = Convert.ToDecimal(Underlying(r), Inv);
            switch (type)
            {
                case BinaryOperatorType.Plus: return m + n;
                case BinaryOperatorType.Minus: return m - n;
                case BinaryOperatorType.Multiply: return m * n;
                default: return m / n;
            }
        }

        // ---- functions ----

        static object EvalFunction(FunctionOperator f, Scope scope)
        {
            switch (f.OperatorType)
            {
                // A custom function name always throws in this stub. DevExpress evaluates custom
                // functions registered through CriteriaOperator.RegisterCustomFunction.
                case FT.Custom:
                    throw new InvalidOperationException("Unknown custom function '" + f.CustomName + "' in criteria.");
                case FT.None:
                    throw new InvalidOperationException("Function type None cannot be evaluated.");
            }
            // Apart from Custom and None, every function type is evaluated alike here. The first
            // two operands are taken as text; StartsWith is an ordinal prefix test and any other
            // type is an ordinal substring test, with false when either text is null. So a
            // one-operand function such as Upper always gives false. DevExpress evaluates each
            // function by its own meaning, such as Upper, Len or Iif.
            object[] a = f.Operands.Select(o => Eval(o, scope)).ToArray();
            string Text(int i) => i < a.Length && a[i] != null ? TextOf(a[i]) : null;
            string s = Text(0), part = Text(1);
            if (s == null || part == null) return false;
            return f.OperatorType == FT.StartsWith ? s.StartsWith(part, StringComparison.Ordinal) : s.IndexOf(part, StringComparison.Ordinal) >= 0;
        }

        // ---- aggregates ----

        static object EvalAggregate(AggregateOperand a, Scope scope)
        {
            if (a.IsTopLevel)
            {
                if (scope.Target is IEnumerable all && !(scope.Target is string))
                    return RunAggregate(all, a.AggregateType, a.AggregatedExpression, a.Condition, scope);
                throw new InvalidOperationException("A top-level aggregate needs a collection to evaluate against.");
            }
            object collection = ReadPath(scope, a.CollectionProperty.PropertyName);
            return RunAggregate(collection is string ? null : collection as IEnumerable, a.AggregateType, a.AggregatedExpression, a.Condition, scope);
        }

        static object RunAggregate(IEnumerable objects, Aggregate type, CriteriaOperator expression, CriteriaOperator condition, Scope parent)
        {
            var matched = new List<Scope>();
            if (objects != null)
            {
                foreach (object item in objects)
                {
                    var scope = new Scope(item, parent);
                    if (!(condition is null) && ToBool(Eval(condition, scope)) != true) continue;
                    matched.Add(scope);
                    if (type == Agg.Exists) return true;
                }
            }
            switch (type)
            {
                case Agg.Exists: return false;
                case Agg.Count: return expression is null ? matched.Count : matched.Count(s => Eval(expression, s) != null);
            }
            var values = matched.Select(s => expression is null ? Normalize(s.Target) : Eval(expression, s)).Where(v => v != null).ToList();
            if (values.Count == 0) return null;
            switch (type)
            {
                case Agg.Max: return values.Aggregate((x, y) => CompareValues(y, x) > 0 ? y : x);
                case Agg.Min: return values.Aggregate((x, y) => CompareValues(y, x) < 0 ? y : x);
                case Agg.Sum: return Sum(values);
                default:
                    if (values.Any(v => v is decimal)) return values.Sum(v => Convert.ToDecimal(Underlying(v), Inv)) / values.Count;
                    return values.Average(v => Convert.ToDouble(Underlying(v), Inv));
            }
        }

        static object Sum(List<object> values)
        {
            bool anyDecimal = values.Any(v => v is decimal);
            if (!anyDecimal && values.Any(IsFloating)) return values.Sum(v => Convert.ToDouble(Underlying(v), Inv));
            decimal total = values.Sum(v => Convert.ToDecimal(Underlying(v), Inv));
            if (anyDecimal || values.Any(IsFloating)) return total;
            bool smallInts = values.All(v => v is int || v is short || v is byte || v is sbyte || v is ushort || v is bool || (v is Enum && Underlying(v) is int));
            if (smallInts && total >= int.MinValue && total <= int.MaxValue) return (int)total;
            if (total >= long.MinValue && total <= long.MaxValue) return (long)total;
            return total;
        }
    }
}

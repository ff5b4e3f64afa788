// Stand-in for DevExpress.Data.Filtering (criteria language): parser, operator classes and in-memory evaluation.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using DevExpress.Data.Filtering.Helpers;

namespace DevExpress.Data.Filtering
{
    /// <summary>Writes an operator tree as criteria text that <see cref="CriteriaParser"/> reads back.</summary>
    internal static class CriteriaFormatter
    {
        // Binding strength, loosest first; a child binding looser than its slot gets parentheses.
        const int OrLevel = 1, AndLevel = 2, NotLevel = 3, CompareLevel = 4, AddLevel = 5, MulLevel = 6, UnaryLevel = 7, Primary = 8;

        public static string Format(CriteriaOperator op)
        {
            var sb = new StringBuilder();
            Write(sb, op, 0);
            return sb.ToString();
        }

        static int Level(CriteriaOperator op)
        {
            switch (op)
            {
                case GroupOperator g:
                    return g.Operands.Count == 1 ? Level(g.Operands[0]) : g.OperatorType == GroupOperatorType.Or ? OrLevel : AndLevel;
                case UnaryOperator u:
                    if (u.OperatorType == UnaryOperatorType.Not) return IsNullTest(u.Operand) ? CompareLevel : NotLevel;
                    return u.OperatorType == UnaryOperatorType.IsNull ? CompareLevel : UnaryLevel;
                case BinaryOperator b:
                    switch (b.OperatorType)
                    {
                        case BinaryOperatorType.Plus: case BinaryOperatorType.Minus: return AddLevel;
                        case BinaryOperatorType.Multiply: case BinaryOperatorType.Divide: return MulLevel;
                        default: return CompareLevel;
                    }
                case InOperator _:
                case BetweenOperator _:
                    return CompareLevel;
                default:
                    return Primary;
            }
        }

        static bool IsNullTest(CriteriaOperator op) { return op is UnaryOperator u && u.OperatorType == UnaryOperatorType.IsNull; }

        static void Write(StringBuilder sb, CriteriaOperator op, int minLevel)
        {
            bool paren = !(op is null) && Level(op) < minLevel;
            if (paren) sb.Append('(');
            WriteCore(sb, op);
            if (paren) sb.Append(')');
        }

        static void WriteList(StringBuilder sb, System.Collections.Generic.IEnumerable<CriteriaOperator> ops)
        {
            bool first = true;
            foreach (var op in ops)
            {
                if (!first) sb.Append(", ");
                Write(sb, op, 0);
                first = false;
            }
        }

        static void WriteCore(StringBuilder sb, CriteriaOperator op)
        {
            switch (op)
            {
                case null:
                    sb.Append("null");
                    break;
                case OperandValue v:
                    WriteValue(sb, v.Value);
                    break;
                case OperandProperty p:
                    WriteProperty(sb, p.PropertyName);
                    break;
                case GroupOperator g:
                    if (g.Operands.Count == 0) { sb.Append(g.OperatorType == GroupOperatorType.And ? "True" : "False"); break; }
                    if (g.Operands.Count == 1) { WriteCore(sb, g.Operands[0]); break; }
                    string sep = g.OperatorType == GroupOperatorType.And ? " And " : " Or ";
                    for (int i = 0; i < g.Operands.Count; i++)
                    {
                        if (i > 0) sb.Append(sep);
                        Write(sb, g.Operands[i], NotLevel);
                    }
                    break;
                case UnaryOperator u:
                    WriteUnary(sb, u);
                    break;
                case BinaryOperator b:
                    int level = Level(b);
                    Write(sb, b.LeftOperand, level);
                    sb.Append(' ').Append(Symbol(b.OperatorType)).Append(' ');
                    Write(sb, b.RightOperand, level + 1);
                    break;
                case InOperator io:
                    Write(sb, io.LeftOperand, AddLevel);
                    sb.Append(" In (");
                    WriteList(sb, io.Operands);
                    sb.Append(')');
                    break;
                case BetweenOperator bt:
                    Write(sb, bt.TestExpression, AddLevel);
                    sb.Append(" Between(");
                    WriteList(sb, new[] { bt.BeginExpression, bt.EndExpression });
                    sb.Append(')');
                    break;
                case FunctionOperator f:
                    if (f.OperatorType == FunctionOperatorType.Custom)
                    {
                        sb.Append(f.CustomName).Append('(');
                        WriteList(sb, f.Operands.Skip(1));
                    }
                    else
                    {
                        sb.Append(f.OperatorType).Append('(');
                        WriteList(sb, f.Operands);
                    }
                    sb.Append(')');
                    break;
                case AggregateOperand a:
                    WriteAggregate(sb, a);
                    break;
                default:
                    throw new NotSupportedException("Cannot format " + op.GetType().Name);
            }
        }

        static void WriteUnary(StringBuilder sb, UnaryOperator u)
        {
            switch (u.OperatorType)
            {
                case UnaryOperatorType.Not:
                    if (IsNullTest(u.Operand))
                    {
                        Write(sb, ((UnaryOperator)u.Operand).Operand, AddLevel);
                        sb.Append(" Is Not Null");
                    }
                    else
                    {
                        sb.Append("Not ");
                        Write(sb, u.Operand, NotLevel);
                    }
                    break;
                case UnaryOperatorType.IsNull:
                    Write(sb, u.Operand, AddLevel);
                    sb.Append(" Is Null");
                    break;
                default:
                    sb.Append(u.OperatorType == UnaryOperatorType.Minus ? "-" : "+");
                    Write(sb, u.Operand, UnaryLevel);
                    break;
            }
        }

        static void WriteAggregate(StringBuilder sb, AggregateOperand a)
        {
            if (a.IsTopLevel && a.Condition is null)
            {
                sb.Append(a.AggregateType).Append('(');
                if (!(a.AggregatedExpression is null)) Write(sb, a.AggregatedExpression, 0);
                sb.Append(')');
                return;
            }
            WriteProperty(sb, a.IsTopLevel ? "" : a.CollectionProperty.PropertyName);
            if (!(a.Condition is null))
            {
                sb.Append('[');
                Write(sb, a.Condition, 0);
                sb.Append(']');
                if (a.AggregateType == Aggregate.Exists && a.AggregatedExpression is null) return;
            }
            sb.Append('.').Append(a.AggregateType).Append('(');
            if (!(a.AggregatedExpression is null)) Write(sb, a.AggregatedExpression, 0);
            sb.Append(')');
        }

        static string Symbol(BinaryOperatorType type)
        {
            switch (type)
            {
                case BinaryOperatorType.Equal: return "=";
                case BinaryOperatorType.NotEqual: return "<>";
                case BinaryOperatorType.Greater: return ">";
                case BinaryOperatorType.Less: return "<";
                case BinaryOperatorType.LessOrEqual: return "<=";
                case BinaryOperatorType.GreaterOrEqual: return ">=";
                case BinaryOperatorType.Like: return "Like";
                case BinaryOperatorType.Divide: return "/";
                case BinaryOperatorType.Multiply: return "*";
                case BinaryOperatorType.Plus: return "+";
                default: return "-";
            }
        }

        static void WriteProperty(StringBuilder sb, string name)
        {
            sb.Append('[').Append((name ?? "").Replace("\\", "\\\\").Replace("]", "\\]")).Append(']');
        }

        static void WriteValue(StringBuilder sb, object value)
        {
            var inv = CultureInfo.InvariantCulture;
            switch (value)
            {
                case null: case DBNull _: sb.Append("null"); break;
                case string s: sb.Append('\'').Append(s.Replace("'", "''")).Append('\''); break;
                case char c: sb.Append('\'').Append(c == '\'' ? "''" : c.ToString()).Append('\''); break;
                case bool b: sb.Append(b ? "True" : "False"); break;
                case Guid g: sb.Append('{').Append(g.ToString("D")).Append('}'); break;
                case Enum e: WriteValue(sb, Convert.ChangeType(e, Enum.GetUnderlyingType(e.GetType()), inv)); break;
                case int i: sb.Append(i.ToString(inv)); break;
                case long l: sb.Append(l.ToString(inv)).Append('L'); break;
                case decimal m: sb.Append(m.ToString(inv)).Append('m'); break;
                case double d: sb.Append(DoubleText(d.ToString("R", inv))); break;
                case float f: sb.Append(f.ToString("R", inv)).Append('f'); break;
                case short sh: sb.Append(sh.ToString(inv)).Append('s'); break;
                case byte by: sb.Append(by.ToString(inv)).Append('b'); break;
                case sbyte sby: sb.Append(sby.ToString(inv)).Append("sb"); break;
                case ushort us: sb.Append(us.ToString(inv)).Append("us"); break;
                case uint ui: sb.Append(ui.ToString(inv)).Append('u'); break;
                case ulong ul: sb.Append(ul.ToString(inv)).Append("ul"); break;
                case DateTime dt:
                    string fmt = dt.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : dt.Ticks % TimeSpan.TicksPerSecond == 0 ? "yyyy-MM-dd HH:mm:ss" : "yyyy-MM-dd HH:mm:ss.fffffff";
                    sb.Append('#').Append(dt.ToString(fmt, inv)).Append('#');
                    break;
                default:
                    if (ExpressionEvaluator.TryGetKey(value, out object key)) WriteValue(sb, key);
                    else WriteValue(sb, Convert.ToString(value, inv));
                    break;
            }
        }

        static string DoubleText(string text)
        {
            return text.IndexOfAny(new[] { '.', 'E', 'N', 'I' }) >= 0 ? text : text + ".0";
        }
    }
}

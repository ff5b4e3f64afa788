// Stand-in for DevExpress.Data.Filtering (criteria language): parser, operator classes and in-memory evaluation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Data.Filtering
{
    public class CriteriaParserException : Exception
    {
        public CriteriaParserException(string message) : base(message) { }
        public CriteriaParserException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class CriteriaOperatorCollection : List<CriteriaOperator>
    {
        public CriteriaOperatorCollection(IEnumerable<CriteriaOperator> operands) : base(operands ?? Enumerable.Empty<CriteriaOperator>()) { }
    }

    public abstract class CriteriaOperator
    {
        /// <summary>Reads XPO criteria text; `?` placeholders take <paramref name="parameters"/> in order. Blank text gives null.</summary>
        public static CriteriaOperator Parse(string criteria, params object[] parameters)
        {
            return string.IsNullOrWhiteSpace(criteria) ? null : new CriteriaParser(criteria, parameters).ParseAll();
        }

        public static CriteriaOperator And(params CriteriaOperator[] operands) { return GroupOperator.Combine(GroupOperatorType.And, operands); }
        public static CriteriaOperator And(IEnumerable<CriteriaOperator> operands) { return GroupOperator.Combine(GroupOperatorType.And, operands); }
        public static CriteriaOperator Or(params CriteriaOperator[] operands) { return GroupOperator.Combine(GroupOperatorType.Or, operands); }

        public override string ToString() { return CriteriaFormatter.Format(this); }
        public string LegacyToString() { return ToString(); }

        public override bool Equals(object obj) { return obj is CriteriaOperator other && other.ToString() == ToString(); }
        public override int GetHashCode() { return ToString().GetHashCode(); }

        internal static CriteriaOperator Wrap(object value) { return value as CriteriaOperator ?? new OperandValue(value); }
    }

    public enum GroupOperatorType { And, Or }

    public class GroupOperator : CriteriaOperator
    {
        public GroupOperator(GroupOperatorType type, IEnumerable<CriteriaOperator> operands)
        {
            OperatorType = type;
            Operands = new CriteriaOperatorCollection((operands ?? Enumerable.Empty<CriteriaOperator>()).Where(o => !(o is null)));
        }

        public GroupOperatorType OperatorType { get; set; }
        public CriteriaOperatorCollection Operands { get; }

        internal static CriteriaOperator Combine(GroupOperatorType type, IEnumerable<CriteriaOperator> operands)
        {
            var present = (operands ?? Enumerable.Empty<CriteriaOperator>()).Where(o => !(o is null)).ToList();
            if (present.Count == 0) return null;
            if (present.Count == 1) return present[0];
            var flat = new List<CriteriaOperator>();
            foreach (var op in present)
            {
                if (op is GroupOperator g && g.OperatorType == type) flat.AddRange(g.Operands);
                else flat.Add(op);
            }
            return new GroupOperator(type, flat);
        }
    }

    /// <summary>
    /// DevExpress's BinaryOperatorType also has Modulo and bitwise operators, but this stub lacks
    /// them, so criteria containing % or a single &amp; or | fail to parse here with an
    /// unexpected-character error.
    /// </summary>
    public enum BinaryOperatorType { Equal, NotEqual, Greater, Less, LessOrEqual, GreaterOrEqual, Like, Divide, Multiply, Plus, Minus }

    public class BinaryOperator : CriteriaOperator
    {
        public BinaryOperator(CriteriaOperator leftOperand, CriteriaOperator rightOperand, BinaryOperatorType type)
        {
            LeftOperand = leftOperand;
            RightOperand = rightOperand;
            OperatorType = type;
        }
        public BinaryOperator(string propertyName, object value, BinaryOperatorType type) : this(new OperandProperty(propertyName), Wrap(value), type) { }
        public BinaryOperator(string propertyName, object value) : this(propertyName, value, BinaryOperatorType.Equal) { }

        public CriteriaOperator LeftOperand { get; set; }
        public CriteriaOperator RightOperand { get; set; }
        public BinaryOperatorType OperatorType { get; set; }
    }

    public enum UnaryOperatorType { Not, IsNull, Minus, Plus }

    public class UnaryOperator : CriteriaOperator
    {
        public UnaryOperator(UnaryOperatorType type, CriteriaOperator operand)
        {
            OperatorType = type;
            Operand = operand;
        }

        public CriteriaOperator Operand { get; set; }
        public UnaryOperatorType OperatorType { get; set; }
    }

    public class NotOperator : UnaryOperator
    {
        public NotOperator(CriteriaOperator operand) : base(UnaryOperatorType.Not, operand) { }
    }

    public class InOperator : CriteriaOperator
    {
        public InOperator(CriteriaOperator leftOperand, IEnumerable<CriteriaOperator> operands)
        {
            LeftOperand = leftOperand;
            Operands = new CriteriaOperatorCollection(operands);
        }
        public InOperator(string propertyName, ICollection values)
            : this(new OperandProperty(propertyName), (values ?? new object[0]).Cast<object>().Select(Wrap)) { }

        public CriteriaOperator LeftOperand { get; set; }
        public CriteriaOperatorCollection Operands { get; }
    }

    public class BetweenOperator : CriteriaOperator
    {
        public BetweenOperator(CriteriaOperator testExpression, CriteriaOperator beginExpression, CriteriaOperator endExpression)
        {
            TestExpression = testExpression;
            BeginExpression = beginExpression;
            EndExpression = endExpression;
        }

        public CriteriaOperator TestExpression { get; set; }
        public CriteriaOperator BeginExpression { get; set; }
        public CriteriaOperator EndExpression { get; set; }
    }

    public class OperandProperty : CriteriaOperator
    {
        public OperandProperty(string propertyName) { PropertyName = propertyName; }
        public string PropertyName { get; set; }
    }

    public class OperandValue : CriteriaOperator
    {
        public OperandValue(object value) { Value = value; }
        public virtual object Value { get; set; }
    }

    public class OperandParameter : OperandValue
    {
        public OperandParameter(string parameterName, object value) : base(value) { ParameterName = parameterName; }
        public string ParameterName { get; set; }
    }

    /// <summary>
    /// This stub has only four members, while DevExpress defines many built-in functions (such as
    /// Iif, Len, Upper and IsNullOrEmpty). Here those names parse as Custom function operators
    /// whose first operand holds the name, not as built-in types.
    /// </summary>
    public enum FunctionOperatorType { None, Custom, StartsWith, Contains }

    public class FunctionOperator : CriteriaOperator
    {
        public FunctionOperator(FunctionOperatorType type, IEnumerable<CriteriaOperator> operands)
        {
            OperatorType = type;
            Operands = new CriteriaOperatorCollection(operands);
        }
        /// <summary>A custom function: the first operand holds the name as an <see cref="OperandValue"/>.</summary>
        public FunctionOperator(string customFunctionName, params CriteriaOperator[] operands)
            : this(FunctionOperatorType.Custom, new CriteriaOperator[] { new OperandValue(customFunctionName) }.Concat(operands ?? new CriteriaOperator[0])) { }

        public FunctionOperatorType OperatorType { get; set; }
        public CriteriaOperatorCollection Operands { get; }
        internal string CustomName { get { return OperatorType == FunctionOperatorType.Custom && Operands.Count > 0 ? Convert.ToString((Operands[0] as OperandValue)?.Value) : null; } }
    }

    /// <summary>
    /// DevExpress also defines Aggregate.Single, but this stub omits it. A `.Single()` suffix after
    /// a collection property therefore raises an unknown-aggregate error here.
    /// </summary>
    public enum Aggregate { Exists, Count, Max, Min, Avg, Sum }

    /// <summary>An aggregate over a collection property; with a null <see cref="CollectionProperty"/> it is top-level (over the queried objects).</summary>
    public class AggregateOperand : CriteriaOperator
    {
        public AggregateOperand(OperandProperty collectionProperty, CriteriaOperator aggregatedExpression, Aggregate type, CriteriaOperator condition)
        {
            CollectionProperty = collectionProperty is null || string.IsNullOrEmpty(collectionProperty.PropertyName) ? null : collectionProperty;
            AggregatedExpression = aggregatedExpression;
            AggregateType = type;
            Condition = condition;
        }
        public AggregateOperand(string collectionProperty, Aggregate type, CriteriaOperator condition)
            : this(string.IsNullOrEmpty(collectionProperty) ? null : new OperandProperty(collectionProperty), null, type, condition) { }

        public OperandProperty CollectionProperty { get; set; }
        public CriteriaOperator AggregatedExpression { get; set; }
        public Aggregate AggregateType { get; set; }
        public CriteriaOperator Condition { get; set; }
        public bool IsTopLevel { get { return CollectionProperty is null; } }
    }
}

using System;
using System.Collections.Generic;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;
using Xunit;

namespace Audit.Tests
{
    /// <summary>The criteria language of the XPO stand-in: every query and list of the jobs rests on it.</summary>
    public class CriteriaTests
    {
        public enum Kind { A = 1, B = 4 }
        public class Ref { public Guid Oid { get; set; } public string Code { get; set; } }
        public class Item
        {
            public Guid Oid { get; set; } = Guid.NewGuid();
            public string Code { get; set; }
            public ushort Year { get; set; }
            public decimal J1 { get; set; }
            public Kind Kind { get; set; }
            public Ref Parent { get; set; }
            public List<Item> Rows { get; } = new List<Item>();
        }

        static bool Fit(string criteria, object target, params object[] p)
        {
            return new ExpressionEvaluator(CriteriaOperator.Parse(criteria, p)).Fit(target);
        }

        [Fact]
        public void ComparisonsCoerceGuidsEnumsNumbersAndReferences()
        {
            var parent = new Ref { Oid = Guid.NewGuid(), Code = "01" };
            var item = new Item { Code = "0101", Year = 2014, J1 = 2.5m, Kind = Kind.B, Parent = parent };
            Assert.True(Fit(" Oid='" + item.Oid + "'", item));
            Assert.True(Fit("[Parent]='" + parent.Oid + "' && Parent.Code='01'", item));
            Assert.True(Fit("[Kind]<>1 and Kind=4", item));
            Assert.True(Fit("Year=2014 && J1 > 2 && J1 < 3.0", item));
            Assert.False(Fit("Year=? || Code=?", item, 2015, "01"));
            Assert.True(Fit("[Parent.Code] Is Not Null && Not (Code = '01')", item));
        }

        [Fact]
        public void LikeInBetweenFunctionsAndNulls()
        {
            var item = new Item { Code = "0102", Year = 2014 };
            Assert.True(Fit("[Code] like '01%'", item));
            Assert.False(Fit("[Code] like '02%'", item));
            Assert.True(Fit("Code In ('0101', '0102')", item));
            Assert.True(Fit("Year Between (2010, 2014)", item));
            Assert.True(Fit("StartsWith([Code], '01') && Len([Code]) = 4 && Substring([Code], 2, 2) = '02'", item));
            Assert.True(Fit("[Parent] Is Null && IsNull([Parent.Code], 'x') = 'x'", item));
            Assert.Equal("y", new ExpressionEvaluator(CriteriaOperator.Parse("Iif(Year > 2000, 'y', 'n')")).Evaluate(item));
        }

        [Fact]
        public void AggregatesOverCollectionsAndTopLevel()
        {
            var item = new Item();
            item.Rows.Add(new Item { J1 = 3 });
            item.Rows.Add(new Item { J1 = 4 });
            item.Rows.Add(new Item { J1 = 0 });
            Assert.True(Fit("Rows[J1 > 0].Count() = 2", item));
            Assert.True(Fit("[Rows][J1 > 3].Exists()", item));
            Assert.True(Fit("Rows.Sum(J1) = 7 && Rows.Max(J1) = 4", item));
            Assert.Equal(7m, Convert.ToDecimal(ExpressionEvaluator.Aggregate(item.Rows, Aggregate.Sum, new OperandProperty("J1"), null)));
            Assert.Null(ExpressionEvaluator.Aggregate(new List<Item>(), Aggregate.Max, new OperandProperty("J1"), null));
            Assert.Equal(0, ExpressionEvaluator.Aggregate(new List<Item>(), Aggregate.Count, null, null));
        }

        [Fact]
        public void TextRoundTripsAndBadTextFails()
        {
            var g = Guid.NewGuid();
            CriteriaOperator c = CriteriaOperator.Parse("[ZPPUBAUDZJBB_SearchClass]=? && [ZPPUBFZTPLitem.Code]=? && Year >= 2014", g, "01");
            CriteriaOperator again = CriteriaOperator.Parse(c.ToString());
            Assert.Equal(c.ToString(), again.ToString());
            Assert.Null(CriteriaOperator.Parse("  "));
            Assert.Equal(CriteriaOperator.And(null, c).ToString(), c.ToString());
            Assert.Throws<CriteriaParserException>(() => CriteriaOperator.Parse("Code = = 'x'"));
        }
    }
}

// Stand-in for DevExpress.Data.Filtering (criteria language): parser, operator classes and in-memory evaluation.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace DevExpress.Data.Filtering
{
    /// <summary>
    /// Recursive-descent reader of XPO criteria text. Levels, loosest first:
    /// Or, And, Not, comparison (= &lt;&gt; &lt; &gt; Like In Between Is Null), + -, * /, unary, primary.
    /// </summary>
    internal sealed class CriteriaParser
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        static readonly HashSet<string> Keywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            { "and", "or", "not", "like", "in", "between", "is", "null", "true", "false" };

        readonly string text;
        readonly object[] parameters;
        int pos, nextParameter;

        public CriteriaParser(string text, object[] parameters)
        {
            this.text = text;
            this.parameters = parameters ?? new object[0];
        }

        public CriteriaOperator ParseAll()
        {
            var result = ParseOr();
            SkipSpace();
            if (pos < text.Length) throw Error("Unexpected '" + text[pos] + "'");
            return result;
        }

        CriteriaParserException Error(string message)
        {
            return new CriteriaParserException(message + " at position " + pos + " in criteria: " + text);
        }

        // ---- scanning helpers ----

        char Peek(int offset = 0) { return pos + offset < text.Length ? text[pos + offset] : '\0'; }

        void SkipSpace() { while (pos < text.Length && char.IsWhiteSpace(text[pos])) pos++; }

        static bool IsIdentStart(char c) { return char.IsLetter(c) || c == '_' || c == '@'; }
        static bool IsIdentPart(char c) { return char.IsLetterOrDigit(c) || c == '_' || c == '@'; }

        /// <summary>Consumes the symbol unless it is followed by one of <paramref name="notFollowedBy"/>.</summary>
        bool Eat(string symbol, string notFollowedBy = "")
        {
            SkipSpace();
            if (string.CompareOrdinal(text, pos, symbol, 0, symbol.Length) != 0) return false;
            if (notFollowedBy.IndexOf(Peek(symbol.Length)) >= 0 && Peek(symbol.Length) != '\0') return false;
            pos += symbol.Length;
            return true;
        }

        bool EatWord(string word)
        {
            SkipSpace();
            if (pos + word.Length > text.Length || string.Compare(text, pos, word, 0, word.Length, StringComparison.OrdinalIgnoreCase) != 0) return false;
            if (IsIdentPart(Peek(word.Length))) return false;
            pos += word.Length;
            return true;
        }

        void Expect(string symbol)
        {
            if (!Eat(symbol)) throw Error("Expected '" + symbol + "'");
        }

        // ---- grammar ----

        CriteriaOperator ParseOr()
        {
            var left = ParseAnd();
            while (Eat("||") || EatWord("or")) left = CriteriaOperator.Or(left, ParseAnd());
            return left;
        }

        CriteriaOperator ParseAnd()
        {
            var left = ParseNot();
            while (Eat("&&") || EatWord("and")) left = CriteriaOperator.And(left, ParseNot());
            return left;
        }

        CriteriaOperator ParseNot()
        {
            if (Eat("!", "=") || EatWord("not")) return new NotOperator(ParseNot());
            return ParseComparison();
        }

        CriteriaOperator ParseComparison()
        {
            var left = ParseAdditive();
            while (true)
            {
                BinaryOperatorType type;
                if (Eat("==") || Eat("=")) type = BinaryOperatorType.Equal;
                else if (Eat("<>") || Eat("!=")) type = BinaryOperatorType.NotEqual;
                else if (Eat("<=")) type = BinaryOperatorType.LessOrEqual;
                else if (Eat(">=")) type = BinaryOperatorType.GreaterOrEqual;
                else if (Eat("<")) type = BinaryOperatorType.Less;
                else if (Eat(">")) type = BinaryOperatorType.Greater;
                else
                {
                    int start = pos;
                    bool negate = EatWord("not");
                    var special = ParseSpecialComparison(left);
                    if (special is null)
                    {
                        pos = start;
                        if (EatWord("is"))
                        {
                            bool not = EatWord("not");
                            if (!EatWord("null")) throw Error("Expected 'Null' after 'Is'");
                            CriteriaOperator isNull = new UnaryOperator(UnaryOperatorType.IsNull, left);
                            left = not ? new NotOperator(isNull) : isNull;
                            continue;
                        }
                        return left;
                    }
                    left = negate ? new NotOperator(special) : special;
                    continue;
                }
                left = new BinaryOperator(left, ParseAdditive(), type);
            }
        }

        /// <summary>Like, In (...) and Between(a, b) after a left operand; null when none follows.</summary>
        CriteriaOperator ParseSpecialComparison(CriteriaOperator left)
        {
            if (EatWord("like")) return new BinaryOperator(left, ParseAdditive(), BinaryOperatorType.Like);
            if (EatWord("in"))
            {
                Expect("(");
                return new InOperator(left, ParseArguments());
            }
            if (EatWord("between"))
            {
                Expect("(");
                var args = ParseArguments();
                if (args.Count != 2) throw Error("Between takes two values");
                return new BetweenOperator(left, args[0], args[1]);
            }
            return null;
        }

        CriteriaOperator ParseAdditive()
        {
            var left = ParseMultiplicative();
            while (true)
            {
                if (Eat("+")) left = new BinaryOperator(left, ParseMultiplicative(), BinaryOperatorType.Plus);
                else if (Eat("-")) left = new BinaryOperator(left, ParseMultiplicative(), BinaryOperatorType.Minus);
                else return left;
            }
        }

        CriteriaOperator ParseMultiplicative()
        {
            var left = ParseUnary();
            while (true)
            {
                if (Eat("*")) left = new BinaryOperator(left, ParseUnary(), BinaryOperatorType.Multiply);
                else if (Eat("/")) left = new BinaryOperator(left, ParseUnary(), BinaryOperatorType.Divide);
                else return left;
            }
        }

        CriteriaOperator ParseUnary()
        {
            if (Eat("-"))
            {
                var operand = ParseUnary();
                return operand is OperandValue v && !(operand is OperandParameter) && TryNegate(v.Value, out object negated)
                    ? new OperandValue(negated) : new UnaryOperator(UnaryOperatorType.Minus, operand);
            }
            if (Eat("+")) return new UnaryOperator(UnaryOperatorType.Plus, ParseUnary());
            if (Eat("!", "=") || EatWord("not")) return new NotOperator(ParseUnary());
            return ParsePrimary();
        }

        static bool TryNegate(object value, out object negated)
        {
            switch (value)
            {
                case int i when i != int.MinValue: negated = -i; return true;
                case long l when l != long.MinValue: negated = -l; return true;
                case decimal m: negated = -m; return true;
                case double d: negated = -d; return true;
                case float f: negated = -f; return true;
                case short s: negated = (short)-s; return true;
                default: negated = null; return false;
            }
        }

        CriteriaOperator ParsePrimary()
        {
            SkipSpace();
            char c = Peek();
            if (c == '(')
            {
                pos++;
                var inner = ParseOr();
                Expect(")");
                return inner;
            }
            if (c == '?') return ParseParameter();
            if (c == '\'') return new OperandValue(ReadString());
            if (c == '#') return new OperandValue(ReadDate());
            if (c == '{') return new OperandValue(ReadGuid());
            if (char.IsDigit(c) || (c == '.' && char.IsDigit(Peek(1)))) return new OperandValue(ReadNumber());
            if (c == '[') return ParsePropertyPostfix(ReadBracketName());
            if (c == '^' || IsIdentStart(c))
            {
                string path = ReadPath();
                if (path.IndexOf('.') < 0)
                {
                    if (string.Equals(path, "null", StringComparison.OrdinalIgnoreCase)) return new OperandValue(null);
                    if (string.Equals(path, "true", StringComparison.OrdinalIgnoreCase)) return new OperandValue(true);
                    if (string.Equals(path, "false", StringComparison.OrdinalIgnoreCase)) return new OperandValue(false);
                    if (Keywords.Contains(path)) throw Error("Unexpected keyword '" + path + "'");
                }
                if (Eat("(")) return ParseCall(path);
                return ParsePropertyPostfix(path);
            }
            throw Error(c == '\0' ? "Unexpected end of criteria" : "Unexpected '" + c + "'");
        }

        CriteriaOperator ParseParameter()
        {
            pos++;
            if (IsIdentStart(Peek()))
            {
                int start = pos;
                while (IsIdentPart(Peek())) pos++;
                return new OperandParameter(text.Substring(start, pos - start), null);
            }
            return new OperandValue(nextParameter < parameters.Length ? parameters[nextParameter++] : null);
        }

        /// <summary>After a property: `[cond]` and/or `.Aggregate(expr)` make it an aggregate over the collection.</summary>
        CriteriaOperator ParsePropertyPostfix(string path)
        {
            SkipSpace();
            CriteriaOperator condition = null;
            bool hasCondition = false;
            if (Peek() == '[')
            {
                pos++;
                hasCondition = true;
                SkipSpace();
                if (Peek() != ']') condition = ParseOr();
                Expect("]");
            }
            SkipSpace();
            if (Peek() == '.' && IsIdentStart(Peek(1)))
            {
                pos++;
                string name = ReadIdentifier();
                if (!TryAggregate(name, out Aggregate type)) throw Error("Unknown aggregate '" + name + "'");
                Expect("(");
                return MakeAggregate(path, type, ParseArguments(), condition);
            }
            if (hasCondition) return new AggregateOperand(path, Aggregate.Exists, condition);
            return new OperandProperty(path);
        }

        CriteriaOperator ParseCall(string name)
        {
            var args = ParseArguments();
            int dot = name.LastIndexOf('.');
            if (dot >= 0)
            {
                string last = name.Substring(dot + 1);
                if (!TryAggregate(last, out Aggregate type)) throw Error("Unknown aggregate '" + last + "'");
                return MakeAggregate(name.Substring(0, dot), type, args, null);
            }
            if (TryAggregate(name, out Aggregate topLevel)) return MakeAggregate(null, topLevel, args, null);
            // Only StartsWith and Contains are built-in function types in this stub. Every other
            // name, including functions DevExpress treats as built-in such as Iif or Len, falls
            // through to a Custom FunctionOperator.
            if (Enum.TryParse(name, true, out FunctionOperatorType fn) && fn != FunctionOperatorType.None && fn != FunctionOperatorType.Custom)
                return new FunctionOperator(fn, args);
            return new FunctionOperator(name, args.ToArray());
        }

        CriteriaOperator MakeAggregate(string collection, Aggregate type, List<CriteriaOperator> args, CriteriaOperator condition)
        {
            if (args.Count > 1) throw Error(type + " takes at most one argument");
            var property = string.IsNullOrEmpty(collection) ? null : new OperandProperty(collection);
            return new AggregateOperand(property, args.Count == 1 ? args[0] : null, type, condition);
        }

        static bool TryAggregate(string name, out Aggregate type)
        {
            return Enum.TryParse(name, true, out type) && !char.IsDigit(name[0]);
        }

        /// <summary>Comma-separated expressions up to the closing parenthesis (the opening one is already read).</summary>
        List<CriteriaOperator> ParseArguments()
        {
            var args = new List<CriteriaOperator>();
            if (Eat(")")) return args;
            do args.Add(ParseOr()); while (Eat(","));
            Expect(")");
            return args;
        }

        // ---- literals and names ----

        string ReadIdentifier()
        {
            int start = pos;
            while (IsIdentPart(Peek())) pos++;
            return text.Substring(start, pos - start);
        }

        /// <summary>A bare dotted name such as `ZPAUDAccountBook.Oid` or `^.Year`.</summary>
        string ReadPath()
        {
            var sb = new StringBuilder();
            while (true)
            {
                if (Peek() == '^') { pos++; sb.Append('^'); }
                else if (IsIdentStart(Peek())) sb.Append(ReadIdentifier());
                else throw Error("Expected a property name");
                if (Peek() == '.' && (IsIdentStart(Peek(1)) || Peek(1) == '^')) { pos++; sb.Append('.'); }
                else return sb.ToString();
            }
        }

        string ReadBracketName()
        {
            pos++;
            var sb = new StringBuilder();
            while (true)
            {
                if (pos >= text.Length) throw Error("Unterminated '['");
                char c = text[pos++];
                if (c == ']') return sb.ToString().Trim();
                if (c == '\\' && pos < text.Length) c = text[pos++];
                sb.Append(c);
            }
        }

        string ReadString()
        {
            pos++;
            var sb = new StringBuilder();
            while (true)
            {
                if (pos >= text.Length) throw Error("Unterminated string literal");
                char c = text[pos++];
                if (c == '\'')
                {
                    if (Peek() != '\'') return sb.ToString();
                    pos++;
                }
                sb.Append(c);
            }
        }

        string ReadDelimited(char close, string what)
        {
            int start = ++pos;
            int end = text.IndexOf(close, start);
            if (end < 0) throw Error("Unterminated " + what);
            pos = end + 1;
            return text.Substring(start, end - start).Trim();
        }

        DateTime ReadDate()
        {
            string body = ReadDelimited('#', "date literal");
            if (DateTime.TryParse(body, Inv, DateTimeStyles.AllowWhiteSpaces, out DateTime d) ||
                DateTime.TryParse(body, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out d)) return d;
            throw Error("Invalid date '" + body + "'");
        }

        Guid ReadGuid()
        {
            string body = ReadDelimited('}', "GUID literal");
            if (Guid.TryParse(body, out Guid g)) return g;
            throw Error("Invalid GUID '" + body + "'");
        }

        object ReadNumber()
        {
            int start = pos;
            bool real = false;
            while (char.IsDigit(Peek())) pos++;
            if (Peek() == '.' && char.IsDigit(Peek(1))) { real = true; pos++; while (char.IsDigit(Peek())) pos++; }
            if ((Peek() == 'e' || Peek() == 'E') && (char.IsDigit(Peek(1)) || ((Peek(1) == '+' || Peek(1) == '-') && char.IsDigit(Peek(2)))))
            {
                real = true;
                pos += 2;
                while (char.IsDigit(Peek())) pos++;
            }
            string number = text.Substring(start, pos - start);
            string suffix = ReadIdentifier().ToLowerInvariant();
            try
            {
                switch (suffix)
                {
                    case "m": return decimal.Parse(number, NumberStyles.Float, Inv);
                    case "d": return double.Parse(number, NumberStyles.Float, Inv);
                    case "f": return float.Parse(number, NumberStyles.Float, Inv);
                    case "l": return long.Parse(number, Inv);
                    case "u": return uint.Parse(number, Inv);
                    case "ul": case "lu": return ulong.Parse(number, Inv);
                    case "s": return short.Parse(number, Inv);
                    case "us": return ushort.Parse(number, Inv);
                    case "b": return byte.Parse(number, Inv);
                    case "sb": return sbyte.Parse(number, Inv);
                    case "":
                        if (real) return double.Parse(number, NumberStyles.Float, Inv);
                        if (int.TryParse(number, NumberStyles.None, Inv, out int i)) return i;
                        if (long.TryParse(number, NumberStyles.None, Inv, out long l)) return l;
                        return decimal.Parse(number, Inv);
                }
            }
            catch (Exception e) when (e is FormatException || e is OverflowException)
            {
                throw new CriteriaParserException("Invalid number '" + number + suffix + "' in criteria: " + text, e);
            }
            throw Error("Invalid number suffix '" + suffix + "'");
        }
    }
}

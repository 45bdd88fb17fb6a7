// Stand-in for Expressive: parses and evaluates arithmetic (numbers, + - * / %, parentheses, unary signs and a few functions).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Expressive
{
    public class Expression
    {
        private static readonly Dictionary<string, Func<double[], double>> Functions =
            new Dictionary<string, Func<double[], double>>(StringComparer.OrdinalIgnoreCase)
            {
                { "Abs", a => Math.Abs(a[0]) },
                { "Ceiling", a => Math.Ceiling(a[0]) },
                { "Floor", a => Math.Floor(a[0]) },
                { "Round", a => a.Length > 1 ? Math.Round(a[0], (int)a[1], MidpointRounding.AwayFromZero) : Math.Round(a[0], MidpointRounding.AwayFromZero) },
                { "Truncate", a => Math.Truncate(a[0]) },
                { "Sqrt", a => Math.Sqrt(a[0]) },
                { "Pow", a => Math.Pow(a[0], a[1]) },
                { "Max", a => Math.Max(a[0], a[1]) },
                { "Min", a => Math.Min(a[0], a[1]) }
            };

        private readonly string _expression;
        private int _pos;

        public Expression(string expression)
        {
            _expression = expression ?? string.Empty;
        }

        public object Evaluate()
        {
            _pos = 0;
            double value = ParseSum();
            SkipSpaces();
            if (_pos < _expression.Length)
            {
                throw new ExpressiveException("Unexpected '" + _expression[_pos] + "' at " + _pos + " in: " + _expression);
            }
            return value;
        }

        private double ParseSum()
        {
            double value = ParseProduct();
            while (true)
            {
                if (Take('+')) value += ParseProduct();
                else if (Take('-')) value -= ParseProduct();
                else return value;
            }
        }

        private double ParseProduct()
        {
            double value = ParseUnary();
            while (true)
            {
                if (Take('*')) value *= ParseUnary();
                else if (Take('/')) value /= ParseUnary();
                else if (Take('%')) value %= ParseUnary();
                else return value;
            }
        }

        private double ParseUnary()
        {
            if (Take('-')) return -ParseUnary();
            if (Take('+')) return ParseUnary();
            return ParsePrimary();
        }

        private double ParsePrimary()
        {
            SkipSpaces();
            if (Take('('))
            {
                double inner = ParseSum();
                Expect(')');
                return inner;
            }
            int start = _pos;
            if (_pos < _expression.Length && (char.IsDigit(_expression[_pos]) || _expression[_pos] == '.'))
            {
                while (_pos < _expression.Length && (char.IsDigit(_expression[_pos]) || _expression[_pos] == '.')) _pos++;
                if (_pos < _expression.Length && (_expression[_pos] == 'E' || _expression[_pos] == 'e'))
                {
                    _pos++;
                    if (_pos < _expression.Length && (_expression[_pos] == '+' || _expression[_pos] == '-')) _pos++;
                    while (_pos < _expression.Length && char.IsDigit(_expression[_pos])) _pos++;
                }
                return double.Parse(_expression.Substring(start, _pos - start), NumberStyles.Float, CultureInfo.InvariantCulture);
            }
            while (_pos < _expression.Length && char.IsLetter(_expression[_pos])) _pos++;
            string name = _expression.Substring(start, _pos - start);
            Func<double[], double> function;
            if (name.Length == 0 || !Functions.TryGetValue(name, out function))
            {
                throw new ExpressiveException("Unknown token at " + start + " in: " + _expression);
            }
            Expect('(');
            var args = new List<double> { ParseSum() };
            while (Take(',')) args.Add(ParseSum());
            Expect(')');
            return function(args.ToArray());
        }

        private void SkipSpaces()
        {
            while (_pos < _expression.Length && char.IsWhiteSpace(_expression[_pos])) _pos++;
        }

        private bool Take(char c)
        {
            SkipSpaces();
            if (_pos < _expression.Length && _expression[_pos] == c)
            {
                _pos++;
                return true;
            }
            return false;
        }

        private void Expect(char c)
        {
            if (!Take(c))
            {
                throw new ExpressiveException("'" + c + "' expected at " + _pos + " in: " + _expression);
            }
        }
    }

    public class ExpressiveException : Exception
    {
        public ExpressiveException(string message) : base(message)
        {
        }
    }
}

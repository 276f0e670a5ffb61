// Stand-in for MVTec HALCON's .NET library (HTuple): a list of numbers and strings with the
// conversions and operators that the program calls. Own code, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace HalconDotNet
{
    [Serializable]
    public class HTuple
    {
        internal readonly object[] v;

        /// <summary>
        /// Every number, integer or not, is stored as a double, so 5 / 2 gives 2.5; HALCON keeps
        /// integers and divides them as integers.
        /// </summary>
        public HTuple(params object[] values)
        {
            var list = new List<object>();
            foreach (object o in values)
            {
                if (o is HTuple t) list.AddRange(t.v);
                else if (o is string) list.Add(o);
                else list.Add(Convert.ToDouble(o));
            }
            v = list.ToArray();
        }

        public int Length => v.Length;

        public int TupleLength() => v.Length;

        public HTuple this[int i] => new HTuple(v[i]);

        public double D => Convert.ToDouble(v[0]);

        internal double[] DArr => v.Select(Convert.ToDouble).ToArray();

        public HTuple TupleConcat(params HTuple[] t) => new HTuple(new object[] { this }.Concat(t).ToArray());

        public HTuple TupleRad() => Map(x => x * Math.PI / 180);

        public HTuple TupleDeg() => Map(x => x * 180 / Math.PI);

        internal HTuple Map(Func<double, double> f) => new HTuple(DArr.Select(f).Cast<object>().ToArray());

        public override string ToString() => string.Join(",", v.Select(o => o.ToString()));

        public static implicit operator HTuple(int x) => new HTuple(x);
        public static implicit operator HTuple(double x) => new HTuple(x);
        public static implicit operator HTuple(string x) => new HTuple(x);
        public static implicit operator int(HTuple t) => (int)t.D;
        public static implicit operator double(HTuple t) => t.D;
        public static implicit operator string(HTuple t) => t.v[0] as string ?? t.v[0].ToString();

        /// <summary>
        /// Tuples of different lengths, neither of length one, end in an index error rather than a
        /// HALCON exception.
        /// </summary>
        static HTuple Op(HTuple a, HTuple b, Func<double, double, double> f)
        {
            int n = Math.Max(a.Length, b.Length);
            double[] x = a.DArr, y = b.DArr;
            var r = new object[n];
            for (int i = 0; i < n; i++)
                r[i] = f(x[x.Length == 1 ? 0 : i], y[y.Length == 1 ? 0 : i]);
            return new HTuple(r);
        }

        public static HTuple operator -(HTuple a) => a.Map(x => -x);
        public static HTuple operator +(HTuple a, HTuple b) => Op(a, b, (x, y) => x + y);
        public static HTuple operator +(HTuple a, double b) => Op(a, b, (x, y) => x + y);
        public static HTuple operator +(double a, HTuple b) => Op(a, b, (x, y) => x + y);
        public static HTuple operator +(HTuple a, int b) => Op(a, b, (x, y) => x + y);
        public static HTuple operator +(int a, HTuple b) => Op(a, b, (x, y) => x + y);
        public static HTuple operator -(HTuple a, HTuple b) => Op(a, b, (x, y) => x - y);
        public static HTuple operator -(HTuple a, double b) => Op(a, b, (x, y) => x - y);
        public static HTuple operator -(double a, HTuple b) => Op(a, b, (x, y) => x - y);
        public static HTuple operator -(HTuple a, int b) => Op(a, b, (x, y) => x - y);
        public static HTuple operator -(int a, HTuple b) => Op(a, b, (x, y) => x - y);
        public static HTuple operator /(HTuple a, HTuple b) => Op(a, b, (x, y) => x / y);
        public static HTuple operator /(HTuple a, double b) => Op(a, b, (x, y) => x / y);
        public static HTuple operator /(double a, HTuple b) => Op(a, b, (x, y) => x / y);
        public static HTuple operator /(HTuple a, int b) => Op(a, b, (x, y) => x / y);
        public static HTuple operator /(int a, HTuple b) => Op(a, b, (x, y) => x / y);
    }
}

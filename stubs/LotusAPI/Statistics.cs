// Stand-in for the vendor's LotusAPI.Statistics: descriptive statistics, process capability and histograms.
using System;
using System.Linq;
using LotusAPI.Math;

namespace LotusAPI.Statistics
{
    /// <summary>Statistics of a sample; the "S" values use n-1, the "P" values n.</summary>
    public class Stats
    {
        public int Count { get; private set; }
        public double Mean, StdDevS, StdDevP, Median, Mode, Min, Max, Range, MidRange, VarianceS, VarianceP, CVS, CVP;

        public static Stats Compute(double[] data)
        {
            var s = new Stats { Count = data.Length };
            if (data.Length == 0) return s;
            var sorted = data.OrderBy(x => x).ToArray();
            int n = sorted.Length;
            s.Mean = sorted.Average();
            double ss = sorted.Sum(x => (x - s.Mean) * (x - s.Mean));
            s.VarianceP = ss / n;
            s.VarianceS = n > 1 ? ss / (n - 1) : 0;
            s.StdDevP = System.Math.Sqrt(s.VarianceP);
            s.StdDevS = System.Math.Sqrt(s.VarianceS);
            s.Median = n % 2 == 1 ? sorted[n / 2] : (sorted[n / 2 - 1] + sorted[n / 2]) / 2;
            // The most frequent value; among equally frequent values the smallest.
            s.Mode = sorted.GroupBy(x => x).OrderByDescending(g => g.Count()).ThenBy(g => g.Key).First().Key;
            s.Min = sorted[0];
            s.Max = sorted[n - 1];
            s.Range = s.Max - s.Min;
            s.MidRange = (s.Max + s.Min) / 2;
            s.CVS = s.StdDevS / s.Mean;
            s.CVP = s.StdDevP / s.Mean;
            return s;
        }

        public double ComputeCp(double lsl, double usl) => (usl - lsl) / (6 * StdDevS);
        public double ComputeCpL(double lsl) => (Mean - lsl) / (3 * StdDevS);
        public double ComputeCpU(double usl) => (usl - Mean) / (3 * StdDevS);
        public double ComputeCpk(double lsl, double usl) => System.Math.Min(ComputeCpL(lsl), ComputeCpU(usl));
        public double ComputeLowerLimit(double k) => Mean - k * StdDevS;
        public double ComputeUpperLimit(double k) => Mean + k * StdDevS;

        /// <summary>Normal probability density at x for this mean and sample deviation.</summary>
        public double ComputeScore(double x) => System.Math.Exp(-0.5 * System.Math.Pow((x - Mean) / StdDevS, 2)) / (StdDevS * System.Math.Sqrt(2 * System.Math.PI));

        public override string ToString() =>
            $"Count={Count} Mean={Mean} StdDevS={StdDevS} StdDevP={StdDevP} Median={Median} Mode={Mode} Min={Min} Max={Max} Range={Range}";
    }

    public static class Utils
    {
        /// <summary>
        /// Histogram of bins equal bins over [lo, hi]: X is each bin's centre, Y its count, or with
        /// density set, count / (n * bin width) so it is comparable with ComputeScore. Values
        /// outside [lo, hi] are not counted.
        /// </summary>
        public static Point2d[] CalcHistogramEx(double[] data, double lo, double hi, int bins, bool density)
        {
            double w = (hi - lo) / bins;
            var counts = new double[bins];
            foreach (var x in data.Where(x => x >= lo && x <= hi))
                counts[System.Math.Min(bins - 1, (int)((x - lo) / w))]++;
            return Enumerable.Range(0, bins).Select(i => new Point2d(lo + (i + 0.5) * w, density ? counts[i] / (data.Length * w) : counts[i])).ToArray();
        }
    }
}

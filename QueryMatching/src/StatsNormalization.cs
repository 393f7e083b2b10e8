/*
 * Computes means and sample standard deviations over double arrays, int arrays, ArrayLists,
 * Hashtable values and one column of a 2D array, then places a score on a scale by standardizing
 * it against a given mean and deviation. The ArrayList and Hashtable deviations call the matching
 * GetAvg and sum squared differences from it, while the array forms use a single-pass sum and
 * sum-of-squares formula. StatisticalNormalization takes the mean and deviation as arguments, so
 * callers compute them first with the Get methods.
 */
using System;
using System.Collections;

namespace QueryMatching
{
    public class StatsNormalization
    {
        public StatsNormalization()
        {
        }

        #region Get method

        public double GetAvg(double[] num)
        {
            double result = 0;
            for (int i = 0; i < num.Length; i++)
            {
                result = result + num[i];
            }
            // An empty array gives 0/0, so the result is NaN rather than an exception.
            double avg = result / Convert.ToDouble(num.Length);
            return avg;
        }

        public double GetAvg(int[] num)
        {
            double result = 0;
            for (int i = 0; i < num.Length; i++)
            {
                result = result + num[i];
            }
            double avg = result / Convert.ToDouble(num.Length);
            return avg;
        }

        public double GetAvg(ArrayList num)
        {
            double result = 0;
            for (int i = 0; i < num.Count; i++)
            {
                // Each element must be a boxed double; a boxed int throws InvalidCastException
                // when unboxed.
                result = result + (double)num[i];
            }
            double avg = result / Convert.ToDouble(num.Count);
            return avg;
        }

        public double GetAvg(Hashtable num)
        {
            double result = 0;
            foreach (object o in num.Keys)
            {
                // Averages the stored values, not the keys, with the same boxed-double rule.
                result = result + (double)num[o];
            }
            double avg = result / Convert.ToDouble(num.Count);
            return avg;
        }

        public double GetStandardDeviation(ArrayList num)
        {
            double power = 0;
            double avg = GetAvg(num);
            for (int i = 0; i < num.Count; i++)
            {
                power = power + Math.Pow((double)num[i] - avg, 2);
            }
            double count = (double)num.Count;
            // Dividing by n−1 gives the sample deviation; a single element gives 0/0 = NaN, which
            // StatisticalNormalization treats as no deviation.
            double stdDev = Math.Sqrt(power / (count - 1));
            return stdDev;
        }

        public double GetStandardDeviation(Hashtable num)
        {
            double power = 0;
            double avg = GetAvg(num);
            foreach (object o in num.Keys)
            {
                power = power + Math.Pow((double)num[o] - avg, 2);
            }
            double count = (double)num.Count;
            double stdDev = Math.Sqrt(power / (count - 1));
            return stdDev;
        }

        public double GetStandardDeviation(double[] num)
        {
            double result = 0;
            double sumOfSquares = 0;
            for (int i = 0; i < num.Length; i++)
            {
                result = result + num[i];
                sumOfSquares = sumOfSquares + Math.Pow(num[i], 2);
            }
            // Single-pass form n·Σx² − (Σx)² over n(n−1); for {1,2,3}: 3·14 − 36 = 6, and 6/6
            // gives 1.
            double numerator = num.Length * sumOfSquares - Math.Pow(result, 2);
            double denominator = (double)num.Length * ((double)num.Length - 1);
            double stdDev = Math.Sqrt(numerator / denominator);
            return stdDev;
        }

        public double GetStandardDeviation(double[,] num, int col)
        {
            double result = 0;
            double sumOfSquares = 0;

            // Rows are dimension 0, and col must lie within dimension 1 or indexing throws
            // IndexOutOfRangeException.
            int length = num.GetLength(0);

            for (int i = 0; i < length; i++)
            {
                result = result + num[i, col];
                sumOfSquares = sumOfSquares + Math.Pow(num[i, col], 2);
            }
            double numerator = length * sumOfSquares - Math.Pow(result, 2);
            double lengthTemp = Convert.ToDouble(length);
            double denominator = lengthTemp * (lengthTemp - 1);
            double stdDev = Math.Sqrt(numerator / denominator);
            return stdDev;
        }

        #endregion


        public double StatisticalNormalization(double num, double average, double stdDev)
        {
            double result;

            // With zero deviation, or none (a single score gives NaN), the raw difference from the
            // average is used instead of dividing by it.
            if (!stdDev.Equals(0) && !double.IsNaN(stdDev))
                result = (num - average) / stdDev;
            else result = num - average;

            // Maps z-scores from −3 to 3 onto 0 to 1; for example, z = 1.5 gives 4.5/6 = 0.75, and
            // scores beyond ±3 fall outside that range.
            result += 3;
            result /= 6;

            return result;
        }
    }
}

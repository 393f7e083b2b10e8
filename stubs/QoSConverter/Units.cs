// A small working stand-in for the QoS converter servers' unit arithmetic: units of time, rates per unit of
// time and percentages, with the unit names that the fit-criteria screens offer (seconds, perMinute, percent, ...).
using System;

namespace QoSConverter
{
    public static class Units
    {
        static readonly string[] Times = { "picoseconds", "nanoseconds", "microseconds", "milliseconds", "seconds", "minutes", "hours", "days", "weeks", "months", "years" };
        static readonly double[] Seconds = { 1e-12, 1e-9, 1e-6, 1e-3, 1, 60, 3600, 86400, 604800, 2629800, 31557600 };

        // Seconds in one of the unit ("hours" or "hour" gives 3600), or 0 for no unit of time.
        public static double TimeUnit(string unit)
        {
            string u = (unit ?? "").Trim().ToLowerInvariant();
            if (!u.EndsWith("s")) u += "s";
            int i = Array.IndexOf(Times, u);
            return i < 0 ? 0 : Seconds[i];
        }

        // Converts magnitude from one unit to another of the same kind; throws when they can't be converted.
        public static double Convert(string sourceUnit, double magnitude, string targetUnit)
        {
            string s = (sourceUnit ?? "").Trim(), t = (targetUnit ?? "").Trim();
            if (string.Equals(s, t, StringComparison.OrdinalIgnoreCase)) return magnitude;
            double ts = TimeUnit(s), tt = TimeUnit(t);
            if (ts > 0 && tt > 0) return magnitude * ts / tt;
            double rs = Rate(s), rt = Rate(t);
            if (rs > 0 && rt > 0) return magnitude * rt / rs;
            if (Percent(s) > 0 && Percent(t) > 0) return magnitude * Percent(s) / Percent(t);
            throw new ArgumentException("Units " + s + " and " + t + " can't be converted into each other.");
        }

        // Seconds of the period of a rate unit ("perMinute" gives 60), or 0.
        public static double Rate(string unit)
        {
            return unit.StartsWith("per", StringComparison.OrdinalIgnoreCase) ? TimeUnit(unit.Substring(3)) : 0;
        }

        static double Percent(string unit)
        {
            switch (unit.ToLowerInvariant()) { case "percent": case "%": return 1; case "fraction": case "ratio": return 100; default: return 0; }
        }
    }
}

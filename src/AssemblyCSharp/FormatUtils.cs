using System;
using System.Globalization;

namespace AssemblyCSharp {
	/// <summary>
	/// Number and time formatting for the labels. Big numbers are shortened with a suffix per power
	/// of 1000: K, M, B, T, then aa, ab, ... az, ba, ... (1234 gives "1.23K", 5600000 gives
	/// "5.6M"); numbers under 1000 are shown whole.
	/// </summary>
	public static class FormatUtils {
		static readonly CultureInfo culture = CultureInfo.InvariantCulture;
		static readonly string[] namedSuffixes = { "", "K", "M", "B", "T" };

		/// <summary>
		/// Suffix of the power-of-1000 group: 1 K, 2 M, 3 B, 4 T, 5 aa, 6 ab, ... 30 az, 31 ba.
		/// </summary>
		static string Suffix(int group) {
			if (group < namedSuffixes.Length) {
				return namedSuffixes[group];
			}
			int index = group - namedSuffixes.Length;
			char first = (char)('a' + (index / 26) % 26);
			char second = (char)('a' + index % 26);
			return first.ToString() + second;
		}

		/// <summary>
		/// Shortens a number with the suffix of its power of 1000, keeping up to the given number
		/// of decimals; under 1000 the number is floored and shown whole.
		/// </summary>
		static string Shorten(double value, int decimals) {
			if (double.IsNaN(value)) {
				return "0";
			}
			if (double.IsInfinity(value)) {
				return value > 0 ? "∞" : "-∞";
			}
			string sign = value < 0 ? "-" : "";
			double abs = Math.Abs(value);
			if (abs < 1000) {
				return sign + Math.Floor(abs).ToString("0", culture);
			}
			int group = (int)Math.Floor(Math.Log10(abs) / 3);
			double scaled = abs / Math.Pow(1000, group);
			// Rounding can give 1000.00: move up a group then.
			double factor = Math.Pow(10, decimals);
			scaled = Math.Floor(scaled * factor * (1 + 1e-12)) / factor;
			if (scaled >= 1000) {
				group++;
				scaled = scaled / 1000;
			}
			string pattern = decimals > 0 ? "0." + new string('#', decimals) : "0";
			return sign + scaled.ToString(pattern, culture) + Suffix(group);
		}

		public static string FormatCoins(double value) {
			return Shorten(value, 2);
		}

		public static string FormatCostNoSign(double value) {
			return Shorten(value, 2);
		}

		/// <summary>
		/// A cost written out in full with thousands separators ("1,234,567"); from a trillion on it
		/// is shortened with a suffix.
		/// </summary>
		public static string FormatLongCostNoSign(double value) {
			if (Math.Abs(value) < 1e12) {
				return Math.Floor(value).ToString("#,0", culture);
			}
			return Shorten(value, 3);
		}

		/// <summary>
		/// Damage per second, skill values and counters: under 1000 with up to one decimal
		/// ("12.5"), above shortened.
		/// </summary>
		public static string FormatDPS(double value) {
			if (Math.Abs(value) < 1000) {
				return (Math.Floor(value * 10) / 10).ToString("0.#", culture);
			}
			return Shorten(value, 2);
		}

		/// <summary>
		/// A co-op hit's damage in full, as the other player's double.TryParse reads it back.
		/// </summary>
		public static string FormatDMG(double value) {
			return value.ToString();
		}

		public static string FormatHP(double value) {
			return Shorten(Math.Ceiling(value), 2);
		}

		public static string FormatPickCoin(double value) {
			return "+" + Shorten(value, 2);
		}

		public static string FormatKilledEnemy(double value) {
			return Math.Floor(value).ToString("#,0", culture);
		}

		/// <summary>
		/// A whole number with thousands separators: 1234.7 gives "1,234"; a value from floats keeps
		/// its own figure (150 × 1.8f, 269.99999, gives "270").
		/// </summary>
		public static string FormatNoDecimal(double value) {
			if (Math.Abs(value) >= 1e15) {
				return Shorten(value, 2);
			}
			return Math.Floor(value + Math.Abs(value) * 1e-7).ToString("#,0", culture);
		}

		/// <summary>
		/// Up to one decimal: 1.25 gives "1.2", 120 gives "120", and a float's 1.8 (1.79999995) "1.8".
		/// </summary>
		public static string FormatOneDecimal(double value) {
			if (Math.Abs(value) >= 1e15) {
				return Shorten(value, 2);
			}
			return (Math.Floor((value + Math.Abs(value) * 1e-7) * 10) / 10).ToString("#,0.#", culture);
		}

		/// <summary>
		/// Two decimals: 1.5 gives "1.50".
		/// </summary>
		public static string FormatTwoDecimal(double value) {
			return value.ToString("0.00", culture);
		}

		/// <summary>
		/// A skill's effect value for "&lt;VALUE&gt;" in its description: up to one decimal.
		/// </summary>
		public static string FormatSkillPower(double value) {
			return FormatDPS(value);
		}

		/// <summary>
		/// Seconds with hundredths, "ss.ss": 5.256 gives "05.25".
		/// </summary>
		public static string FormatTimeInSSss(double seconds) {
			if (seconds < 0) {
				seconds = 0;
			}
			double hundredths = Math.Floor(seconds * 100 * (1 + 1e-12)) / 100;
			return hundredths.ToString("00.00", culture);
		}

		/// <summary>
		/// Minutes and seconds, "mm:ss": 75 gives "01:15".
		/// </summary>
		public static string TimeInMin(double seconds) {
			long total = WholeSeconds(seconds);
			return (total / 60).ToString("00", culture) + ":" + (total % 60).ToString("00", culture);
		}

		/// <summary>
		/// Hours, minutes and seconds, "hh:mm:ss": 3725 gives "01:02:05".
		/// </summary>
		public static string TimeInMinHour(double seconds) {
			long total = WholeSeconds(seconds);
			return (total / 3600).ToString("00", culture) + ":" + (total / 60 % 60).ToString("00", culture) + ":" + (total % 60).ToString("00", culture);
		}

		static long WholeSeconds(double seconds) {
			if (double.IsNaN(seconds) || seconds <= 0) {
				return 0;
			}
			return (long)Math.Ceiling(seconds - 1e-9);
		}
	}
}

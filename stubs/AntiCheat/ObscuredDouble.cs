// Stand-in for Anti-Cheat Toolkit's ObscuredDouble (CodeStage.AntiCheat.ObscuredTypes): a double kept as is
// (no in-memory masking), converting implicitly from and to double, so arithmetic and comparisons run
// on the plain value.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	/// <summary>
	/// Serialization stores the plain value, unlike Anti-Cheat Toolkit, whose serialized fields
	/// hold an encrypted value and its key, so data saved through this stub differs in form.
	/// </summary>
	[Serializable]
	public struct ObscuredDouble : IEquatable<ObscuredDouble>, IComparable<ObscuredDouble>, IComparable<double>, IComparable, IFormattable
	{
		private double value;

		private ObscuredDouble(double value)
		{
			this.value = value;
		}

		public static implicit operator ObscuredDouble(double value)
		{
			return new ObscuredDouble(value);
		}

		public static implicit operator double(ObscuredDouble value)
		{
			return value.value;
		}

		public static ObscuredDouble operator ++(ObscuredDouble input)
		{
			return new ObscuredDouble(input.value + 1);
		}

		public override bool Equals(object obj)
		{
			return obj is ObscuredDouble && Equals((ObscuredDouble)obj);
		}

		public bool Equals(ObscuredDouble obj)
		{
			return value.Equals(obj.value);
		}

		public override int GetHashCode()
		{
			return value.GetHashCode();
		}

		public int CompareTo(ObscuredDouble other)
		{
			return value.CompareTo(other.value);
		}

		public int CompareTo(double other)
		{
			return value.CompareTo(other);
		}

		public int CompareTo(object obj)
		{
			if (obj == null) return 1;
			if (obj is ObscuredDouble) return CompareTo((ObscuredDouble)obj);
			if (obj is double) return CompareTo((double)obj);
			throw new ArgumentException("Argument must be ObscuredDouble or double");
		}

		public override string ToString()
		{
			return value.ToString();
		}

		public string ToString(string format, IFormatProvider provider)
		{
			return value.ToString(format, provider);
		}
	}
}

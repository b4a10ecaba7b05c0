// Stand-in for Anti-Cheat Toolkit's ObscuredFloat (CodeStage.AntiCheat.ObscuredTypes): a float kept as is
// (no in-memory masking), converting implicitly from and to float, so arithmetic and comparisons run
// on the plain value.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	/// <summary>
	/// Wraps one float and leaves equality, hashing, ordering and formatting to float itself, so
	/// two wrappers that hold NaN count as equal, as float.Equals does.
	/// </summary>
	[Serializable]
	public struct ObscuredFloat : IEquatable<ObscuredFloat>, IComparable<ObscuredFloat>, IComparable<float>, IComparable, IFormattable
	{
		private float value;

		private ObscuredFloat(float value)
		{
			this.value = value;
		}

		public static implicit operator ObscuredFloat(float value)
		{
			return new ObscuredFloat(value);
		}

		public static implicit operator float(ObscuredFloat value)
		{
			return value.value;
		}

		public override bool Equals(object obj)
		{
			return obj is ObscuredFloat && Equals((ObscuredFloat)obj);
		}

		public bool Equals(ObscuredFloat obj)
		{
			return value.Equals(obj.value);
		}

		public override int GetHashCode()
		{
			return value.GetHashCode();
		}

		public int CompareTo(ObscuredFloat other)
		{
			return value.CompareTo(other.value);
		}

		public int CompareTo(float other)
		{
			return value.CompareTo(other);
		}

		public int CompareTo(object obj)
		{
			if (obj == null) return 1;
			if (obj is ObscuredFloat) return CompareTo((ObscuredFloat)obj);
			if (obj is float) return CompareTo((float)obj);
			throw new ArgumentException("Argument must be ObscuredFloat or float");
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

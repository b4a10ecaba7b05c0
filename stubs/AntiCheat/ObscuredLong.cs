// Stand-in for Anti-Cheat Toolkit's ObscuredLong (CodeStage.AntiCheat.ObscuredTypes): a long kept as is
// (no in-memory masking), converting implicitly from and to long, so arithmetic and comparisons run
// on the plain value.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	/// <summary>
	/// Wraps one long and leaves equality, hashing, ordering and formatting to long itself;
	/// comparing with a null object gives 1, and comparing with any type other than these two
	/// throws.
	/// </summary>
	[Serializable]
	public struct ObscuredLong : IEquatable<ObscuredLong>, IComparable<ObscuredLong>, IComparable<long>, IComparable, IFormattable
	{
		private long value;

		private ObscuredLong(long value)
		{
			this.value = value;
		}

		public static implicit operator ObscuredLong(long value)
		{
			return new ObscuredLong(value);
		}

		public static implicit operator long(ObscuredLong value)
		{
			return value.value;
		}

		public override bool Equals(object obj)
		{
			return obj is ObscuredLong && Equals((ObscuredLong)obj);
		}

		public bool Equals(ObscuredLong obj)
		{
			return value.Equals(obj.value);
		}

		public override int GetHashCode()
		{
			return value.GetHashCode();
		}

		public int CompareTo(ObscuredLong other)
		{
			return value.CompareTo(other.value);
		}

		public int CompareTo(long other)
		{
			return value.CompareTo(other);
		}

		public int CompareTo(object obj)
		{
			if (obj == null) return 1;
			if (obj is ObscuredLong) return CompareTo((ObscuredLong)obj);
			if (obj is long) return CompareTo((long)obj);
			throw new ArgumentException("Argument must be ObscuredLong or long");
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

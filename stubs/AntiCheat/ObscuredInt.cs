// Stand-in for Anti-Cheat Toolkit's ObscuredInt (CodeStage.AntiCheat.ObscuredTypes): an int kept as is
// (no in-memory masking), converting implicitly from and to int, so arithmetic and comparisons run
// on the plain value.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	/// <summary>
	/// Serialization stores the plain int, unlike Anti-Cheat Toolkit, whose serialized fields hold
	/// an encrypted value and its key, so saved data differs in form.
	/// </summary>
	[Serializable]
	public struct ObscuredInt : IEquatable<ObscuredInt>, IComparable<ObscuredInt>, IComparable<int>, IComparable, IFormattable
	{
		private int value;

		private ObscuredInt(int value)
		{
			this.value = value;
		}

		public static implicit operator ObscuredInt(int value)
		{
			return new ObscuredInt(value);
		}

		public static implicit operator int(ObscuredInt value)
		{
			return value.value;
		}

		public static ObscuredInt operator ++(ObscuredInt input)
		{
			return new ObscuredInt(input.value + 1);
		}

		public override bool Equals(object obj)
		{
			return obj is ObscuredInt && Equals((ObscuredInt)obj);
		}

		public bool Equals(ObscuredInt obj)
		{
			return value.Equals(obj.value);
		}

		public override int GetHashCode()
		{
			return value.GetHashCode();
		}

		public int CompareTo(ObscuredInt other)
		{
			return value.CompareTo(other.value);
		}

		public int CompareTo(int other)
		{
			return value.CompareTo(other);
		}

		public int CompareTo(object obj)
		{
			if (obj == null) return 1;
			if (obj is ObscuredInt) return CompareTo((ObscuredInt)obj);
			if (obj is int) return CompareTo((int)obj);
			throw new ArgumentException("Argument must be ObscuredInt or int");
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

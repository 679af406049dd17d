// Replacement for CodeStage Anti-Cheat's ObscuredInt: a plain int with the same conversions.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public struct ObscuredInt : IEquatable<ObscuredInt>, IComparable<ObscuredInt>
	{
		readonly int value;
		ObscuredInt(int v) { value = v; }
		public static implicit operator ObscuredInt(int v) => new ObscuredInt(v);
		public static implicit operator int(ObscuredInt v) => v.value;
		public static ObscuredInt operator ++(ObscuredInt v) => new ObscuredInt(v.value + 1);
		public static ObscuredInt operator --(ObscuredInt v) => new ObscuredInt(v.value - 1);
		public bool Equals(ObscuredInt o) => value == o.value;
		public int CompareTo(ObscuredInt o) => value.CompareTo(o.value);
		public override bool Equals(object o) => o is ObscuredInt x && x.value == value;
		public override int GetHashCode() => value.GetHashCode();
		public override string ToString() => value.ToString();
		public string ToString(string format) => value.ToString(format);
	}
}

// Stand-in for the BigNumber library's BigInteger: a class over System.Numerics.BigInteger.
namespace BigNumber
{
    public class BigInteger
    {
        readonly System.Numerics.BigInteger _value;
        BigInteger(System.Numerics.BigInteger p_value) { _value = p_value; }
        public BigInteger(string p_decimal) { _value = System.Numerics.BigInteger.Parse(p_decimal); }
        public BigInteger(long p_value) { _value = p_value; }

        public static implicit operator BigInteger(int p_value) { return new BigInteger(p_value); }
        public static implicit operator BigInteger(long p_value) { return new BigInteger(p_value); }

        public static BigInteger operator +(BigInteger a, BigInteger b) { return new BigInteger(a._value + b._value); }
        public static BigInteger operator -(BigInteger a, BigInteger b) { return new BigInteger(a._value - b._value); }
        public static BigInteger operator *(BigInteger a, BigInteger b) { return new BigInteger(a._value * b._value); }
        public static BigInteger operator /(BigInteger a, BigInteger b) { return new BigInteger(a._value / b._value); }
        public static BigInteger operator %(BigInteger a, BigInteger b) { return new BigInteger(a._value % b._value); }
        public static bool operator <(BigInteger a, BigInteger b) { return a._value < b._value; }
        public static bool operator >(BigInteger a, BigInteger b) { return a._value > b._value; }
        public static bool operator <=(BigInteger a, BigInteger b) { return a._value <= b._value; }
        public static bool operator >=(BigInteger a, BigInteger b) { return a._value >= b._value; }
        public static bool operator ==(BigInteger a, BigInteger b) { return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : !ReferenceEquals(b, null) && a._value == b._value; }
        public static bool operator !=(BigInteger a, BigInteger b) { return !(a == b); }
        public override bool Equals(object o) { return o is BigInteger b && this == b; }
        public override int GetHashCode() { return _value.GetHashCode(); }
        public override string ToString() { return _value.ToString(); }
    }
}

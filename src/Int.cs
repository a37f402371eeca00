namespace MyTools
{
    /// <summary>
    /// An int kept as a value of its own type; converts to and from int both ways.
    /// </summary>
    public struct Int
    {
        private int value;

        public Int(int _value)
        {
            value = _value;
        }

        public static implicit operator int(Int _int)
        {
            return _int.value;
        }

        public static implicit operator Int(int _value)
        {
            return new Int(_value);
        }

        public override string ToString()
        {
            return value.ToString();
        }
    }
}

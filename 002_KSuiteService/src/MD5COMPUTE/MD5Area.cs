namespace MD5COMPUTE
{
    /// <summary>
    /// A region of values given by a start and a size, both ints.
    /// </summary>
    public struct MD5Area
    {
        public int Start;
        public int Size;
    }
}

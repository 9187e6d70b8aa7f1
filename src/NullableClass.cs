namespace CSMW_Editor
{
    /// <summary>
    /// Holds a value by reference, so a delegate that writes Value changes what every other holder
    /// of the same object reads.
    /// </summary>
    class NullableClass<T>
    {
        public T Value;
    }
}

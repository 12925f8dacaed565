namespace ElectricalAddinSDK.Misc
{
    /// <summary>
    /// ATTENTION !
    /// Before using this class, make sure this is really an option for yourApi, instead of using 
    /// values from which you know other parts of the code could return null.
    /// Whenever possible, use compile-time instead of run-time. For example, if for some reasons 
    /// you have to use boxing/unboxing and know the type, make sure to implicitly cast before 
    /// unboxing, without depending on run-time value.
    /// An example of a use case is for value types where you cant use nullable (switch case for 
    /// example), instead of transforming the return value of the method, or returning an empty/null object.
    /// </summary>
    public class Optional<T>
    {
        private readonly T storedValue;
        private readonly bool hasValue;

        public bool HasValue => hasValue;

        /// <summary>
        /// An empty Optional returns default(T) instead of throwing. For value types that cannot be
        /// told apart from a stored zero, so check HasValue.
        /// </summary>
        public T Value
        {
            get
            {
                if (!hasValue)
                    return default(T);
                return storedValue;
            }
        }

        /// <summary>
        /// A stored null still counts as a value: HasValue is true and ToString returns "null".
        /// </summary>
        public Optional(T value)
        {
            storedValue = value;
            hasValue = true;
        }

        public Optional()
        {
            hasValue = false;
        }

        public T ValueOr(T defaultValue)
        {
            if (!hasValue)
                return defaultValue;
            return storedValue;
        }

        public override string ToString()
        {
            if (!hasValue)
                return "No value";
            return storedValue?.ToString() ?? "null";
        }
    }
}

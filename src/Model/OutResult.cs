/*
 * Mutable boxes that coroutines fill in to hand a result back to their caller.
 */
namespace Model
{
    public class OutResult<T>
    {
        public T value;
    }

    public class EmpyOutResult
    {
        static public OutResult<bool> boolValue;
    }

    public class BoolResult : OutResult<bool>
    {
    }
}

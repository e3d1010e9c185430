/*
 * Delegate type for methods that take one untyped object and return nothing.
 */
namespace measure
{
    public delegate void call_func_d(object param);
}

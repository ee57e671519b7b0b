/*
 * Declares a parameterless, void-returning delegate type used as a completion callback.
 */
using Facebook.Unity;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
}

/*
 * Three HTTP verbs numbered 0 to 2, so a default value is GET.
 */
using Facebook.Unity;

namespace Facebook.Unity
{
    public enum HttpMethod
    {
        GET,
        POST,
        DELETE
    }
}

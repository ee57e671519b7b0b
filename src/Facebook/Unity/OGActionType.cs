/*
 * Enumerates three action kinds, numbered 0 to 2 in declaration order.
 */
using Facebook.Unity;

namespace Facebook.Unity
{
    public enum OGActionType
    {
        SEND,
        ASKFOR,
        TURN
    }
}

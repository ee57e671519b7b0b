/*
 * Lists four share dialog modes; AUTOMATIC is the zero default value.
 */
namespace Facebook.Unity
{
    public enum ShareDialogMode
    {
        AUTOMATIC,
        NATIVE,
        WEB,
        FEED
    }
}

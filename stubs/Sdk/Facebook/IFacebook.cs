// Stands in for the Facebook SDK's IFacebook: the platform interface the mobile one builds on (no call of it is made here).
namespace Facebook.Unity
{
    internal interface IFacebook
    {
    }
}

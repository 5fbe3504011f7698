/*
 * Declares an internal class with no fields, properties or methods.
 */
namespace Assets.Code.Tentacles2Touch.Userprofile.IAP
{
    internal class InAppPurchasesIOS
    {
    }
}

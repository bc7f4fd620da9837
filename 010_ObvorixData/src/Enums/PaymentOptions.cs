/*
 * Payment options; License is the same value as UserLicense (3).
 */
namespace Obvorix.Data.Enums
{
    public enum PaymentOptions
    {
        Inventory,
        Voucher,
        None,
        UserLicense,
        License = UserLicense
    }
}

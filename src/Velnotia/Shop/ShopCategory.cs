/*
 * The shop's categories; the scene gives each its own tab and page.
 */
namespace Velnotia.Shop
{
    public enum ShopCategory
    {
        Best,
        Inbox
    }
}

namespace Velnotia.Notifications
{
    /// <summary>
    /// One inbox entry: ItemCount of the item ItemName, waiting to be taken.
    /// </summary>
    public class InboxItemDto
    {
        public int Id;
        public string ItemName;
        public int ItemCount;
    }
}

using System.Collections.Generic;

namespace Velnotia.SaveStateSystem.Dto
{
    /// <summary>
    /// A list, held in an object of the save file.
    /// </summary>
    public class ListHolderDto<T>
    {
        public List<T> Items;

        public ListHolderDto(List<T> items)
        {
            Items = items;
        }
    }
}

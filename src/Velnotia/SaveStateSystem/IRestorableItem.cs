using Velnotia.SaveStateSystem.Dto;

namespace Velnotia.SaveStateSystem
{
    /// <summary>
    /// A component whose piece is saved as a T: the piece's own record with what T adds.
    /// </summary>
    public interface IRestorableItem<T>
    {
        T GetStorageData(BuildablePieceDto buildablePieceDto);
    }
}

/*
 * Save record of a storage box; its second constructor passes a base record's fields on.
 */
namespace Velnotia.SaveStateSystem.Dto
{
    public class StorageBoxDto : BuildablePieceDto
    {
        public StorageBoxDto()
        {
        }

        public StorageBoxDto(BuildablePieceDto piece) : base(piece.objName, piece.position, piece.rotation)
        {
        }
    }
}

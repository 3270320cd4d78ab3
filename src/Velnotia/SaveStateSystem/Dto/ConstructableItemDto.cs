/*
 * Save record of a constructable piece, passing a base record's name, position and rotation
 * through.
 */
namespace Velnotia.SaveStateSystem.Dto
{
    public class ConstructableItemDto : BuildablePieceDto
    {
        public ConstructableItemDto()
        {
        }

        public ConstructableItemDto(BuildablePieceDto piece) : base(piece.objName, piece.position, piece.rotation)
        {
        }
    }
}

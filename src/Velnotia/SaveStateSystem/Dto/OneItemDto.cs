/*
 * Save record of a one-item piece, built from a base record's name, position and rotation.
 */
namespace Velnotia.SaveStateSystem.Dto
{
    public class OneItemDto : BuildablePieceDto
    {
        public OneItemDto()
        {
        }

        public OneItemDto(BuildablePieceDto piece) : base(piece.objName, piece.position, piece.rotation)
        {
        }
    }
}

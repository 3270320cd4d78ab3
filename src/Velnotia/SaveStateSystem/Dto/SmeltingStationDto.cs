/*
 * Save record of a smelting station piece; adds nothing to the name, position and rotation.
 */
namespace Velnotia.SaveStateSystem.Dto
{
    public class SmeltingStationDto : BuildablePieceDto
    {
        public SmeltingStationDto()
        {
        }

        public SmeltingStationDto(BuildablePieceDto piece) : base(piece.objName, piece.position, piece.rotation)
        {
        }
    }
}

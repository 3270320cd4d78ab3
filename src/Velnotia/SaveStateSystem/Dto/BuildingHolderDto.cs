/*
 * Save record for one building holder, filled by BuildableSaveSystem.SaveState. Each piece appears
 * in only one of the five lists, and the storage box, single-item, smelting and constructable
 * lists take precedence over the plain buildings list.
 */
using System;

namespace Velnotia.SaveStateSystem.Dto
{
    [Serializable]
    public class BuildingHolderDto
    {
        public ListHolderDto<BuildablePieceDto> BuildingsHolder;
        public ListHolderDto<StorageBoxDto> StorageBoxesHolder;
        public ListHolderDto<OneItemDto> OneItemInteractableHolder;
        public ListHolderDto<SmeltingStationDto> BurnableItemInteractableHolder;
        public ListHolderDto<ConstructableItemDto> ConstructableItemInteractableHolder;

        /// <summary>
        /// Parameters follow the order SaveState passes them: buildings, storage boxes, single
        /// items, smelting stations, constructables.
        /// </summary>
        public BuildingHolderDto(ListHolderDto<BuildablePieceDto> buildingsHolder, ListHolderDto<StorageBoxDto> storageBoxesHolder, ListHolderDto<OneItemDto> oneItemsHolder, ListHolderDto<SmeltingStationDto> burnableItemsHolder, ListHolderDto<ConstructableItemDto> constructableItemsHolder)
        {
            this.BuildingsHolder = buildingsHolder;
            this.StorageBoxesHolder = storageBoxesHolder;
            this.OneItemInteractableHolder = oneItemsHolder;
            this.BurnableItemInteractableHolder = burnableItemsHolder;
            ConstructableItemInteractableHolder = constructableItemsHolder;
        }
    }
}

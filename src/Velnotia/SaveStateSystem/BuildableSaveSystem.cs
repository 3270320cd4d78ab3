/*
 * Saves and restores building state as JSON. SaveState walks each assigned BuildingHolder, turns
 * every piece into a DTO and puts it into exactly one of five lists, chosen by the first matching
 * component. TryRestoreState reads the saved file if it exists and otherwise the
 * "InitialBuildings" resource. BuildingHolders must be assigned before SaveState, or an empty list
 * is saved.
 */
using System.Collections.Generic;
using Velnotia.Core.Utils;
using Velnotia.SaveStateSystem.Dto;
using UltimateSurvival;
using UltimateSurvival.Building;

namespace Velnotia.SaveStateSystem
{
    public class BuildableSaveSystem : ISaveSystem<ListHolderDto<BuildingHolderDto>>
    {
        private string _pathToSave;

        /// <summary>
        /// Set holders from scene before read or save state
        /// </summary>
        public List<BuildingHolder> BuildingHolders
        {
            // Write-only: each assignment replaces the whole list that SaveState iterates.
            set { m_buildingHolders = value; }
        }

        private List<BuildingHolder> m_buildingHolders = new List<BuildingHolder>();

        public BuildableSaveSystem(string pathToSave)
        {
            this._pathToSave = pathToSave;
        }

        /// <summary>
        /// Return state or default if not existing.
        /// </summary>
        /// <returns></returns>
        public ListHolderDto<BuildingHolderDto> TryRestoreState()
        {
            if (FileUtils.FileExists(_pathToSave, true))
            {
                // Return save
                return FileUtils.DeserializeFromJson<ListHolderDto<BuildingHolderDto>>(_pathToSave, true);
            }

            // Return default
            return FileUtils.DeserializeFromResourcesFile<ListHolderDto<BuildingHolderDto>>("InitialBuildings", false);
        }

        /// <summary>
        /// Save state to _pathToSave
        /// </summary>
        public void SaveState()
        {
            var list = new List<BuildingHolderDto>();

            foreach (var holder in m_buildingHolders)
            {
                var buildings = new List<BuildablePieceDto>();
                var storableBoxes = new List<StorageBoxDto>();
                var oneItemList = new List<OneItemDto>();
                var burnableItemList = new List<SmeltingStationDto>();
                var constructableItemList = new List<ConstructableItemDto>();

                foreach (var piece in holder.Pieces)
                {
                    var pieceDto = new BuildablePieceDto(
                        piece.Name,
                        Vector3Dto.ParseToVector3Dto(piece.transform.position),
                        Vector3Dto.ParseToVector3Dto(piece.transform.eulerAngles)
                    );

                    // The || short-circuits at the first match, so the order sets precedence: a
                    // piece with both LootObject and OneItemInteractable is saved only as a
                    // storage box.
                    var isSaved = false;
                    isSaved = isSaved || SaveRestorableItem<StorageBoxDto, LootObject>(piece, pieceDto, storableBoxes);
                    isSaved = isSaved || SaveRestorableItem<OneItemDto, OneItemInteractable>(piece, pieceDto, oneItemList);
                    isSaved = isSaved || SaveRestorableItem<SmeltingStationDto, BurnableItemInteractable>(piece, pieceDto, burnableItemList);
                    isSaved = isSaved || SaveRestorableItem<ConstructableItemDto, ConstructableItem>(piece, pieceDto, constructableItemList);

                    // ReSharper disable once InvertIf
                    if (!isSaved)
                    {
                        // Only pieces with none of the four components are saved here, as plain
                        // entries produced by their BuildingPiece.
                        SaveRestorableItem<BuildablePieceDto, BuildingPiece>(piece, pieceDto, buildings);
                    }
                }

                // One holder DTO is added per holder, in the same order as m_buildingHolders.
                list.Add(new BuildingHolderDto(
                    new ListHolderDto<BuildablePieceDto>(buildings),
                    new ListHolderDto<StorageBoxDto>(storableBoxes),
                    new ListHolderDto<OneItemDto>(oneItemList),
                    new ListHolderDto<SmeltingStationDto>(burnableItemList),
                    new ListHolderDto<ConstructableItemDto>(constructableItemList)
                ));
            }

            FileUtils.SerializeToJson(new ListHolderDto<BuildingHolderDto>(list), _pathToSave, true);
        }

        /// <summary>
        /// T1 is the component type, which must produce a T record from the base piece DTO. The
        /// method returns true when the component exists and its record was added.
        /// </summary>
        private bool SaveRestorableItem<T, T1>(BuildingPiece piece, BuildablePieceDto buildablePieceDto, List<T> list) where T1 : IRestorableItem<T>
        {
            var obj = piece.GetComponent<T1>();
            if (obj != null)
            {
                list.Add(obj.GetStorageData(buildablePieceDto));
                return true;
            }

            return false;
        }
    }
}

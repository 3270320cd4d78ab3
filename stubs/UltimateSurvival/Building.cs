// Stand-ins for the UltimateSurvival asset's building pieces and for the interactables that the
// save system groups pieces by; each gives the save record of its kind.
using System.Collections.Generic;
using UnityEngine;
using Velnotia.SaveStateSystem;
using Velnotia.SaveStateSystem.Dto;

namespace UltimateSurvival.Building
{
    public class BuildingHolder : MonoBehaviour
    {
        public List<BuildingPiece> Pieces
        {
            get { return GetComponentsInChildren<BuildingPiece>(true); }
        }
    }

    public class BuildingPiece : MonoBehaviour, IRestorableItem<BuildablePieceDto>
    {
        [SerializeField]
        string m_Name = null;

        /// <summary>The key of the piece's prefab.</summary>
        public string Name
        {
            get { return m_Name; }
        }

        public BuildablePieceDto GetStorageData(BuildablePieceDto piece)
        {
            return piece;
        }
    }
}

namespace UltimateSurvival
{
    public class LootObject : MonoBehaviour, IRestorableItem<StorageBoxDto>
    {
        public StorageBoxDto GetStorageData(BuildablePieceDto piece)
        {
            return new StorageBoxDto(piece);
        }
    }

    public class OneItemInteractable : MonoBehaviour, IRestorableItem<OneItemDto>
    {
        public OneItemDto GetStorageData(BuildablePieceDto piece)
        {
            return new OneItemDto(piece);
        }
    }

    public class BurnableItemInteractable : MonoBehaviour, IRestorableItem<SmeltingStationDto>
    {
        public SmeltingStationDto GetStorageData(BuildablePieceDto piece)
        {
            return new SmeltingStationDto(piece);
        }
    }

    public class ConstructableItem : MonoBehaviour, IRestorableItem<ConstructableItemDto>
    {
        public ConstructableItemDto GetStorageData(BuildablePieceDto piece)
        {
            return new ConstructableItemDto(piece);
        }
    }
}

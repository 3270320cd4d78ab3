using System.Collections.Generic;
using System.Linq;
using UltimateSurvival.Building;
using UnityEngine;

namespace Velnotia.SaveStateSystem
{
    /// <summary>
    /// Owns the buildings' save system: at load the saved pieces, or the initial buildings, are
    /// put back under the scene's holders, in the same order; at quit the pieces are saved.
    /// </summary>
    public class BuildableSaveController : MonoBehaviour
    {
        [SerializeField]
        private List<BuildingHolder> _holders = null;

        private readonly ResourceManager _resourceManager = new ResourceManager();
        private BuildableSaveSystem _saveSystem;

        void Awake()
        {
            _saveSystem = new BuildableSaveSystem("Buildings.json") { BuildingHolders = _holders };
            var state = _saveSystem.TryRestoreState();

            for (var i = 0; i < _holders.Count && i < state.Items.Count; i++)
            {
                var holder = state.Items[i];
                var pieces = holder.BuildingsHolder.Items
                    .Concat(holder.StorageBoxesHolder.Items)
                    .Concat(holder.OneItemInteractableHolder.Items)
                    .Concat(holder.BurnableItemInteractableHolder.Items)
                    .Concat(holder.ConstructableItemInteractableHolder.Items);

                foreach (var piece in pieces)
                {
                    var go = Instantiate(_resourceManager.LoadPrefab<GameObject>(piece.objName), _holders[i].transform);
                    go.transform.position = piece.position.ToVector3();
                    go.transform.eulerAngles = piece.rotation.ToVector3();
                }
            }
        }

        void OnApplicationQuit()
        {
            _saveSystem.SaveState();
        }
    }
}

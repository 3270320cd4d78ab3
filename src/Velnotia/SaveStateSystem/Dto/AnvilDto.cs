/*
 * Serializable save record for an anvil: the base piece data plus the item to repair, the repaired
 * item, the elapsed time and a long BackupTime.
 */
using System;
using Velnotia.Dto;

namespace Velnotia.SaveStateSystem.Dto
{
    [Serializable]
    public class AnvilDto : BuildablePieceDto
    {
        public FloatPropertyItemDto ItemToRepair;
        public FloatPropertyItemDto ItemRepaired;
        public float elapsedTime;
        public long BackupTime;

        public AnvilDto(string objName, Vector3Dto position, Vector3Dto rotation, FloatPropertyItemDto itemToRepair, FloatPropertyItemDto itemRepaired, float elapsedTime, long backupTime) : base(objName, position, rotation)
        {
            ItemToRepair = itemToRepair;
            ItemRepaired = itemRepaired;
            this.elapsedTime = elapsedTime;
            this.BackupTime = backupTime;
        }
    }
}

/*
 * Base save record of a building piece: name, position and Euler rotation, each marked for
 * Newtonsoft.Json. The empty constructor lets deserialization create instances.
 */
using Newtonsoft.Json;

namespace Velnotia.SaveStateSystem.Dto
{
    public class BuildablePieceDto
    {
        [JsonProperty] public string objName;
        [JsonProperty] public Vector3Dto position;
        [JsonProperty] public Vector3Dto rotation;

        public BuildablePieceDto()
        {
        }

        public BuildablePieceDto(string objName, Vector3Dto position, Vector3Dto rotation)
        {
            this.objName = objName;
            this.position = position;
            this.rotation = rotation;
        }
    }
}

/*
 * A Vector3 as three plain float fields for the save file; ParseToVector3Dto and ToVector3 convert
 * each way, field for field.
 */
using UnityEngine;

namespace Velnotia.SaveStateSystem.Dto
{
    public class Vector3Dto
    {
        public float x;
        public float y;
        public float z;

        public static Vector3Dto ParseToVector3Dto(Vector3 vector)
        {
            return new Vector3Dto { x = vector.x, y = vector.y, z = vector.z };
        }

        public Vector3 ToVector3()
        {
            return new Vector3(x, y, z);
        }
    }
}

/*
 * Maps a job byte to the name of its character prefab.
 */
using UnityEngine;

namespace Game.Utils
{
    public class TypeUtils
    {



        public static string GetJobPrefabNameByJob(byte _job)
        {
            // Jobs other than 1, 2 and 3 fall through and return this empty string, so callers
            // must check for it before loading anything by name.
            string prefabName = string.Empty;

            switch (_job)
            {
                case 1:
                    {
                        prefabName = "J_Y_Gailun";
                        break;
                    }
                case 2:
                    {
                        prefabName = "J_Y_FireMage";
                        break;
                    }
                case 3:
                    {
                        prefabName = "J_Y_GurneyAvril";
                        break;
                    }
            }

            return prefabName;
        }
    }
}

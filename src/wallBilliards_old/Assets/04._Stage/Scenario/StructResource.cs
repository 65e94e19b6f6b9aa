/*
 * Holds serializable record types for stage data. The stage row has descriptive strings, a wave
 * count, a map prefab, and seven gimmick and seven monster name slots. The gimmick and monster
 * placement rows each carry a position and a prefab name.
 */
using UnityEngine;



public static class StructResource
{
    [System.Serializable]
    public class stResData_StageTable
    {
        /// <summary>
        /// Keys start at -1 and strings start empty rather than null, so an unfilled row shows a -1
        /// key and its strings can be read without null checks.
        /// </summary>
        public int StageID = -1;

        public string Desc = string.Empty;
        public string BackName = string.Empty;
        public string PinballUI = string.Empty;

        public int WaveCount;

        public GameObject resInGameStageMap;

        public string Wave_Gimmick01 = string.Empty;
        public string Wave_Gimmick02 = string.Empty;
        public string Wave_Gimmick03 = string.Empty;
        public string Wave_Gimmick04 = string.Empty;
        public string Wave_Gimmick05 = string.Empty;
        public string Wave_Gimmick06 = string.Empty;
        public string Wave_Gimmick07 = string.Empty;

        public string Wave_Monster01 = string.Empty;
        public string Wave_Monster02 = string.Empty;
        public string Wave_Monster03 = string.Empty;
        public string Wave_Monster04 = string.Empty;
        public string Wave_Monster05 = string.Empty;
        public string Wave_Monster06 = string.Empty;
        public string Wave_Monster07 = string.Empty;
    }

    [System.Serializable]
    public class stResData_StageGimmick
    {
        public int GimmickKey = -1;
        public string Desc = string.Empty;

        /// <summary>
        /// Gimmick rows keep position, scale and three rotation angles as separate floats, so the
        /// reader combines them into vectors.
        /// </summary>
        public float posX;
        public float posY;

        public float scaleX;
        public float scaleY;

        public float rotX;
        public float rotY;
        public float rotZ;

        public string prefabName = string.Empty;
    }

    [System.Serializable]
    public class stResData_StageMonster
    {
        public int MonsterKey = -1;
        public string Desc = string.Empty;
        public float posX;
        public float posY;
        public string prefabName = string.Empty;
    }
}

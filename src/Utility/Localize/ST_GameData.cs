/*
 * Stores save/load objects by key and reads and writes strings through PlayerPrefs, saving after
 * every write.
 */
using System.Collections.Generic;
using UnityEngine;

public class ST_GameData : ST_Singleton<ST_GameData>
{
    Dictionary<string, ST.ISaveLoad> mSaveLoads = new Dictionary<string, ST.ISaveLoad>();

    public void Register(string iKey, ST.ISaveLoad iSaveLoad)
    {
        mSaveLoads[iKey] = iSaveLoad;
        // Registering loads at once; a reused key replaces the old entry.
        iSaveLoad.Load(this);
    }

    public string GetString(string iKey, string iDefault)
    {
        return PlayerPrefs.GetString(iKey, iDefault);
    }

    public void SetString(string iKey, string iValue)
    {
        PlayerPrefs.SetString(iKey, iValue);
        PlayerPrefs.Save();
    }
}

/*
 * Plays background music on one looping AudioSource and effects on one cached AudioSource per
 * sound index, all added to this object on first use. Clips load from Resources/Sound using the
 * sound table's name, or the enum name when there is no table or row. Config flags and volumes
 * from UserDataManager are read on each play call.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : SingletoneMonobehaviour<SoundManager>
{
    const string SOUND_PATH = "Sound/";

    AudioSource _bgmSource;
    Dictionary<SOUND_INDEX, AudioSource> _seSources = new Dictionary<SOUND_INDEX, AudioSource>();

    public SOUND_INDEX NowBgmId { get; private set; }

    AudioSource BgmSource
    {
        get
        {
            if (_bgmSource == null)
            {
                _bgmSource = gameObject.AddComponent<AudioSource>();
                _bgmSource.loop = true;
            }
            return _bgmSource;
        }
    }

    // the clip the sound table names for that id; before the tables load (the title's BGM), the index's own name
    AudioClip LoadClip(SOUND_INDEX index)
    {
        sound_table_DataTable table = Singletone<DataTableManager>.Instance.sound_table_DataTable;
        static_sound_item item = table != null ? table.GetData((int)index) : null;

        return Resources.Load<AudioClip>(SOUND_PATH + (item != null ? item.sound_name : index.ToString()));
    }

    public void PlayBGM(SOUND_INDEX index)
    {
        // Asking for the BGM that is already playing does nothing, so it doesn't restart.
        if (NowBgmId == index && BgmSource.isPlaying)
            return;

        NowBgmId = index;
        PlayBGM();
    }

    public void PlayBGM()
    {
        // Stops first, so turning BGM off or choosing none leaves silence.
        BgmSource.Stop();

        if (!UserDataManager.GameConfigData.IsOnBgm || NowBgmId == SOUND_INDEX.none)
            return;

        BgmSource.clip = LoadClip(NowBgmId);
        BgmSource.volume = UserDataManager.GameConfigData.BgmVolume;
        BgmSource.Play();
    }

    public void StopBgm()
    {
        BgmSource.Stop();
    }

    public void ChangeBgmVolume(float volume)
    {
        BgmSource.volume = volume;
    }

    public void PlaySound(SOUND_INDEX index)
    {
        if (!UserDataManager.GameConfigData.IsOnSound || index == SOUND_INDEX.none)
            return;

        AudioSource source;
        if (!_seSources.TryGetValue(index, out source))
        {
            source = gameObject.AddComponent<AudioSource>();
            source.clip = LoadClip(index);
            // One source per index means replaying a sound restarts it rather than overlapping it.
            _seSources.Add(index, source);
        }

        source.volume = UserDataManager.GameConfigData.SoundVolume;
        source.Play();
    }

    public void PlaySound(int index)
    {
        PlaySound((SOUND_INDEX)index);
    }

    public void StopSound(SOUND_INDEX index)
    {
        AudioSource source;
        if (_seSources.TryGetValue(index, out source))
            source.Stop();
    }
}

/*
 * Holds the scene-independent audio state: two mixer volume switches that are saved through
 * DataManager, one looping background track, and a pool of AudioSources shared by one-shot and
 * looping effects. Start must run first, because it caches DataManager and restores the saved
 * switches, and every switch writes through that cached reference. Effects pick a source
 * round-robin with a shared cursor and skip sources that are busy. Stage-specific clips come from
 * a StageSoundList that the current stage installs and that is replaced per stage.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Audio;

public class SoundManager : MonoBehaviour
{
    public AudioMixer m_Mixer;
    public AudioMixerGroup m_BGMGroup;
    public AudioMixerGroup m_EffectGroup;

    public AudioClip m_BGM_MainMenu;
    public AudioClip m_BGM_InGame;
    public AudioClip m_BGM_GameOver;

    public AudioSource m_BGM_AudioSource;

    public List<AudioClip> m_SE_Common_AudioClipList = new List<AudioClip>();
    public List<AudioSource> m_SE_AudioSourceList = new List<AudioSource>();

    public StageSoundList m_StageSoundList;
    /// <summary>
    /// Cursor into m_SE_AudioSourceList. Every play call advances it before use, so successive
    /// effects rotate through the pool.
    /// </summary>
    private int m_SE_AudioSourceIndex;

    DataManager m_DataManager;

    /// <summary>
    /// Cached singleton, set in Start and cleared in OnDestroy; while it is null, GetInstance
    /// searches the scene again.
    /// </summary>
    static SoundManager instance;
    public static SoundManager GetInstance()
    {
        if (!instance)
        {
            // Falls back to a scene search so callers that run before Start can still find the
            // component; this returns null if none exists.
            instance = FindObjectOfType(typeof(SoundManager)) as SoundManager;
            if (!instance)
            {
                return null;
            }
        }
        return instance;
    }

    void OnDestroy()
    {
        m_Mixer = null;
        m_BGMGroup = null;
        m_EffectGroup = null;

        m_BGM_MainMenu = null;
        m_BGM_InGame = null;
        m_BGM_GameOver = null;

        m_BGM_AudioSource = null;

        m_SE_Common_AudioClipList.Clear();
        m_SE_Common_AudioClipList = null;

        m_SE_AudioSourceList.Clear();
        m_SE_AudioSourceList = null;

        m_DataManager = null;

        // Clearing the static reference makes a later GetInstance search again instead of
        // returning a destroyed object.
        instance = null;
    }

    // Use this for initialization
    void Start()
    {
        // The object and its children, including any stage sound list parented here, survive scene
        // loads.
        DontDestroyOnLoad(this.gameObject);

        instance = this;
        m_DataManager = DataManager.Shard;

        var _str = m_DataManager.Load_Data("BGM_Sound");
        // A missing saved key counts as enabled, so sound is on at first launch.
        if (_str == null) _str = bool.TrueString;
        var _bgm_Sound = bool.Parse(_str);
        BGM_Active(_bgm_Sound);

        var _str2 = m_DataManager.Load_Data("Effect_Sound");
        if (_str2 == null) _str2 = bool.TrueString;
        var _effect_Sound = bool.Parse(_str2);
        Effect_Active(_effect_Sound);
    }

    public void BGM_Active(bool trigger)
    {
        // 0 dB plays the group at full level and -80 dB is effectively silent. The choice is saved
        // at once, so every toggle persists.
        m_Mixer.SetFloat("BGM_Volume", trigger ? 0f : -80f);
        m_DataManager.Save_Data("BGM_Sound", trigger.ToString());
    }

    public void Effect_Active(bool trigger)
    {
        m_Mixer.SetFloat("Effect_Volume", trigger ? 0f : -80f);
        m_DataManager.Save_Data("Effect_Sound", trigger.ToString());
    }

    public bool IsBGM()
    {
        float _temp;
        m_Mixer.GetFloat("BGM_Volume", out _temp);
        // Reports on only when the mixer value is exactly 0, which matches the value
        // BGM_Active(true) writes.
        return (_temp == 0f ? true : false);
    }

    public bool IsEffect()
    {
        float _temp;
        m_Mixer.GetFloat("Effect_Volume", out _temp);
        return (_temp == 0f ? true : false);
    }

    public void Play_MainMenu_BGM()
    {
        // Restarts only when the track is stopped or a different clip is loaded, so returning to
        // the menu does not restart music that is already playing.
        if (m_BGM_AudioSource.isPlaying == false || m_BGM_AudioSource.clip != m_BGM_MainMenu)
        {
            m_BGM_AudioSource.clip = m_BGM_MainMenu;
            m_BGM_AudioSource.loop = true;
            m_BGM_AudioSource.Play();
        }
    }

    public void Play_InGame_BGM()
    {
        m_BGM_AudioSource.clip = m_BGM_InGame;
        m_BGM_AudioSource.loop = true;
        m_BGM_AudioSource.Play();
    }

    public void Play_GameOver_BGM()
    {
        m_BGM_AudioSource.clip = m_BGM_GameOver;
        m_BGM_AudioSource.loop = true;
        m_BGM_AudioSource.Play();
    }

    public void Stop_BGM()
    {
        m_BGM_AudioSource.Stop();
    }

    public void Play_BGM()
    {
        m_BGM_AudioSource.Play();
    }

    public void Play_Common_SE(COMMON.eSE _SE)
    {
        // The pool needs at least one source: with an empty list the cursor resets to 0 and the
        // index throws.
        m_SE_AudioSourceIndex++;
        if (m_SE_AudioSourceIndex > m_SE_AudioSourceList.Count - 1) m_SE_AudioSourceIndex = 0;
        var _source = m_SE_AudioSourceList[m_SE_AudioSourceIndex];

        if (_source.isPlaying == false)
        {
            _source.clip = m_SE_Common_AudioClipList[(int)_SE];
            _source.Play();
            // Volume is reset to full only on this direct path.
            _source.volume = 1f;
        }
        else
        {
            // When the next source is busy, the search walks forward with wrap-around, starting
            // from this position. With 4 sources and _count 0 it checks 1, 2 and 3, then 0 again,
            // and stops.
            int _count = m_SE_AudioSourceIndex;
            while (true)
            {
                m_SE_AudioSourceIndex++;
                if (m_SE_AudioSourceIndex > m_SE_AudioSourceList.Count - 1) m_SE_AudioSourceIndex = 0;
                _source = m_SE_AudioSourceList[m_SE_AudioSourceIndex];
                if (_source.isPlaying == false)
                {

                    _source.clip = m_SE_Common_AudioClipList[(int)_SE];
                    _source.Play();

                    break;
                }
                else
                {
                    // Every source is busy, so the effect is dropped without an error.
                    if (m_SE_AudioSourceIndex == _count) break;
                }
            }
        }
    }

    public void Play_Stage_SE(COMMON.eSE_InGame _SE)
    {
        m_SE_AudioSourceIndex++;
        if (m_SE_AudioSourceIndex > m_SE_AudioSourceList.Count - 1) m_SE_AudioSourceIndex = 0;
        var _source = m_SE_AudioSourceList[m_SE_AudioSourceIndex];

        if (_source.isPlaying == false)
        {
            // The index selects from the current stage's list, so it depends on Set_StageSoundList
            // having installed a list for this stage.
            _source.clip = m_StageSoundList.Get_Stage_AudioClip((int)_SE);
            _source.Play();
            _source.volume = 1f;
        }
        else
        {
            int _count = m_SE_AudioSourceIndex;
            while (true)
            {
                m_SE_AudioSourceIndex++;
                if (m_SE_AudioSourceIndex > m_SE_AudioSourceList.Count - 1) m_SE_AudioSourceIndex = 0;
                _source = m_SE_AudioSourceList[m_SE_AudioSourceIndex];
                if (_source.isPlaying == false)
                {
                    _source.clip = m_StageSoundList.Get_Stage_AudioClip((int)_SE);
                    _source.Play();

                    break;
                }
                else
                {
                    if (m_SE_AudioSourceIndex == _count) break;
                }
            }
        }
    }

    /// <summary>
    /// Same pool search as Play_Stage_SE, but it marks the source as looping and returns its index
    /// as a handle for Play_Stage_SE_LoopEndStop; it returns -1 when every source is busy.
    /// </summary>
    public int Play_Stage_SE_Loop(COMMON.eSE_InGame _SE)
    {
        m_SE_AudioSourceIndex++;
        if (m_SE_AudioSourceIndex > m_SE_AudioSourceList.Count - 1) m_SE_AudioSourceIndex = 0;
        var _source = m_SE_AudioSourceList[m_SE_AudioSourceIndex];

        if (_source.isPlaying == false)
        {
            _source.loop = true;
            _source.clip = m_StageSoundList.Get_Stage_AudioClip((int)_SE);
            _source.Play();
            _source.volume = 1f;

            return m_SE_AudioSourceIndex;
        }
        else
        {
            int _count = m_SE_AudioSourceIndex;
            while (true)
            {
                m_SE_AudioSourceIndex++;
                if (m_SE_AudioSourceIndex > m_SE_AudioSourceList.Count - 1) m_SE_AudioSourceIndex = 0;
                _source = m_SE_AudioSourceList[m_SE_AudioSourceIndex];
                if (_source.isPlaying == false)
                {
                    _source.loop = true;
                    _source.clip = m_StageSoundList.Get_Stage_AudioClip((int)_SE);
                    _source.Play();

                    return m_SE_AudioSourceIndex;
                }
                else
                {
                    if (m_SE_AudioSourceIndex == _count) break;
                }
            }
        }

        // Callers must check for -1 before passing the value back, because -1 is not a valid list
        // index.
        return -1;
    }

    public void Play_Stage_SE_LoopEndStop(int _index)
    {
        // Stopping alone is not enough: loop is cleared so a later one-shot that reuses this
        // source does not repeat.
        var _source = m_SE_AudioSourceList[_index];
        _source.Stop();
        _source.loop = false;
        _source.volume = 1f;
    }

    public void Reset_Sound()
    {
        // The null check covers calls made after OnDestroy has nulled the list.
        if (m_SE_AudioSourceList != null)
        {
            for (int i = 0; i < m_SE_AudioSourceList.Count; i++)
            {
                var _source = m_SE_AudioSourceList[i];
                _source.Stop();
                _source.loop = false;
                _source.volume = 1f;
            }
        }
    }

    /// <summary>
    /// Affects only the effect pool; the background track keeps playing.
    /// </summary>
    public void Set_Pause(bool _isPause)
    {
        for (int i = 0; i < m_SE_AudioSourceList.Count; i++)
        {
            var _source = m_SE_AudioSourceList[i];

            if (_isPause)
            {
                _source.Pause();
            }
            else
            {
                _source.UnPause();
            }
        }
    }

    public void Set_SE_AllStop()
    {
        for (int i = 0; i < m_SE_AudioSourceList.Count; i++)
        {
            var _source = m_SE_AudioSourceList[i];

            _source.Stop();
            _source.loop = false;
        }
    }

    /// <summary>
    /// The old list is destroyed because stage lists are parented under this persistent object and
    /// would otherwise build up across stage loads.
    /// </summary>
    public void Set_StageSoundList(StageSoundList _StageSoundList)
    {
        if (m_StageSoundList != null)
        {
            Destroy(m_StageSoundList.gameObject);
            m_StageSoundList = null;
        }
        m_StageSoundList = _StageSoundList;
    }
}

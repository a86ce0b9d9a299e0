/*
 * Plays music and sound effects through four child AudioSources that Awake creates: main music, a
 * second music layer, a one-shot music track and UI effects. Awake also reads two CSV lists. The
 * first maps a stage key to its main, layered and boss music. The second maps stage effect names
 * to FX values. Stage effects play on pooled objects that are despawned once their clip ends.
 * Clips are loaded by enum name on first use and cached. The music and effect switches are saved
 * in PlayerPrefs. The last requested music is kept so that turning music back on can resume it.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

public class SoundManager : Singleton<SoundManager>
{
    /// <summary>
    /// One CSV row's music for a stage: the main track, a track layered on top of it, and the boss
    /// track.
    /// </summary>
    class StageBGM
    {
        public BGM Stage { get;  set; }
        public BGM Effect { get; set; }
        public BGM Boss { get; set; }
    }
    public enum BGM
    {
        NONE,
        BGM_Title,
        BGM_main,
        BGM_main_wind_01,
        BGM_main_sea_01,
        BGM_Stage_01,
        BGM_Stage_02,
        BGM_Stage_Boss_01,
        BGM_Stage_sea_01,
        BGM_FX_Stage_Clear,
        BGM_FX_Stage_Fail,
    }
    public enum FX
    {
        FX_Button_Button_01,
        FX_Card_Summon,
        FX_Gut,
        FX_Potential,
        FX_Mode_Change,
        FX_Skill_Use,
        FX_Skill_Attack_01,
        FX_Skill_Attack_02,
        FX_Skill_Attack_03,
        FX_Attack_Sword,
        FX_Attack_Spear,
        FX_Attack_bow,
        FX_Attack_Magic,
        FX_Attack_cure,
        FX_Attack_Monster,
        FX_Attack_axe,
        FX_Attack_Gun,
        FX_Attack_crowe_01,
        FX_Attack_crowe_02,
        FX_Attack_dagger,
        FX_Attack_greatsword,
        FX_Attack_normal_01,
        FX_Attack_normal_02,
        FX_Attack_normal_03,
        FX_Attack_tooth_01,
        FX_Attack_tooth_02,
        FX_Attack_Blow,
        FX_Item_drop,
        FX_Boss_alert,
        FX_Fever_door,
        FX_Fever_door_1,
        FX_Fever_door_2,
        FX_Fever_end,
        FX_Fever_start,
        FX_Fever_light,
        FX_Fever_roulette,
        FX_Level_up,
        FX_Scroll,
        FX_Item_gain,
        FX_spring_item,
        FX_Scout_start,
        FX_Scout_card,
        FX_Crystal_Click,
        FX_Crystal_Normal,
        FX_Scout_star,
        FX_Attack_Cannon,
        FX_Max,
    }

    public UnityEngine.AudioSource BGMSource;
    public UnityEngine.AudioSource SubBGMSource;
    public UnityEngine.AudioSource FxBGMSource;
    public UnityEngine.AudioSource UIFxSource;
    
    /// <summary>
    /// Clip caches keyed by enum value, filled on first play or preload, so each clip is fetched
    /// from ResourceManager only once.
    /// </summary>
    private Dictionary<BGM, AudioClip> _bgmDic = new Dictionary<BGM, AudioClip>();
    private Dictionary<FX, AudioClip> _fxDic = new Dictionary<FX, AudioClip>();
    /// <summary>
    /// Stage key, built from the local, area and stage numbers joined as strings, mapped to that
    /// stage's music.
    /// </summary>
    private Dictionary<string, StageBGM> _stageBGM = new Dictionary<string, StageBGM>();
    /// <summary>
    /// Effect name from the stage data mapped to the FX to play for it.
    /// </summary>
    private Dictionary<string, FX> _stageFx = new Dictionary<string, FX>();
    
    /// <summary>
    /// Last music requested through PlayBGM, kept even while music is off, so SetEnableBGM can
    /// restart it.
    /// </summary>
    BGM _lastBGM;
    BGM _lastSubBGM;
    bool _lastBGMLoop;

    bool ButtonSoundReady = true;

    private bool _onBGM = false;
    private bool _onEffect = false;
    /// <summary>
    /// True only when the pooled stage-effect prefab loaded in Awake; PlayStageFX does nothing
    /// without it.
    /// </summary>
    private bool _stageFXPlay = false;

    public bool IsEnableBGM
    {
        get { return _onBGM; }
    }
    public bool IsEnableEffect
    {
        get { return _onEffect; }
    }

    void Awake()
    {
        gameObject.AddComponent<AudioListener>();
        // A missing preference counts as 1, so music and effects start switched on.
        _onBGM = (1 == PlayerPrefs.GetInt(StringConst.PlayerPrefs_Game_BGM, 1));
        _onEffect = (1 == PlayerPrefs.GetInt(StringConst.PlayerPrefs_Game_Effect, 1));

        gameObject.AddComponent<AudioSource>();
        GameObject tmpGo = new GameObject();
        tmpGo.name = "BGMSource";
        BGMSource = tmpGo.AddComponent<AudioSource>();
        BGMSource.transform.parent = this.transform;

        tmpGo = new GameObject();
        tmpGo.name = "SubBGMSource";
        SubBGMSource = tmpGo.AddComponent<AudioSource>();
        SubBGMSource.transform.parent = this.transform;

        tmpGo = new GameObject();
        tmpGo.name = "FxBGMSource";
        FxBGMSource = tmpGo.AddComponent<AudioSource>();
        FxBGMSource.transform.parent = this.transform;

        tmpGo = new GameObject();
        tmpGo.name = "UIFXSource";
        UIFxSource = tmpGo.AddComponent<AudioSource>();
        UIFxSource.transform.parent = this.transform;

        using (CsvFileReader reader = new CsvFileReader(Singleton<ResourceManager>.Instance.GetTextAsset(ResourceType.TextAsset.SoundList, "StageBGMList"), EmptyLineBehavior.NoColumns))
        {
            List<string> data = new List<string>();
            while (reader.ReadRow(data))
            {
                // Joins the first three columns without a separator, in the same way PlayStageBGM
                // builds its key: 1, 2, 3 gives "123".
                string key = data[0].ToString() + data[1].ToString() + data[2].ToString();
                var stage_info = new StageBGM();
                // An empty cell becomes NONE. Any other text must be a BGM name, or Enum.Parse
                // throws, and a repeated key makes Add throw.
                if (string.Empty != data[3]) 
                    stage_info.Stage = (BGM)System.Enum.Parse(typeof(BGM), data[3]); 
                else 
                    stage_info.Stage = BGM.NONE;

                if (string.Empty != data[4]) 
                    stage_info.Effect = (BGM)System.Enum.Parse(typeof(BGM), data[4]); 
                else
                    stage_info.Effect = BGM.NONE;

                if (string.Empty != data[5]) 
                    stage_info.Boss = (BGM)System.Enum.Parse(typeof(BGM), data[5]); 
                else
                    stage_info.Boss = BGM.NONE;

                _stageBGM.Add(key, stage_info);
            }
        }

        using (CsvFileReader reader = new CsvFileReader(Singleton<ResourceManager>.Instance.GetTextAsset(ResourceType.TextAsset.SoundList, "StageFXList"), EmptyLineBehavior.NoColumns))
        {
            List<string> data = new List<string>();
            while (reader.ReadRow(data))
            {
                // Column 0 holds the FX name. Every later non-empty cell other than "0" is an
                // effect name that maps to it, so one row can list several names for the same
                // sound.
                for (int i = 1; i < data.Count; i++)
                {
                    if (string.Empty != data[i] && "0" != data[i])
                    {
                        _stageFx.Add(data[i], (FX)System.Enum.Parse(typeof(FX), data[0]));
                    }
                }
            }
        }

        // The pool is created even when the prefab is missing. In that case _stageFXPlay stays
        // false and no stage effect is spawned from it.
        SpawnPool eft_pool = PoolManager.Pools.Create(PoolName.StageFX.ToString(), this.gameObject);
        GameObject preload_fx = Singleton<ResourceManager>.Instance.GetObject(ResourceType.Object.SoundClip, PoolObjectName.StageFXPlay.ToString()) as GameObject;
        if (null != preload_fx)
        {
            _stageFXPlay = true;
            eft_pool.CreatePrefabPool(new PrefabPool(preload_fx.transform));
        }
    }


    bool _preLoadFx = false;
    /// <summary>
    /// Runs once. It walks the integer values 0 to FX_Max - 1, so it depends on FX keeping the
    /// default numbering from 0 with FX_Max last.
    /// </summary>
    public void PreLoadFx()
    {
        if (_preLoadFx) { return; }
        _preLoadFx = true;
        for (int i = 0; i < (int)FX.FX_Max; i++)
        {
            PreLoadFx((FX)i);
        }
    }


    public void SetEnableBGM(bool enable)
    {
        _onBGM = enable;
        if (enable)
        {
            PlayerPrefs.SetInt(StringConst.PlayerPrefs_Game_BGM, 1);
            // force makes PlayBGM restart the saved tracks even though they equal _lastBGM and
            // _lastSubBGM.
            PlayBGM(_lastBGM, _lastSubBGM, _lastBGMLoop, true);
        }
        else
        {
            PlayerPrefs.SetInt(StringConst.PlayerPrefs_Game_BGM, 0);
            StopBGM();
        }
    }

    /// <summary>
    /// Only stores the switch. Sounds already playing keep playing; PlayFX checks the flag when the
    /// next effect starts.
    /// </summary>
    public void SetEnableEffect(bool enable)
    {
        _onEffect = enable;
        if (enable)
        {
            PlayerPrefs.SetInt(StringConst.PlayerPrefs_Game_Effect, 1);
        }
        else
        {
            PlayerPrefs.SetInt(StringConst.PlayerPrefs_Game_Effect, 0);
        }
    }

    /// <summary>
    /// Plays one non-looping music clip on its own source, so it can sit over the main music. NONE
    /// stops that source.
    /// </summary>
    public void PlayFxBGM(BGM bgm)
    {
        if (!_onBGM) { return; }

        if (bgm != BGM.NONE)
        {
            AudioClip audioClip = null;

            if (!_bgmDic.TryGetValue(bgm, out audioClip))
            {
                audioClip = (AudioClip)Singleton<ResourceManager>.Instance.GetAudioClip(ResourceType.AudioClip.Audio, bgm.ToString());
                _bgmDic.Add(bgm, audioClip);
            }

            FxBGMSource.clip = audioClip;
            FxBGMSource.loop = false;

            FxBGMSource.Play();
        }
        else
        {
            FxBGMSource.Stop();
        }
    }

    public void PlayBGM(BGM bgm, BGM subBgm = BGM.NONE, bool loop = true, bool force = false)
    {
        // A repeat request for the same pair returns here, so the current track keeps playing
        // instead of restarting; loop alone does not count as a change.
        if (_lastBGM == bgm && _lastSubBGM == subBgm && !force)
        {
            return;
        }

        _lastBGM = bgm;
        _lastSubBGM = subBgm;
        _lastBGMLoop = loop;

        // The request has already been recorded above, so turning music on later replays it.
        if (!_onBGM) { return; }


        if (bgm != BGM.NONE)
        {
            AudioClip audioClip = null;

            if (!_bgmDic.TryGetValue(bgm, out audioClip))
            {
                audioClip = (AudioClip)Singleton<ResourceManager>.Instance.GetAudioClip(ResourceType.AudioClip.Audio, bgm.ToString());
                _bgmDic.Add(bgm, audioClip);
            }

            BGMSource.clip = audioClip;
            BGMSource.loop = loop;

            BGMSource.Play();
        }
        else
        {
            BGMSource.Stop();
        }


        if (subBgm != BGM.NONE)
        {
            AudioClip audioClip = null;

            if (!_bgmDic.TryGetValue(subBgm, out audioClip))
            {
                audioClip = (AudioClip)Singleton<ResourceManager>.Instance.GetAudioClip(ResourceType.AudioClip.Audio, subBgm.ToString());
                _bgmDic.Add(subBgm, audioClip);
            }

            SubBGMSource.clip = audioClip;
            // The layered track uses the same loop flag as the main track.
            SubBGMSource.loop = loop;

            SubBGMSource.Play();
        }
        else
        {
            SubBGMSource.Stop();
        }
    }

    public void PlayStageBGM(int local, int area, int stage)
    {
        // Must match the key built in Awake from the CSV columns. A stage with no row stops all
        // music, including the one-shot track.
        var key = local.ToString() + area.ToString() + stage.ToString();
        StageBGM bgm = null;
        if (_stageBGM.TryGetValue(key, out bgm))
        {
            // The row's Effect music goes onto the second source, layered over the stage track.
            PlayBGM(bgm.Stage, bgm.Effect, true);
        }
        else
        {
            StopBGM();
        }
    }

    public void PlayBossStageBGM(int local, int area, int stage)
    {
        var key = local.ToString() + area.ToString() + stage.ToString();
        StageBGM bgm = null;
        if (_stageBGM.TryGetValue(key, out bgm))
        {
            // The boss track replaces the stage music, and NONE stops the layered track.
            PlayBGM(bgm.Boss, BGM.NONE, true);
        }
        else
        {
            StopBGM();
        }
    }

    public void PlayStageFX(string effectName)
    {
        FX fx;
        if (_stageFXPlay && _stageFx.TryGetValue(effectName, out fx))
        {
            // Each call spawns its own pooled object, so several stage effects can overlap. PlayFX
            // is handed the object so it can despawn it.
            var obj = PoolManager.Pools[PoolName.StageFX.ToString()].Spawn(PoolObjectName.StageFXPlay.ToString());
            PlayFX(fx, obj.GetComponent<AudioSource>(), obj);
        }
    }

    void SetButtonSountReady()
    {
        ButtonSoundReady = true;
    }

    public void PlayUIFX(FX fx)
    {
        PlayFX(fx, UIFxSource);
    }

    /// <summary>
    /// When audioSourceTransform is given, the source belongs to a pooled stage object, and every
    /// path below despawns it: at once if effects are off or no clip exists, or after the clip
    /// ends.
    /// </summary>
    void PlayFX(FX fx, AudioSource audioSource, Transform audioSourceTransform = null)
    {
        // With effects off, a spawned stage object is despawned at once.
        if (!_onEffect)
        {
            if (null != audioSourceTransform)
                PoolManager.Pools[PoolName.StageFX.ToString()].Despawn(audioSourceTransform);
            return;
        }

        AudioClip audioClip = null;

        if (!_fxDic.TryGetValue(fx, out audioClip))
        {
            audioClip = (AudioClip)Singleton<ResourceManager>.Instance.GetAudioClip(ResourceType.AudioClip.Audio, fx.ToString());
            _fxDic.Add(fx, audioClip);
        }
        if (null != audioClip)
        {
            audioSource.clip = audioClip;
            // PlayOneShot lets overlapping effects on the shared UI source play together instead
            // of cutting each other off.
            audioSource.PlayOneShot(audioSource.clip);

            if (null != audioSourceTransform)
            {
                // The delay is the clip length plus 0.2 seconds, so a 1.5 second clip is despawned
                // after 1.7 seconds.
                PoolManager.Pools[PoolName.StageFX.ToString()].Despawn(audioSource.transform, audioSource.clip.length + 0.2f);
            }
        }
        else if (null != audioSourceTransform)
        {
            PoolManager.Pools[PoolName.StageFX.ToString()].Despawn(audioSourceTransform);
        }
        
    }

    public void StopUIFx()
    {
        UIFxSource.Stop();
    }

    /// <summary>
    /// Also stops the one-shot music source, so it ends together with the main tracks.
    /// </summary>
    public void StopBGM()
    {       
        BGMSource.Stop();
        SubBGMSource.Stop();
        FxBGMSource.Stop();
    }

    public void StopFxBGM()
    {
        FxBGMSource.Stop();
    }

    void PreLoadFx(FX fx)
    {
        AudioClip audioClip = null;
        if (!_fxDic.TryGetValue(fx, out audioClip))
        {
            audioClip = (AudioClip)Singleton<ResourceManager>.Instance.GetAudioClip(ResourceType.AudioClip.Audio, fx.ToString());

            _fxDic.Add(fx, audioClip);
        }
    }


    /// <summary>
    /// Their ToString names are used as the pool name and the prefab name when creating, spawning
    /// and despawning.
    /// </summary>
    enum PoolName
    {
        StageFX,
    }
    enum PoolObjectName
    {
        StageFXPlay,
    }
}

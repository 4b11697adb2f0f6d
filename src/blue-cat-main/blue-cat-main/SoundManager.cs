using UnityEngine;

public class SoundManager
{

    //サウンド
    public const string SOUND_DOG_BARK = "bark";
    public const string SOUND_DOG_BARK2 = "bark2";
    public const string SOUND_DOG_SMALL_BARK = "small_bark";
    public const string SOUND_DOG_SMALL_BARK2 = "small_bark2";
    public const string SOUND_DOG_SICK_BARK = "sick_bark";
    public const string SOUND_OPEN_DOOR = "open_door";
    public const string SOUND_THROW_ITEM = "throw_item";
    public const string SOUND_GET_EXP = "get_exp";
    public const string SOUND_GET_MONEY = "get_money";
    public const string SOUND_DROP_EXP = "drop_money_one";
    public const string SOUND_DROP_MONEY_ONE = "drop_money_one";
    public const string SOUND_RUN_ROOM = "run_room";
    public const string SOUND_RUN_YARD = "run_yard";
    public const string SOUND_NOTICE = "notice";
    public const string SOUND_GET_MONEY_2 = "get_money_2";
    public const string SOUND_GET_MONEY_3 = "get_money_3";
    public const string SOUND_GET_MONEY_4 = "get_money_4";
    public const string SOUND_GET_EXP_2 = "get_exp_2";
    public const string SOUND_GET_EXP_3 = "get_exp_3";
    public const string SOUND_GET_EXP_4 = "get_exp_4";
    public const string SOUND_DOG_TOUCH_MONEY = "dog_touch_money";
    public const string SOUND_UP_FURNITURE = "up_furniture";
    public const string SOUND_DOWN_FURNITURE = "down_furniture";
    public const string SOUND_PLACE_WALL = "place_wall";
    public const string SOUND_SLEEP = "sleep";
    public const string SOUND_LAY_DOWN_WATER = "lay_down_water";
    public const string SOUND_LAY_DOWN_FOOD = "lay_down_food";
    public const string SOUND_DRINKING = "drinking";
    public const string SOUND_EATING = "eating";
    public const string SOUND_WHISTLE = "whistle";
    public const string SOUND_WASH = "wash";
    public const string SOUND_WASH_END = "washEnd";
    public const string SOUND_BRUSH = "brush";
    public const string SOUND_CHG_PAGE = "chg_page";
    public const string SOUND_HOWL = "howl";
    public const string SOUND_OPEN_UI = "openui";
    public const string SOUND_CLICK_BTN = "click_btn";
    public const string SOUND_PAY_MONEY = "pay_money";
    public const string SOUND_CLEAN = "clean";
    public const string SOUND_CHOOSE = "choose";
    public const string UP_LEVEL = "up_level";
    public const string SOUND_TASK = "task";
    public const string SOUND_RING = "ring";
    public const string SOUND_SHAKE_ITEM = "catapult";
    public const string SOUND_INTER_MENU2 = "inter_menu2";
    public const string SOUND_INTER_SMELL = "smell";
    public const string SOUND_INTER_COW = "cow";
    public const string SOUND_INTER_BITE = "bite";
    public const string SOUND_INTER_BITE_TO = "bite_to";
    public const string SOUND_INTER_INTIMATE = "intimate";
    public const string SOUND_SCRATCHING = "scratching";
    public const string SOUND_R_READY = "ready_go";
    public const string SOUND_R_FALL = "fall";
    public const string SOUND_R_DOWN = "race_down";
    public const string SOUND_R_JUMP = "race_jump";
    public const string SOUND_R_FAST = "fast";
    public const string SOUND_R_END = "race_end";
    public const string SOUND_R_WIN = "iwin";
    /// <summary>
    /// Refers to SOUND_LITTLE_GAME_FAIL, so both names play "lose".
    /// </summary>
    public const string SOUND_R_LOSE = SOUND_LITTLE_GAME_FAIL;

    //ゲーム
    public const string SOUND_LITTLE_GAME_BGSOUND = "LGbgSound";
    public const string SOUND_LITTLE_GAME_WIN = "LGwin";
    public const string SOUND_LITTLE_GAME_FAIL = "lose";
    public const string SOUND_LITTLE_GAME_ADD_BONE = "LGAddBone";
    public const string SOUND_LITTLE_GAME_STOP = "LGStop";
    public const string SOUND_LITTLE_GAME_BTN_DONW = "LGBtnDown";
    public const string SOUND_WATER_TREE = "watering";
    public const string SOUND_SELECT_TREE = "selectTree";
    public const string SOUND_TURNTABLE_AWARD = "turntable_award";
    public const string SOUND_TURNTABLE_BIG_AWARD = "turntable_big_award";
    public const string SOUND_MAMMON_AWARD = "mammon_award";

    //エフェクト音
    public const string SOUND_ATTACK = "attack";
    public const string SOUND_SKILL_ATTACK = "attack_skill";
    public const string SOUND_BOMB = "baozha";
    public const string SOUND_BEICI = "beici";
    public const string SOUND_CHONGJIBO = "chongjibo";
    public const string SOUND_HELUSI_ATTACK = "helusizhiyan";
    public const string SOUND_PAOXIAO = "paoxiao";
    public const string SOUND_PARRY = "parry";
    public const string SOUND_DODGE = "dodge";
    public const string SOUND_RESUME = "resume";
    public const string SOUND_BEAR_HOU = "bear_hou";
    public const string SOUND_SHIPAIKE = "shipaike";
    public const string SOUND_SIFANYU = "sifanyu_destroy";
    public const string SOUND_KISS = "kiss";
    public const string SOUND_ZHAOHUAN = "zhaohuan";
    public const string SOUND_KOU_SHAO = "kou_shao";
    public const string SOUND_THROW = "throw";
    public const string SOUND_MO_GU_BAO_ZI = "mogubaozi";
    public const string SOUND_TAI_SHAN_YA_DING = "taishanyading";

    public const string SOUND_TOWER_OUT_SIDE_BG = "tower_out_side";
    public const string SOUND_BATTLE_BG = "battle_bg";

    /// <summary>
    /// Channel selectors for GetAudioSrc. Any value other than AUDIO_I or AUDIO_O, including
    /// AUDIO_ONCE, picks onceSrc.
    /// </summary>
    public const int AUDIO_ONCE = 1;
    public const int AUDIO_I = 2;
    public const int AUDIO_O = 3;
    private AudioSource loopSrc;
    private AudioSource onceSrc;
    private AudioSource iAudioSrc;
    private AudioSource oAudioSrc;

    static SoundManager mng;
    private SoundManager()
    {
    }

    public static SoundManager Instance
    {
        get
        {
            if (mng == null)
            {
                mng = new SoundManager();
            }
            return mng;
        }
    }

    /// <summary>
    /// The next Instance starts with no sources, so effects are skipped until the setters and
    /// SetCamSrc run again.
    /// </summary>
    public static void LogoutGC()
    {
        mng = null;
    }

    public static void ClickBtn()
    {
        Instance.PlaySound(SOUND_CLICK_BTN, false);
    }

    /// <summary>
    /// Write-only. Each assigned source gets Unity priority 255, near the lowest on the 0–256
    /// scale, and a linear volume falloff out to 5000 units.
    /// </summary>
    public AudioSource IAudioSource
    {
        set
        {
            iAudioSrc = value;
            iAudioSrc.priority = 255;
            iAudioSrc.maxDistance = 5000f;
            iAudioSrc.rolloffMode = AudioRolloffMode.Linear;
        }
    }

    public AudioSource OAudioSource
    {
        set
        {
            oAudioSrc = value;
            oAudioSrc.priority = 255;
            oAudioSrc.maxDistance = 5000f;
            oAudioSrc.rolloffMode = AudioRolloffMode.Linear;
        }
    }

    /// <summary>
    /// The previous sources are stopped before being replaced, so a clip on a source that is no
    /// longer tracked does not keep playing.
    /// </summary>
    public void SetCamSrc(AudioSource loopSrc, AudioSource onceSrc)
    {
        if (this.loopSrc != null)
        {
            this.loopSrc.Stop();
        }
        if (this.onceSrc != null)
        {
            this.onceSrc.Stop();
        }
        this.loopSrc = loopSrc;
        this.onceSrc = onceSrc;
    }

    private AudioSource GetAudioSrc(int audio)
    {
        switch (audio)
        {
            case AUDIO_I:
                return iAudioSrc;
            case AUDIO_O:
                return oAudioSrc;
            default:
                return onceSrc;
        }
    }

    /// <summary>
    /// Returns early when effects are off or the channel has no source. Otherwise playback waits
    /// for the callback, which gets the source that was chosen at request time.
    /// </summary>
    public void PlaySound(string sound, bool loop, int audio)
    {
        if (!Constants.isEffectOn)
        { return; }
        AudioSource aSrc = GetAudioSrc(audio);
        if (aSrc == null)
        { return; }
        Store.i.GetRes<AudioClip>("music/" + sound
                        , new ResCallback(StartPlay), new object[] { sound, loop, aSrc });
    }

    /// <summary>
    /// param is { sound, loop, source }, and only indices 1 and 2 are read. A null result plays
    /// nothing.
    /// </summary>
    private void StartPlay(string path, object obj, object param)
    {
        if (obj == null)
        {
            return;
        }
        object[] paramObjs = param as object[];
        bool loop = (bool)paramObjs[1];
        AudioSource aSrc = (AudioSource)paramObjs[2];
        // Stopping first means a new effect cuts off whatever was playing on that channel.
        aSrc.Stop();
        aSrc.clip = (AudioClip)obj;
        aSrc.loop = loop;
        aSrc.Play();
    }

    public void PlaySound(string sound, bool loop = false)
    {
        if (!Constants.isEffectOn)
        { return; }
        switch (sound)
        {
            case SOUND_DOG_BARK:
            case SOUND_DOG_BARK2:
            case SOUND_RUN_ROOM:
            case SOUND_RUN_YARD:
            case SOUND_WASH_END:
            case SOUND_BRUSH:
            case SOUND_EATING:
            case SOUND_DRINKING:
            case SOUND_HOWL:
                PlaySound(sound, loop, AUDIO_I);
                break;
            default:
                PlaySound(sound, loop, AUDIO_ONCE);
                break;
        }
    }

    public void StopChooseAiSound()
    {
        if (iAudioSrc != null)
        { iAudioSrc.Stop(); }
    }

    public void StopSound(int audio)
    {
        AudioSource aSrc = GetAudioSrc(audio);
        if (aSrc == null)
        {
            return;
        }
        aSrc.Stop();
    }

    /// <summary>
    /// Replays loopSrc's current clip, and only while music is switched on.
    /// </summary>
    public void PlayMusic()
    {
        if (Constants.isMusicOn)
        {
            loopSrc.Play();
        }
    }

    public void StopMusic()
    {
        loopSrc.Stop();
    }

    /// <summary>
    /// The old music always stops and the clip is always swapped. It replays only when isPlay is
    /// set and Global.i.isEnterGame is true.
    /// </summary>
    public void ChgMusic(AudioClip clip, bool isPlay)
    {
        StopMusic();
        loopSrc.clip = clip;
        if (isPlay && Global.i.isEnterGame)
        {
            PlayMusic();
        }
    }

    /// <summary>
    /// Plays an already loaded clip at once on onceSrc, skipping the resource request.
    /// </summary>
    public void PlaySound(AudioClip clip, bool loop = false)
    {
        if (!Constants.isEffectOn)
        { return; }
        AudioSource aSrc = GetAudioSrc(AUDIO_ONCE);
        if (aSrc == null)
        { return; }
        aSrc.Stop();
        aSrc.clip = clip;
        aSrc.loop = loop;
        aSrc.Play();
    }
}

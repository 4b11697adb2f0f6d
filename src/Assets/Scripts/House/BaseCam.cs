using UnityEngine;

// Base of the scene cameras. Global.actCamera activates one camera at a time:
// the active one gives its sound sources to SoundManager and plays its day or night music.
// The view movements are done by the cameras that can move (HouseCamera).
public class BaseCam : MonoBehaviour
{
    public AudioClip dayMusic;
    public AudioClip nightMusic;
    public AudioSource loopSrc;
    public AudioSource onceSrc;
    private bool _srcAct;

    // Whether this camera's sound sources are the ones in use.
    public bool srcAct
    {
        get { return _srcAct; }
        set
        {
            _srcAct = value;
            if (!value)
            {
                if (loopSrc != null) loopSrc.Stop();
                if (onceSrc != null) onceSrc.Stop();
            }
        }
    }

    public void Init()
    {
        if (loopSrc == null)
        {
            loopSrc = gameObject.AddComponent<AudioSource>();
        }
        if (onceSrc == null)
        {
            onceSrc = gameObject.AddComponent<AudioSource>();
        }
        loopSrc.loop = true;
        SoundManager.Instance.SetCamSrc(loopSrc, onceSrc);
        loopSrc.clip = NowMusic();
        InitPosi();
    }

    // Day and night changed: play the music of the new time.
    public void SwitchMusic()
    {
        if (!srcAct) return;
        AudioClip clip = NowMusic();
        if (clip != null && clip != loopSrc.clip)
        {
            SoundManager.Instance.ChgMusic(clip, true);
        }
    }

    private AudioClip NowMusic()
    {
        return Global.i.isDay || nightMusic == null ? dayMusic : nightMusic;
    }

    public virtual void InitPosi()
    {
    }

    public virtual void MoveX(float delta)
    {
    }

    public virtual void MoveX2(float tar)
    {
    }

    public virtual void RevertX()
    {
    }

    public virtual void MoveY(float delta)
    {
    }

    public virtual void MoveY2(float tar)
    {
    }

    public virtual void RevertY()
    {
    }
}

/*
 * Every public coroutine ends up in one of three private iterators. Play waits an optional delay,
 * plays the clip, waits hitTime, fires the callback, and then returns to idleAnim once the rest of
 * the clip has played. Move interpolates the local position over time. Run faces the target,
 * cross-fades to the run clip and steps through Move. PlayAnim and Play share idleAnim, and only
 * loop-mode plays change it. When the Animation component or the named clip state is null,
 * CrossFade returns without doing anything and AnimLength returns 0.
 */
using UnityEngine;
using System.Collections;

// 战斗模型（宠物、BOSS、召唤兽）身上的动作控制：播放动作并在命中时刻回调、发出武器、移动和转向。
// 以下协程由调用者用 StartCoroutine 运行。
public class BattleAI : MonoBehaviour
{
    // 非循环动作播完后回到的待机动作：最近一次播放的循环动作
    private string idleAnim = "stand";

    public void PlayAnim(string anim, WrapMode mode)
    {
        // Only loop modes become the new idle clip, so a one-shot attack is never the clip that
        // Play falls back to.
        if (mode == WrapMode.Loop)
        {
            idleAnim = anim;
        }
        CrossFade(anim, mode);
    }

    public IEnumerator PlayPreAnim(string anim, WrapMode mode)
    {
        return Play(anim, mode, 0f, 0f, null, null, true);
    }

    // 动作开始 hitTime 秒后（命中时刻）回调 hitCall(param)；backToIdle 时动作播完回到待机动作
    public IEnumerator PlayPreAnim(string anim, WrapMode mode, float hitTime, HitCallBack hitCall, object param = null, bool backToIdle = true)
    {
        return Play(anim, mode, hitTime, 0f, hitCall, param, backToIdle);
    }

    // 等待 delay 秒再播放
    public IEnumerator PlayPreAnim(string anim, WrapMode mode, float hitTime, float delay, HitCallBack hitCall, object param)
    {
        return Play(anim, mode, hitTime, delay, hitCall, param, true);
    }

    // 命中时刻在 owner 身上 pos 处加载特效 effectPath，特效结束时回调 hitCall
    public IEnumerator PlayPreAnim(string anim, WrapMode mode, float hitTime, float delay, string effectPath, IDTransform owner,
        Vector3 pos, float duration, int bout, int effectCount, HitCallBack hitCall)
    {
        // The wrapper ignores the value Play passes to it. The loaded effect calls hitCall later,
        // with null as its parameter.
        return Play(anim, mode, hitTime, delay, delegate(object val)
        {
            PvpScene.i.LoadEffect(effectPath, owner, pos, Vector3.zero, duration, bout, effectCount, hitCall, null);
        }, null, true);
    }

    // 命中时刻把武器 weaponPath 从 owner 扔向 targetPos，飞行 duration 秒后回调 hitCall(param)；
    // throwOut 为 false 时只在 owner 身上 offset 处加载它
    public IEnumerator PlayPreAnim(string anim, WrapMode mode, float hitTime, float delay, IDTransform owner, string weaponPath,
        Vector3 offset, float duration, int bout, int effectCount, bool throwOut, Vector3 targetPos, HitCallBack hitCall, object param)
    {
        return Play(anim, mode, hitTime, delay, delegate(object val)
        {
            if (throwOut)
            {
                PvpScene.i.LoadWeapon(0f, weaponPath, owner, null, targetPos, duration, hitCall, param);
            }
            else
            {
                PvpScene.i.LoadEffect(weaponPath, owner, offset, Vector3.zero, duration, bout, effectCount, hitCall, param);
            }
        }, null, true);
    }

    // 同上，untilHit 时特效保留到目标被击中一次
    public IEnumerator PlayPreAnim(string anim, WrapMode mode, float hitTime, float delay, IDTransform owner, string weaponPath,
        Vector3 offset, float duration, int bout, bool untilHit, bool throwOut, Vector3 targetPos, HitCallBack hitCall, object param)
    {
        // untilHit becomes effectCount 1 or 0; for example, untilHit true calls the overload above
        // with effectCount 1.
        return PlayPreAnim(anim, mode, hitTime, delay, owner, weaponPath, offset, duration, bout, untilHit ? 1 : 0, throwOut, targetPos, hitCall, param);
    }

    public IEnumerator MoveToTargetPos(Transform tf, Vector3 pos, float time)
    {
        return Move(tf, pos, time, 0f, null, null);
    }

    // 到达后回调 hitCall(param)
    public IEnumerator MoveToTargetPos(Transform tf, Vector3 pos, float time, HitCallBack hitCall, object param)
    {
        return Move(tf, pos, time, 0f, hitCall, param);
    }

    // 边转圈边移动到 pos
    public IEnumerator RotateToTargetPos(Transform tf, Vector3 pos, float time)
    {
        return Move(tf, pos, time, 360f, null, null);
    }

    // 跑到 pos；faceTarget 时先转向目标
    public IEnumerator RunToTargetPos(Transform tf, Vector3 pos, float time, bool faceTarget)
    {
        return Run(tf, pos, time, faceTarget, tf.localEulerAngles, false);
    }

    // 面向目标跑到 pos，到达后转向 endAngle
    public IEnumerator RunToTargetPos(Transform tf, Vector3 pos, float time, Vector3 endAngle)
    {
        return Run(tf, pos, time, true, endAngle, true);
    }

    IEnumerator Play(string anim, WrapMode mode, float hitTime, float delay, HitCallBack hitCall, object param, bool backToIdle)
    {
        // A zero or negative delay skips the wait, so the clip starts on the first MoveNext.
        if (delay > 0f)
        {
            yield return new WaitForSeconds(delay);
        }
        PlayAnim(anim, mode);
        // With hitTime 0 the callback fires in the same step that starts the clip.
        if (hitTime > 0f)
        {
            yield return new WaitForSeconds(hitTime);
        }
        if (hitCall != null)
        {
            hitCall(param);
        }
        // this != null uses Unity's destroyed-object comparison, so a model destroyed during the
        // wait is left alone; loop clips never go back to idle here.
        if (backToIdle && mode != WrapMode.Loop && this != null)
        {
            // Example: a 1.5 s clip with hitTime 0.4 waits 1.1 s more before fading back to idle.
            // If hitTime is longer than the clip, or AnimLength returns 0 for a missing clip, rest
            // is not positive and idle starts at once.
            float rest = AnimLength(anim) - hitTime;
            if (rest > 0f)
            {
                yield return new WaitForSeconds(rest);
            }
            if (this != null)
            {
                CrossFade(idleAnim, WrapMode.Loop);
            }
        }
    }

    IEnumerator Run(Transform tf, Vector3 pos, float time, bool faceTarget, Vector3 endAngle, bool turnAtEnd)
    {
        if (faceTarget)
        {
            // LookAt needs a world point while pos is in parent space, so pos is converted through
            // the parent first; a transform with no parent uses pos directly.
            tf.LookAt(tf.parent == null ? pos : tf.parent.TransformPoint(pos));
        }
        CrossFade("run", WrapMode.Loop);
        // Driving Move by hand passes each of its yields on, so the end angle and the idle
        // cross-fade below run only after the last frame of movement.
        IEnumerator move = Move(tf, pos, time, 0f, null, null);
        while (move.MoveNext())
        {
            yield return move.Current;
        }
        if (turnAtEnd)
        {
            // The faceTarget overload passes the starting angle with turnAtEnd false, so only the
            // endAngle overload changes the final rotation.
            tf.localEulerAngles = endAngle;
        }
        if (this != null)
        {
            CrossFade(idleAnim, WrapMode.Loop);
        }
    }

    // 在 time 秒内匀速移动到 pos（父节点坐标），同时绕 y 轴转 spin 度
    IEnumerator Move(Transform tf, Vector3 pos, float time, float spin, HitCallBack hitCall, object param)
    {
        Vector3 from = tf.localPosition;
        Vector3 angle = tf.localEulerAngles;
        // Time advances by deltaTime, so the move lasts about time seconds at any frame rate. With
        // time 0 or less the loop is skipped and the transform jumps straight to pos.
        for (float t = 0f; t < time; t += Time.deltaTime)
        {
            tf.localPosition = Vector3.Lerp(from, pos, t / time);
            if (spin != 0f)
            {
                // Example: spin 360 over time 2 s adds 180 degrees at t = 1 s.
                tf.localEulerAngles = angle + Vector3.up * (spin * t / time);
            }
            yield return null;
        }
        tf.localPosition = pos;
        if (spin != 0f)
        {
            // Restores the starting angle, which after a 360 spin is the same facing, so no
            // leftover partial-frame rotation remains.
            tf.localEulerAngles = angle;
        }
        if (hitCall != null)
        {
            hitCall(param);
        }
    }

    void CrossFade(string anim, WrapMode mode)
    {
        Animation an = animation;
        if (an == null || an[anim] == null)
        {
            return;
        }
        an[anim].wrapMode = mode;
        // The wrap mode is set on the clip state before the 0.2 second cross-fade starts, so the
        // fade plays with that mode.
        an.CrossFade(anim, 0.2f);
    }

    float AnimLength(string anim)
    {
        Animation an = animation;
        return an == null || an[anim] == null ? 0f : an[anim].length;
    }
}

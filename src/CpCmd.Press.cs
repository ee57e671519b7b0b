/*
 * Runs a button's command with a real-time throttle and then plays a click sound unless the
 * command is on an exclusion list. UpdateRealTimeDelta separately measures unscaled time between
 * calls, using static timer fields shared by every instance.
 */
using UnityEngine;

/// <summary>
/// 버튼 e.t.c 수행 커맨드
/// </summary>
public partial class CpCmd : IgnoreTimeScale
{
    public static float UpdateRealTimeDelta()
    {
        // Update the timer
        float fNow = Time.realtimeSinceStartup;
        float result = 0f;
        if (m_bTimeStarted)
        {
            float fDelta = fNow - m_fTimeStart;
            m_fActual += Mathf.Max(0f, fDelta);
            // Returns whole milliseconds and carries the remainder forward; 0.0167 gives 0.017,
            // leaving -0.0003 for the next call.
            result = 0.001f * Mathf.Round(m_fActual * 1000f);
            m_fActual -= result;
            // The amount cut by this one-second cap is not carried into later calls.
            if (result > 1f)
            {
                result = 1f;
            }
            m_fTimeStart = fNow;
        }
        else
        {
            // The first call only starts the clock and returns zero.
            m_bTimeStarted = true;
            m_fTimeStart = fNow;
            result = 0f;
        }
        return result;
    }
    
    public void ProcessCmd()
    {
        // Presses arriving before the delay window ends are ignored.
        if (m_fLastProcCmdTime > Time.realtimeSinceStartup)
            return;

        m_fLastProcCmdTime = Time.realtimeSinceStartup + m_fProcCmdDelayTime;
        ProcessCmd(cmd, Value, strValue, component, false, gameObject);

        Set_Sound(cmd);
    }

    // Set Sound
    public static void Set_Sound(eCmd command)
    {
        switch (command)
        {
            case eCmd.ProcBattle:
            case eCmd.EndBattle:
            case eCmd.CloseReward:
            case eCmd.PatchStart:
            case eCmd.BA_IncreaseBattleArenaScoreMacro:
            case eCmd.AM_OpenBattleArenaUI:
            case eCmd.UP_SkillLevelUp:
                // These commands play no click sound.
                break;
            default:
                // Click 사운드 on
                SoundMgr.PlayUIEffectSound("asnd_ObjectSelect", 0f, 1f, -1f, eLoadType.AssetBundle);
                break;
        }
    }
}

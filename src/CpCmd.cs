using UnityEngine;

public partial class CpCmd : IgnoreTimeScale
{
    public UnityEngine.MonoBehaviour component;

    private float m_fLastProcCmdTime;
    private static float m_fTimeStart;
    private static float m_fActual;
    private static bool m_bTimeStarted;

    public string UICmd = "Default";

    /// <summary>
    /// Starts as eCmd.CNT, the value Awake treats as an unrecognized command until UICmd is
    /// resolved.
    /// </summary>
    private eCmd cmd = eCmd.CNT;
    public eCmd Cmd {
        get { return cmd; }
        set { cmd = value; }
    }

    public int[] Value = new int[5];
    public string strValue = "Default";

    public float m_fProcCmdDelayTime = 0.3f;
    private static float m_fMsgDelayTime = 0;

    /// <summary>
    /// Unity calls this when the component loads. If the UICmd string maps to no command, it is
    /// only logged and Cmd stays CNT.
    /// </summary>
    public void Awake()
    {
        //커맨드 초기화
        cmd = GetCmdFromString(UICmd);

        if (Cmd == eCmd.CNT)
        {
            // When a parent exists, its name is added to the log so that UI objects with the same
            // name can be told apart.
            if (this.transform.parent != null && this.transform.parent.gameObject != null)
            {
                CpDebug.Log("Wrong Cmd" + UICmd + ": " + this.transform.parent.gameObject.name + " / " + this.gameObject.name);
            }
            else
            {
                CpDebug.Log("Wrong Cmd" + UICmd + ": " + this.gameObject.name);
            }
        }
    }
}

using UnityEngine;


/// <summary>
/// One queued UI tween command; which fields are read depends on type.
/// </summary>
public class TWEEN_CMD
{
	/// <summary> 명령어 타입 </summary>
	public eTweenCmd				type;
	/// <summary> 처리 대상(CObject or Tween 객체 or ..) </summary>
	public GameObject			dest;
	/// <summary> 활성화 대상 </summary>
	public GameObject			activeTarget;
	/// <summary> 목표 값 (float 타입) </summary>
	public float				fDuration;
	/// <summary> 목표 값 (Vector3 타입) </summary>
	public Vector3				vecValue;
	/// <summary> 목표 값 (Color 타입) </summary>
	public Color				colColor;
	/// <summary> 목표 값 (Value 값이 들어가는 Float 타입) </summary>
	public float				fValue;
	/// <summary> 목표 값 (Method 값이 들어가는 Method 타입) </summary>
	public UITweener.Method		method;
	/// <summary> 목표 값 (Style 타입) </summary>
	public UITweener.Style		style;
	/// <summary> 목표 값 (StarTime 값이 들어가는 Float 타입) </summary>
	public float				fStart;
	/// <summary> 디버깅용 출력 값 (문자열) </summary>
	public string				strValue;
	/// <summary> 디버깅용 출력 값 (문자열) </summary>
	public string				strSubValue;
	/// <summary> 수치변동용 Bool값 </summary>
	public bool              bValue;
	/// <summary> 수치저장용 StartValueFloat값</summary>
	public float            fFrom;
	/// <summary> 시간저장용 EndDelay값</summary>
	public float            fDTime;

	/// <summary>
	/// When true, the tween runs on real time rather than scaled game time.
	/// </summary>
	public bool bIgnoreTimeScale;
}

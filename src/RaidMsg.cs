/*
 * Shows up to five raid notices stacked at fixed heights, with the newest at the bottom. Each
 * notice object fades out over 4 seconds, destroys itself at 5 seconds and slides in from the
 * left. Update must run every frame to move objects and drop finished entries, and Show(false)
 * destroys them all at once.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class RaidMsg 
{
	#region Public Variable

	public static int m_HelpUserCount;
	public static List<MsgInfo> m_MsgList = new List<MsgInfo>();

	public const int MAX_RAID_MESSAGE = 5;
	/// <summary>
	/// Y positions by list index. Index 0, the newest message, is lowest at -53, and each following
	/// slot is 54 higher.
	/// </summary>
	public static int[] MsgHeight = new int[MAX_RAID_MESSAGE] { -53, 1, 55, 109, 163 };

	public static float fLastMyTeamMsgShowTime;

	#endregion


	#region Public Function

	public static void AddRaidMessage(string str) {
		// Once five messages are listed, new ones are dropped rather than queued.
		if(m_MsgList.Count >= MAX_RAID_MESSAGE) {
			return;
		}

		MsgInfo info = new MsgInfo();

		// AddInfo
		info.time = DateTime.Now;
		info.fLife = Time.time + 5F;
		info.obj = CreateMsgUI(str);

		m_MsgList.Add(info);
		// Sorting newest-first and then reassigning heights puts the new message at -53 and moves
		// the older ones up one slot each.
		m_MsgList.Sort(new MsgComparer());

		// UpdatePosition
		for(int k = 0; k < m_MsgList.Count; ++k) {
			m_MsgList[k].ResetPosition(k);
		}
	}

	public static GameObject CreateMsgUI(string str) {
		GameObject obj = ResourceMgr.Instantiate("UI", "Raid_Msg", eLoadType.AssetBundle);
		CpUI_RaidMsg _obj = obj.GetComponent<CpUI_RaidMsg>();
		if(_obj == null) {
			CpDebug.Log("CpUI_BRMsg 없음");
			return null;
		}

		Utility.SetTextWithFont(_obj.m_Message, str, true, true);
		obj.transform.parent = UIMgr.UINormal.transform;
		obj.transform.localScale = new Vector3(1F, 1F, 1F);
		// Starts off to the left at x -1024. Update slides it right at 500 units per second until
		// x is -639, which takes about 0.77 seconds.
		obj.transform.localPosition = new Vector3(-1024F, -60F, -5F);
		CpTweenCmd.Alpha(obj, 1F, 0F, 4F, UITweener.Method.EaseIn, UITweener.Style.Once, true);
		// Destruction at 5 seconds matches fLife, so IsDestroy can pass once the object is gone.
		CpTweenCmd.Destroy(obj, 5F, false);

		return obj;
	}

	public static void Update() {
		// The loop runs backwards so that removing an entry does not skip the next one.
		for(int i = m_MsgList.Count - 1; i >= 0; --i) {
			m_MsgList[i].Update(i);
			if(m_MsgList[i].IsDestroy()) {
				m_MsgList.Remove(m_MsgList[i]);
			}
		}
	}

	public static void Show(bool bShow) {
		if(!bShow) {
			for(int i = 0; i < m_MsgList.Count; ++i) {
				m_MsgList[i].Destroy();
			}

			m_MsgList.Clear();
		}
	}

	#endregion


	#region Local Class

	public class MsgInfo
	{
		public GameObject obj;	// UI
		public float fLife;		// 삭제시간
		public DateTime time;	// 시간순
		public bool bActive;

		public MsgInfo () {
		}

		public void Init() {
			obj = null;
			fLife = 0F;
			bActive = true;
		}

		public void ResetPosition(int index) {
			if(obj.transform.localPosition.y != MsgHeight[index]) {
				obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, MsgHeight[index], obj.transform.localPosition.z);
			}
		}

		public bool IsDestroy() {
			// Both conditions are needed: the lifetime has passed and the Unity object has been
			// destroyed, after which it compares equal to null.
			if(Time.time >= fLife && obj == null) {
				return true;
			}

			return false;
		}

		public void Destroy() {
			GameObject.Destroy(obj);
		}

		public void Update(int index) {
			if(obj != null) {
				// ExpObj가 왼쪽에 있을때 Position을 오른쪽으로 이동
				if(obj.transform.localPosition.x < -639F) {
					Vector3 pos = obj.transform.localPosition;
					pos.x = Math.Min((500F * Time.deltaTime) + pos.x, -639F);
					obj.transform.localPosition = pos;
				}
			}
		}
	}

	private class MsgComparer : IComparer<MsgInfo>
	{
		public MsgComparer() {
		}

		public int Compare(MsgInfo a, MsgInfo b) {
			// The operands are reversed, so later times sort first.
			return b.time.CompareTo(a.time);
		}
	}

	#endregion
}

// 퀘스트 진행 상태 (QUEST_DATA.byState)
public enum CQUEST_STATE
{
	STATE_READY = 0,		// 진행중
	STATE_RESULT = 1,		// 완료, 보상 대기
	STATE_DONE = 2,			// 보상 받음
}

public enum QUEST_STATE
{
	COMPLETE = CQUEST_STATE.STATE_RESULT,
}

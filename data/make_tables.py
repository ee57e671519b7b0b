#!/usr/bin/env python3
# Writes the data tables of data/And/datatable.unity3d from the rows below, in the layouts the
# game's loaders read: "_bin_*" in BinaryWriter form (Int32/Single little endian, strings with a
# 7-bit length prefix, UTF-8), the others as tab-separated text read by CSVParser (one header line).
# A string cell left out is "-1" (the tables' "none"), a number 0. Run: python3 data/make_tables.py
import os, struct

OUT = os.path.join(os.path.dirname(os.path.abspath(__file__)), "And", "datatable.unity3d")
L13 = 13

def cols(*spec):
    out = []
    for c in spec:
        name, t = c[0], c[1]
        n = c[2] if len(c) > 2 else 0
        if n:
            out += [("%s%d" % (name, i), t) for i in range(n)]
        else:
            out.append((name, t))
    return out

def cell(row, name, t):
    v = row.get(name)
    if v is None:
        base = name.rstrip("0123456789")
        arr = row.get(base)
        if isinstance(arr, list):
            idx = int(name[len(base):])
            v = arr[idx] if idx < len(arr) else None
    if v is None:
        v = "-1" if t == "s" else 0
    return v

def bstr(s):
    b = s.encode("utf-8"); n = len(b); pre = bytearray()
    while True:
        x = n & 0x7F; n >>= 7
        pre.append(x | (0x80 if n else 0))
        if not n: break
    return bytes(pre) + b

PACK = {"i": "<i", "u2": "<H", "h": "<h", "f": "<f", "b": "<B", "l": "<q"}

WRITTEN = set()  # the tables written so far; the empty ones at the end skip them

def write_bin(name, spec, rows):
    WRITTEN.add(name)
    data = bytearray()
    for r in rows:
        for c, t in spec:
            v = cell(r, c, t)
            data += bstr(str(v)) if t == "s" else struct.pack(PACK[t], float(v) if t == "f" else int(v))
    open(os.path.join(OUT, name + ".bytes"), "wb").write(bytes(data))

def write_csv(name, spec, rows):
    WRITTEN.add(name)
    lines = ["\t".join(c for c, t in spec)]
    for r in rows:
        lines.append("\t".join(str(cell(r, c, t)) for c, t in spec))
    open(os.path.join(OUT, name + ".csv"), "w", encoding="utf-8", newline="\n").write("\n".join(lines) + "\n")

def lang(kr, en):
    # KR, then EN for the other twelve languages
    return [kr] + [en] * 12

# ---- strings (KW.Load: code, 13 texts)
STRINGS = [
    ("STR_OK", "확인", "OK"),
    ("STR_SEVER_00", "서버 변경", "Change server"),
    ("STR_SEVER_05", "1 서버", "Server 1"),
    ("STR_SEVER_06", "2 서버", "Server 2"),
    ("STR_SEVER_07", "3 서버", "Server 3"),
    ("STR_NICKNAME_00", "닉네임", "Nickname"),
    ("STR_MSG_NICKNAME_00", "닉네임을 정해 주세요", "Choose a nickname"),
    ("STR_MSG_NICKNAME_01", "한글, 영문, 숫자 4~13자", "4 to 13 letters or digits"),
    ("STR_MSG_NICKNAME_02", "사용할 수 없는 이름입니다", "That name cannot be used"),
    ("STR_MSG_NICKNAME_04", "4~13자로 입력해 주세요", "Enter 4 to 13 characters"),
    ("HT_LOGIN_0_1", "아이디를 확인해 주세요", "Check your ID"),
    ("HT_LOGIN_0_3", "비밀번호를 입력해 주세요", "Enter your password"),
    ("HT_LOGIN_0_4", "로그인에 실패했습니다", "Login failed"),
    ("STR_MSG_LOGIN00", "접속이 제한된 계정입니다", "This account is blocked"),
    ("STR_MSG_LOGIN01", "계정을 찾을 수 없습니다", "Account not found"),
    ("STR_MSG_Login06", "다시 로그인해 주세요", "Please log in again"),
    ("STR_NetworkMSG00", "서버가 혼잡합니다", "The server is busy"),
    ("STR_CONNECTIONFAIL00", "서버와 연결이 끊어졌습니다", "Disconnected from the server"),
    ("STR_CONNECTIONFAIL01", "다시 시작", "Restart"),
    ("STR_MESSAGE_27_3", "선물이 도착했습니다", "A gift has arrived"),
    # the lobby and its user info tray
    ("STR_TITLE_03", "상점", "Shop"),
    ("STR_TITLE_04", "무한 던전", "Endless dungeon"),
    ("STR_TITLE_05", "레이드", "Raid"),
    ("STR_TITLE_06", "현상 수배", "Wanted"),
    ("STR_TITLE_07", "배틀 아레나", "Battle arena"),
    ("STR_TITLE_23", "영웅", "Heroes"),
    ("STR_TITLE_26", "영웅의 전당", "Hall of heroes"),
    ("STR_LABYRINTH00", "미궁", "Labyrinth"),
    ("STR_GUILD00", "길드", "Guild"),
    ("STR_MENU_EXPLORE", "탐험", "Explore"),
    ("STR_TRIALTOWER01", "시련의 탑", "Trial tower"),
    ("STR_DefenseDungeon_00", "방어 던전", "Defense dungeon"),
    ("STR_RESTORE00", "갱신 상점", "Refresh store"),
    ("STR_GOLD", "골드", "Gold"),
    ("HT_FRIEND_7_1", "영웅 코인", "Hero coin"),
    ("STR_GEM", "젬", "Gem"),
    ("STR_GP", "GP", "GP"),
    ("STR_RETURN", "돌아가기", "Back"),
    ("STR_BUTTON_GACHA_01", "뽑기", "Draw"),
    ("STR_BUTTON_BUY_01", "구매", "Buy"),
    ("STR_MENU_UNIT", "유닛", "Units"),
    ("STR_MENU_36_2", "퀘스트", "Quests"),
    ("STR_MENU_FRIEND", "친구", "Friends"),
    ("STR_MENU_POST", "우편함", "Mail"),
    ("STR_BOOK01", "도감", "Book"),
    ("STR_CONNECT_REWARD_00", "접속 보상", "Login reward"),
    ("STR_MINUTE", "{0}분", "{0} min"),
    ("STR_SOUL00", "소울 스크롤", "Soul scroll"),
    # the defeat guide (DefeatGuideData's Title and Desc)
    ("STR_DEFEATGUIDE_T0", "유닛 등급업", "Upgrade a hero"), ("STR_DEFEATGUIDE_D0", "영웅의 등급을 올려 보세요", "Raise a hero's grade"),
    ("STR_DEFEATGUIDE_T1", "아이템 장착", "Equip an item"), ("STR_DEFEATGUIDE_D1", "영웅에게 장비를 입혀 보세요", "Give your heroes equipment"),
    ("STR_DEFEATGUIDE_T2", "아이템 교체", "Change an item"), ("STR_DEFEATGUIDE_D2", "더 좋은 장비로 바꿔 보세요", "Change to better equipment"),
    ("STR_DEFEATGUIDE_T3", "스킬 강화", "Upgrade a skill"), ("STR_DEFEATGUIDE_D3", "스킬을 강화해 보세요", "Upgrade your skills"),
    ("STR_DEFEATGUIDE_T4", "퀘스트 보상", "Quest rewards"), ("STR_DEFEATGUIDE_D4", "퀘스트 보상을 받아 보세요", "Collect quest rewards"),
    ("STR_DEFEATGUIDE_T5", "선물 수령", "Receive gifts"), ("STR_DEFEATGUIDE_D5", "받은 선물을 확인해 보세요", "Check your gifts"),
    ("STR_DEFEATGUIDE_T6", "보상 없음", "No reward"), ("STR_DEFEATGUIDE_D6", "다시 도전해 보세요", "Try again"),
    ("STR_DEFEATGUIDE_T7", "유닛 보급", "New heroes"), ("STR_DEFEATGUIDE_D7", "새 영웅을 받았습니다", "You received new heroes"),
    # store, refresh store, quests, friends, chat, guild, connect reward, option, profile (the screens' labels)
    ("STR_TITLE_17", "친구", "Friends"),
    ("STR_TITLE_18", "퀘스트", "Quests"),
    ("STR_MENU_STORE_00", "뽑기", "Draw"),
    ("STR_MENU_STORE_01", "물약", "Potions"),
    ("STR_MENU_STORE_02", "젬", "Gems"),
    ("STR_PACKAGE00", "패키지", "Packages"),
    ("STR_SUBSCRIBE", "정기 상품", "Subscription"),
    ("STR_MESSAGE_27_16", "구매하시겠습니까?", "Buy this?"),
    ("STR_MESSAGE_27_17", "구매했습니다", "Bought"),
    ("STR_MESSAGE_27_6", "젬이 부족합니다", "Not enough gems"),
    ("HT_FRIEND_7_24", "골드가 부족합니다", "Not enough gold"),
    ("STR_REFRESHSTORE_00", "일반", "Normal"),
    ("STR_REFRESHSTORE_01", "장비", "Equipment"),
    ("STR_REFRESHSTORE_02", "재료", "Materials"),
    ("STR_REFRESHSTORE_05", "갱신까지", "Refresh in"),
    ("STR_REFRESHSTORE_06", "갱신", "Refresh"),
    ("STR_REFRESHSTORE_07", "카드", "Cards"),
    ("STR_REFRESHSTORE_08", "특별", "Special"),
    ("STR_COMING_24_1", "준비 중입니다", "Coming soon"),
    ("STR_QUEST_03", "일일", "Daily"),
    ("STR_WeeklyQuest00", "주간", "Weekly"),
    ("STR_MonthlyQuest00", "월간", "Monthly"),
    ("STR_QUEST_04", "전투", "Battle"),
    ("STR_QUEST_05", "수집", "Collect"),
    ("STR_QUEST_06", "소비", "Spend"),
    ("STR_QUEST_02", "바로 가기", "Go"),
    ("HT_FRIEND_7_4", "친구 상태", "Friend state"),
    ("HT_FRIEND_7_7", "친구 수", "Friends"),
    ("HT_FRIEND_7_8", "친구 찾기", "Find friends"),
    ("HT_FRIEND_7_13", "이름을 입력해 주세요", "Enter a name"),
    ("STR_FRIEND_31_2", "친구를 찾아 보세요", "Look for friends"),
    ("STR_FRIEND_31_16", "친구 목록", "Friend list"),
    ("STR_FRIEND_31_17", "대기 목록", "Waiting list"),
    ("STR_FRIEND_31_18", "정보", "Info"),
    ("STR_FRIEND_ADD00", "친구 추가", "Add friend"),
    ("STR_REFRESH_00", "새로 고침", "Refresh"),
    ("STR_FIND_00", "찾기", "Find"),
    ("STR_SENDNOTE", "쪽지 보내기", "Send note"),
    ("STR_CHATTING00", "채팅", "Chat"),
    ("STR_CHATTING01", "길드 채팅", "Guild chat"),
    ("STR_CHAT_CHANGECHANNEL", "채널 변경", "Change channel"),
    ("STR_CHAT_CHANNEL", "채널", "Channel"),
    ("STR_CHAT_ENTERMESSAGE", "메시지를 입력하세요", "Enter a message"),
    ("STR_GUILD07", "길드", "Guild"),
    ("STR_GUILD34", "길드 채널", "Guild channel"),
    ("STR_GUILD39", "일반", "General"),
    ("STR_MSG_CONNECTINGREWARD01", "골드 나무", "Gold tree"),
    ("STR_MSG_CONNECTINGREWARD02", "{0} 골드를 수확했습니다", "Harvested {0} gold"),
    ("STR_MSG_CONNECTINGREWARD00", "아직 수확할 수 없습니다", "Nothing to harvest yet"),
    ("STR_CONNECT_REWARD_01", "{0}분 {1}초 후에 받을 수 있습니다 ({2}/{3}) {4}", "Next in {0} min {1} s ({2}/{3}) {4}"),
    ("STR_CONNECT_REWARD_02", "{0}초 후에 받을 수 있습니다 ({1}/{2}) {3}", "Next in {0} s ({1}/{2}) {3}"),
    ("STR_CONNECT_REWARD_03", "{0} {1}개를 받았습니다", "Received {1} {0}"),
    ("STR_CONNECT_REWARD_04", "오늘의 접속 보상을 모두 받았습니다", "All of today's login rewards taken"),
    ("STR_GIFT_00", "선물", "Gifts"),
    ("STR_TITLE_20", "쪽지", "Notes"),
    ("STR_MSG_GIFT_01", "모두 받기", "Take all"),
    ("HT_PRESENT_8_10", "받은 선물을 확인하세요", "Your gifts"),
    ("HT_MESSAGE_8_4", "받은 쪽지를 확인하세요", "Your notes"),
    ("STR_INFORMATION", "정보", "Info"),
    ("STR_GUILD01", "길드 찾기", "Find guild"),
    ("STR_GUILD02", "길드 소개", "Guild intro"),
    ("STR_GUILD03", " 소개", " intro"),
    ("STR_GUILD04", "가입 신청", "Ask to join"),
    ("STR_GUILD05", "길드 만들기", "Create guild"),
    ("STR_GUILD06", " 이름", " name"),
    ("STR_GUILD13", "길드장", "Guild master"),
    ("STR_MSG_GUILD01", "길드 이름을 입력하세요", "Enter the guild's name"),
    ("STR_MSG_GUILD02", "길드 소개를 입력하세요", "Enter the guild's intro"),
    ("STR_MSG_GUILD03", "길드를 만들려면", "To create a guild you need"),
    ("STR_MSG_GUILD04", "레벨 {0} 이상, {1} 골드", "level {0} and {1} gold"),
    ("STR_NVIP02", "VIP {0}", "VIP {0}"),
    ("STR_NVIP03", "다음 등급까지", "To the next grade"),
    ("STR_NVIP04", "{0} 더 모으면 VIP {1}", "{0} more for VIP {1}"),
    ("STR_NVIP05", "보상 받기", "Take reward"),
    ("STR_NVIP06", "VIP {0} 혜택", "VIP {0} benefits"),
    ("STR_NVIP07", "VIP {0} 보상", "VIP {0} reward"),
    ("STR_NVIP27", "VIP 경험치", "VIP exp"),
    ("STR_NVIP11", "받음", "Taken"),
    ("HT_BATTLE_5_6", "받기", "Take"),
    ("STR_NVIP_DESC0", "VIP 0 등급입니다", "The first VIP grade"),
    ("STR_NVIP_DESC1", "AP 물약을 받습니다", "Gives an AP potion"),
    ("STR_EVENT_ATTENDANCE08", "출석 체크", "Attendance"),
    ("STR_ATTENDANCE01", "출석 보상", "Attendance reward"),
    ("STR_ATTENDANCE02", "28일 연속 출석", "28 days in a row"),
    ("STR_MSG_ATTENDANCE00", "첫 출석 때 바로 보상을 드립니다", "The first day's reward comes at once"),
    ("STR_MSG_ATTENDANCENEW04", "매일 보상을 받으러 오세요", "Come back for a reward every day"),
    ("SRT_INSTANTBUY", "구매", "Buy"),
    ("STR_CANCLE", "취소", "Cancel"),
    ("STR_MESSAGE_27_38", "결제 후 지급됩니다", "Given after payment"),
    ("HT_MESSAGE_8_1", "쪽지 내용을 입력하세요", "Write your note"),
    ("STR_FRIEND_31_14", "받은 친구 신청이 없습니다", "No friend requests"),
    ("STR_FRIEND_31_15", "보낸 친구 신청이 없습니다", "No sent requests"),
    ("STR_NVIP01", "VIP 정보", "VIP info"),
    ("STR_TITLE_21", "돌아가기", "Back"),
    ("HT_OPTION_9_1", "옵션", "Options"),
    ("HT_OPTION_9_2", "배경음", "Music"),
    ("HT_OPTION_9_36", "효과음", "Sound effects"),
    ("HT_OPTION_9_6", "레벨 알림", "Level alerts"),
    ("HT_OPTION_9_5", "길드 알림", "Guild alerts"),
    ("HT_OPTION_9_3", "절전 모드", "Power saving"),
    ("HT_OPTION_9_4", "날씨 효과", "Weather"),
    ("HT_OPTION_9_20", "스킬 효과", "Skill effects"),
    ("HT_OPTION_9_21", "새 영웅 알림", "New hero alerts"),
    ("HT_OPTION_9_22", "채팅 진영 선택", "Chat side"),
    ("HT_OPTION_9_15", "그래픽", "Graphics"),
    ("HT_OPTION_9_16", "낮음", "Low"),
    ("HT_OPTION_9_17", "중간", "Medium"),
    ("HT_OPTION_9_18", "높음", "High"),
    ("HT_OPTION_9_19", "언어", "Language"),
    ("HT_OPTION_9_23", "초기화", "Reset"),
    ("HT_OPTION_9_24", "게임", "Game"),
    ("HT_OPTION_9_30", "카페", "Community"),
    ("HT_OPTION_9_31", "만든 사람들", "Credits"),
    ("HT_OPTION_9_32", "고객 센터", "Support"),
    ("HT_OPTION_9_33", "오프닝 보기", "Opening"),
    ("HT_OPTION_9_34", "로그아웃", "Log out"),
    ("STR_ETC", "기타", "Other"),
    ("STR_OPTION00", "프레임", "Frame rate"),
    ("STR_OPTION01", "채팅 필터", "Chat filter"),
    ("STR_OPTION02", "푸시 알림", "Push alerts"),
    ("STR_MENU_36_1", "수정", "Edit"),
    ("STR_LANGUAGE_0", "한국어", "Korean"),
]
# the dungeons' rows' own strings (keys built from their codes)
STRINGS += [
    ("STR_DefDg0000", "성문을 지켜라", "Hold the gate"),
    ("STR_DefDg0001", "다리를 지켜라", "Hold the bridge"),
]
write_spec = cols(("code", "s"), ("aText", "s", L13))
rows = [{"code": c, "aText": lang(kr, en)} for c, kr, en in STRINGS]

# ---- a new player's first run (issue 20): the opening's texts, the story battle's steps (tutorial quarter 2, run by
# Tutorial.TutorialStoryUpdate in the stage Tuto00001), the first quarter's steps (eTutorial_0: the lobby's first steps
# lead into the first stage, the others say a line), their texts (TutorialStrData, T_KW: name and line keys), the story
# battle's enemy and its lines (StoryStrData, S_KW)
OPENING = [
    ("오래전, 세상은 빛과 어둠으로 나뉘어 있었다.", "Long ago, the world was split into light and darkness."),
    ("왕국은 평화로웠다.", "The kingdom was at peace."),
    ("그러나", "But"),
    ("어둠이 깨어났다.", "the darkness awoke."),
    ("몬스터들이 마을을 덮쳤다.", "Monsters fell upon the villages."),
    ("기사단은 싸웠지만", "The knights fought on,"),
    ("하나둘 쓰러져 갔다.", "but fell one by one."),
    ("마지막 희망은 젊은 영웅들이었다.", "The last hope lay with young heroes."),
    ("붉은 기사 엘리시스,", "Elesis, the red knight,"),
    ("숲의 궁수 리르,", "Lire, the archer of the woods,"),
    ("보라색 마법사 아르메.", "and Arme, the violet mage."),
    ("그들은 모였다.", "They came together."),
    ("어둠을 몰아내기 위해.", "To drive the darkness back."),
    ("이제 당신의 차례다.", "Now it is your turn."),
    ("모험이 시작된다.", "The adventure begins."),
    ("마을 앞에 몬스터가 나타났다.", "Monsters stand before the village."),
    ("모두 준비됐지?", "Is everyone ready?"),
    ("언제든지!", "Any time!"),
    ("가자!", "Let's go!"),
    ("(사용하지 않음)", "(unused)"),
    ("그리고 전설이 시작되었다.", "And so the legend began."),
    ("끝나지 않은 싸움이었다.", "It was a fight without end."),
]
TUTO_NAMES = [("TUTO_NAME_ELESIS", "엘리시스", "Elesis", "TUElesis1"), ("TUTO_NAME_LIRE", "리르", "Lire", "TULire001"),
              ("TUTO_NAME_ARME", "아르메", "Arme", "TUArme001")]
# the story battle's steps 1-15: who speaks (TUTO_NAMES index) and what
STORY_STEPS = [
    (0, "몬스터다! 모두 전투 준비!", "Monsters! Everyone, get ready!"),
    (1, "내가 먼저 화살을 쏠게!", "I'll shoot first!"),
    (2, "저 몬스터가 스킬을 준비하고 있어!", "That monster is casting a skill!"),
    (0, "내 힘이 차오르는 게 느껴져.", "I can feel my strength rising."),
    (0, "필살기를 쓸 때야!", "Time for my special!"),
    (1, "좋아, 이대로 밀어붙이자!", "Good, keep pushing!"),
    (2, "적을 모두 쓰러뜨려!", "Defeat every enemy!"),
    (0, "또 온다! 조심해!", "More are coming! Watch out!"),
    (2, "강한 공격이 온다! 버텨!", "A strong attack is coming! Hold on!"),
    (1, "이번엔 내 차례야!", "Now it's my turn!"),
    (0, "우리 셋의 힘을 모으자.", "Let's join our strength."),
    (2, "필살기 게이지가 가득 찼어!", "Our special gauges are full!"),
    (1, "함께 공격하자!", "Attack together!"),
    (0, "마지막 한 마리야!", "Just one left!"),
    (0, "해냈어! 이제 마을로 돌아가자.", "We did it! Let's head back to town."),
]
# the first quarter's steps (eTutorial_0, bit i), by group: the lobby's first steps go on into the first stage
TUTO0_GROUPS = [
    ("Enter_Stage_0_", 4, "첫 스테이지로 가 봅시다.", "Let's go to the first stage."),
    ("Use_Battle_Skill", 1, "스킬 버튼으로 스킬을 써 보세요.", "Use a skill with its button."),
    ("Skill_Upgrade_", 6, "스킬을 강화해 봅시다.", "Let's upgrade a skill."),
    ("Enter_Stage_1_", 3, "다음 스테이지로 가 봅시다.", "Let's go to the next stage."),
    ("Equip_Item_", 12, "장비를 장착해 봅시다.", "Let's equip an item."),
    ("Use_AutoButton", 1, "자동 전투를 켜 보세요.", "Turn on auto battle."),
    ("Gacha_Unit_", 4, "새 영웅을 뽑아 봅시다.", "Let's draw a new hero."),
    ("Edit_Party_", 6, "파티를 편성해 봅시다.", "Let's set up your party."),
    ("Upgrade_Unit_", 10, "영웅을 강화해 봅시다.", "Let's upgrade a hero."),
    ("Extract_Essence_", 7, "정수를 추출해 봅시다.", "Let's extract an essence."),
    ("Quest_Reward_", 4, "퀘스트 보상을 받아 봅시다.", "Let's take a quest reward."),
    ("Lose_Tutorial", 2, "졌을 때는 영웅을 강하게 만들어 보세요.", "After a defeat, make your heroes stronger."),
    ("Beginner_Package", 3, "초보자 패키지를 확인해 보세요.", "Have a look at the beginner package."),
]
# the lobby's first steps and the presses they end in (the touch's command, as the Player's line)
ENTER_STAGE_0 = [
    ("월드맵으로 나가 봅시다.", "Let's go out to the world map.", "ToArea", 0),
    ("첫 스테이지를 골라 보세요.", "Pick the first stage.", "EnterMission", 0),
    ("스테이지에 들어가 봅시다.", "Let's enter the stage.", "AM_ClickMission", 0),
    ("탐험을 시작하세요!", "Start exploring!", "AM_StartExplore", 0),
]

# the story battle's stage (Tutorial.TutorialStoryStart): two waves of two goblins
TUTO_STAGE = dict(wIdx=3, Code="Tuto00001", Name=lang("튜토리얼", "Tutorial"), StageType=7, nStepCnt=2, Mob0_nBaseLv=1,
                  Mob0_aMobCode=["TUMob0001", "TUMob0001"], Mob0_nExp=0, Mob1_nBaseLv=1, Mob1_aMobCode=["TUMob0001", "TUMob0001"],
                  ResCode="Map_Tut0", strStartEvent="StoryTuto00001")
# the story its first explore tells (StoryData, Tutorial.StartStageTutorial): who speaks and what
STORY_TUTO00001 = [
    (0, "마을 근처에 몬스터가 나타났대.", "They say monsters have turned up near the village."),
    (1, "우리가 막아야 해!", "We have to stop them!"),
    (2, "내 마법이면 문제없어.", "My magic will take care of it."),
]

# a dialogue's ten lines (CTutorialData / CStoryData aLineInfo: name and line keys of TutorialStrData, portrait, side)
LINES = [c for i in range(10) for c in (("L%d_name" % i, "s"), ("L%d_line" % i, "s"), ("L%d_image" % i, "s"), ("L%d_nPos" % i, "i"))]

def tables_newplayer():
    STAGES.append(TUTO_STAGE)
    texts = [("opening%02d" % n, 0, kr, en) for n, (kr, en) in enumerate(OPENING)]
    texts += [(key, 0, kr, en) for key, kr, en, img in TUTO_NAMES]
    # line i of a row, said by TUTO_NAMES[who], its text under key
    def say(row, i, who, key, kr, en):
        texts.append((key, 0, kr, en))
        name, _, _, img = TUTO_NAMES[who]
        row.update({"L%d_name" % i: name, "L%d_line" % i: key, "L%d_image" % i: img, "L%d_nPos" % i: who % 2})
        return row
    rows = []
    def step(quater, bit, code, who, kr, en, **touch):
        rows.append(say(dict(touch, nIdx=1 << bit, nQuater=quater, Code=code, nDir=touch.get("nDir", -1)), 0, who,
                        "TUTO_%d_%s" % (quater, code), kr, en))
    for n, (who, kr, en) in enumerate(STORY_STEPS):
        step(2, n, "TutorialStory_%d" % (n + 1), who, kr, en)
    bit = 0
    for group, cnt, kr, en in TUTO0_GROUPS:
        for i in range(cnt):
            code = group + (str(i) if cnt > 1 or group.endswith("_") else "")
            if group == "Enter_Stage_0_":
                kr0, en0, cmd, val = ENTER_STAGE_0[i]
                step(0, bit, code, 0, kr0, en0, nDir=0, nWidth=-1, nHeight=-1, cmd=cmd, nCmdVal=val)
            else:
                step(0, bit, code, bit % 3, kr, en)
            bit += 1
    write_bin("_bin_TutorialData", cols(("nIdx", "l"), ("nQuater", "i"), ("Code", "s"), ("nMsgBox", "i"), ("nDir", "i"),
                                        ("nX", "i"), ("nY", "i"), ("nWidth", "i"), ("nHeight", "i"), ("cmd", "s"),
                                        ("nCmdVal", "i"), ("HelpMsg", "s")) + LINES + cols(("EventTitle", "s"), ("EventDesc", "s")),
              rows)
    story = dict(nIdx=1, Code="StoryTuto00001", nToLobby=0)
    for i, (who, kr, en) in enumerate(STORY_TUTO00001):
        say(story, i, who, "TUTO_STORY_Tuto00001_%d" % i, kr, en)
    write_bin("_bin_StoryData", cols(("nIdx", "l"), ("Code", "s")) + LINES + cols(("nToLobby", "i")), [story])
    write_bin("_bin_TutorialStrData", cols(("Keyword", "s"), ("nType", "i"), ("aText", "s", L13)),
              [dict(Keyword=k, nType=t, aText=lang(kr, en)) for k, t, kr, en in texts])
    # the story battle's enemy lines (CharData StageFirstLine of TUMob0001)
    write_bin("_bin_StoryStrData", cols(("Keyword", "s"), ("aText", "s", L13)),
              [dict(Keyword="STORY_TUMob0001_0", aText=lang("인간들이다! 쓸어버려라!", "Humans! Sweep them away!")),
               dict(Keyword="STORY_TUMob0001_1", aText=lang("이 마을은 우리 것이다!", "This village is ours!"))])

# ---- the inventory part: the user's gear and bags, crafting and unit growth
def inventory_items():
    # ItemData rows (wIdx 10-99): gear that fits each unit's class (eEquipType: Lire 1, Mari 3), and a row
    # for each bag (itemType: 13 card, 14 essence, 23 piece, 24 medal, 25 soul stone) and each craft's material
    gear = dict(itemType=0, nBook=-1, nOverlap=1, nBuyPrice=500, nSellPrice=50, UpgradeCode="EqUp0", nUpgradeExp=30,
                dismantleCode="Dis0")
    rows = [
        dict(gear, wIdx=10, code="Sword1", aName=lang("기사의 검", "Knight's sword"), nGrade=1, eEquipType=1,
             nValueMin=15, nValueMax=15, iconResCode="Sword1", desc=lang("기사가 드는 검", "A knight's sword")),
        dict(gear, wIdx=11, code="Staff1", aName=lang("불꽃 지팡이", "Fire staff"), nGrade=1, eEquipType=3,
             nValueMin=12, nValueMax=12, iconResCode="Staff1", desc=lang("마법사의 지팡이", "A mage's staff")),
        dict(wIdx=20, code="Card0", aName=lang("슬라임 카드", "Slime card"), itemType=13, nBook=-1, nOverlap=1, makeCode="Card1",
             nSellPrice=20, Effect0_eEffect=1, Effect0_fAddValue=5, iconResCode="Card0", desc=lang("슬라임의 힘", "A slime's strength")),
        dict(wIdx=21, code="Card1", aName=lang("리르 카드", "Lire card"), itemType=13, nGrade=1, nBook=-1, nOverlap=1,
             nSellPrice=40, Effect0_eEffect=1, Effect0_fAddValue=10, iconResCode="Card1", desc=lang("리르의 힘", "Lire's strength")),
        dict(wIdx=40, code="Piece0", aName=lang("리르의 조각", "Lire piece"), itemType=23, nBook=-1, nOverlap=99,
             nSellPrice=3, iconResCode="Piece0", desc=lang("리르의 영혼 조각", "A piece of Lire's soul")),
        dict(wIdx=41, code="Piece1", aName=lang("마리의 조각", "Mari piece"), itemType=23, nBook=-1, nOverlap=99,
             nSellPrice=3, iconResCode="Piece1", desc=lang("마리의 영혼 조각", "A piece of Mari's soul")),
        dict(wIdx=60, code="SoulStone0", aName=lang("힘의 소울스톤", "Soul stone of might"), itemType=25, nSubType=0,
             nBook=-1, nOverlap=1, nSellPrice=30, Effect0_eEffect=1, Effect0_fAddValue=8, makeCode="SoulStone2", iconResCode="SoulStone0",
             desc=lang("공격력이 오른다", "Raises attack")),
        dict(wIdx=61, code="SoulStone1", aName=lang("수호의 소울스톤", "Soul stone of guard"), itemType=25, nSubType=1,
             nBook=-1, nOverlap=1, nSellPrice=30, iconResCode="SoulStone1", desc=lang("방어력이 오른다", "Raises defence")),
        dict(wIdx=62, code="SoulStone2", aName=lang("빛의 소울스톤", "Soul stone of light"), itemType=25, nSubType=2,
             nGrade=1, nBook=-1, nOverlap=1, nSellPrice=60, iconResCode="SoulStone2", desc=lang("합성으로 얻는다", "Made by mixing")),
        dict(wIdx=70, code="UpStone0", aName=lang("강화석", "Upgrade stone"), itemType=8, nBook=-1, nOverlap=99,
             nUpgradeExp=40, nSellPrice=5, iconResCode="UpStone0", desc=lang("장비를 강화한다", "Upgrades gear")),
        dict(wIdx=80, code="Design0", aName=lang("기사의 검 설계도", "Knight's sword design"), itemType=4, nBook=-1,
             nOverlap=99, makeCode="Make0", nSellPrice=5, iconResCode="Design0", desc=lang("기사의 검을 만든다", "Makes a knight's sword")),
        dict(wIdx=81, code="Iron0", aName=lang("철광석", "Iron ore"), itemType=7, nBook=-1, nOverlap=99, nSellPrice=2,
             iconResCode="Iron0", desc=lang("제작 재료", "A crafting material")),
    ]
    # the essence and medal tabs' fixed slots (InvenItem.GetEssenceCodeByUIIdx / GetMedalCodeByUIIdx)
    for n in range(10):
        rows.append(dict(wIdx=30 + n, code="Essence%02d" % n, aName=lang("정수 %d" % n, "Essence %d" % n), itemType=14,
                         nBook=-1, nOverlap=999, nSellPrice=5, iconResCode="Essence%02d" % n, desc=lang("장비의 정수", "The essence of gear")))
        rows.append(dict(wIdx=50 + n, code="Medal%04d" % n, aName=lang("훈장 %d" % n, "Medal %d" % n), itemType=24,
                         nBook=-1, nOverlap=999, nExp=10, nCost=100, nSellPrice=8, iconResCode="Medal%04d" % n,
                         desc=lang("유닛의 훈장을 올린다", "Raises a unit's medal")))
    return rows

def tables_inventory():
    # item upgrade (ItemUpgrade, CpUI_ItemUpgrade): the gear's upgrade row, and the exp each level needs; a material's
    # exp counts between fMin and fMax of its upgrade exp
    write_bin("_bin_EquipUpgradeData", cols(("nIdx", "i"), ("code", "s"), ("nItemLv", "i"), ("aPlus", "i", 15),
                                            ("nPriceBase", "i"), ("nPriceAdjust", "i")),
              [dict(nIdx=1, code="EqUp0", nItemLv=1, aPlus=[2 * (n + 1) for n in range(15)], nPriceBase=100, nPriceAdjust=10)])
    write_bin("_bin_EquipUpgradeRateData", cols(("nLevel", "i"), ("nNeedAccumExp", "i"), ("fMin", "f"), ("fAverage", "f"),
                                                ("fMax", "f"), ("nPrevAccumExp", "i")),
              [dict(nLevel=l, nNeedAccumExp=30 * l, fMin=0.5, fAverage=0.75, fMax=1, nPrevAccumExp=30 * (l - 1)) for l in range(1, 16)])
    # item make (CpUI_ItemMake_Popup): the design's recipe, three iron ores (nMatType 1: item; -1: no material) and gold
    mat = [("nMatType", "i"), ("code", "s"), ("nCnt", "i")]
    write_bin("_bin_ItemMakeData", cols(("nIdx", "i"), ("code", "s"), ("nResultType", "i"), ("resultItem", "s"), ("nMatCount", "i"))
              + [("M%d_%s" % (i, f), t) for i in range(4) for f, t in mat] + cols(("nGold", "i")),
              [dict(nIdx=1, code="Make0", nResultType=1, resultItem="Sword1", nMatCount=1, M0_nMatType=1, M0_code="Iron0",
                    M0_nCnt=3, M1_nMatType=-1, M2_nMatType=-1, M3_nMatType=-1, nGold=200)])
    # dismantle (ItemDismantleTbl): what a piece of gear gives back, each entry by its rate (percent)
    write_csv("ItemDismantleData", cols(("nIdx", "i"), ("Code", "s"))
              + [("D%d_%s" % (i, f), t) for i in range(10) for f, t in (("rewardType", "i"), ("Code", "s"), ("nCnt", "i"), ("nRate", "i"))],
              [dict(nIdx=1, Code="Dis0", D0_rewardType=1, D0_Code="Iron0", D0_nCnt=2, D0_nRate=100,
                    D1_rewardType=1, D1_Code="UpStone0", D1_nCnt=1, D1_nRate=50)])
    # card mix: the rate row whose grade range (nMin-nMax, the materials' grades summed) holds the mix draws a group,
    # the group a reward row, the reward row a card; each by its nRate out of the row's total
    write_csv("CardMixRateData", cols(("nIdx", "i"), ("code", "s"), ("nMin", "i"), ("nMax", "i"))
              + [("C%d_%s" % (i, f), t) for i in range(6) for f, t in (("groupcode", "s"), ("nRate", "i"))],
              [dict(nIdx=1, code="CMRate0", nMin=0, nMax=6, C0_groupcode="CMGroup0", C0_nRate=100)])
    write_csv("CardMixGroupData", cols(("nIdx", "i"), ("code", "s"), ("nTotal", "i"))
              + [("C%d_%s" % (i, f), t) for i in range(10) for f, t in (("kindcode", "s"), ("nRate", "i"))],
              [dict(nIdx=1, code="CMGroup0", nTotal=100, C0_kindcode="CMReward0", C0_nRate=70, C1_kindcode="CMReward1", C1_nRate=30)])
    write_csv("CardMixRewardData", cols(("nIdx", "i"), ("code", "s"), ("nTotal", "i"))
              + [("C%d_%s" % (i, f), t) for i in range(10) for f, t in (("cardcode", "s"), ("nRate", "i"))],
              [dict(nIdx=1, code="CMReward0", nTotal=100, C0_cardcode="Card1", C0_nRate=100),
               dict(nIdx=2, code="CMReward1", nTotal=100, C0_cardcode="Card0", C0_nRate=50, C1_cardcode="Card1", C1_nRate=50)])

# The stage and area tables' rows: main's, then each part's function adds its own; both are written after them.
STAGES = []
AREAS = []

# ---- stages: the content locks (Stage.CheckContentsClear: Stage1005 packages, Stage1009 endless dungeon, Stage2009 battle arena,
# Stage3009 wanted, Stage4009 hall of heroes, Stage5009 raids, Stage6009 labyrinth) and the two stages after them, all in
# the first area's StageCode, each requiring the one before; wIdx 1000 + 100 * (series - 1) + n, so that 2000-2999 stays
# the real-time raids' (StageTbl)
def tables_stages():
    prev = "Stage1005"
    for code in ("Stage1009", "Stage2009", "Stage3009", "Stage4009", "Stage5009", "Stage6009", "Stage7000", "Stage7001"):
        n = int(code[5:])
        STAGES.append(dict(wIdx=1000 + 100 * (n // 1000 - 1) + n % 1000, Code=code,
                           Name=lang("초원 %d-%d" % (n // 1000, n % 1000 + 1), "Meadow %d-%d" % (n // 1000, n % 1000 + 1)),
                           strReqStage=prev, nCostSP=5, nBattleTicket=1, nStepCnt=3, nLimitLv=3, nDungeonExp=100, nClearProc=1,
                           Mob0_nBaseLv=n // 1000 + 5, Mob0_aMobCode0="Slime0", Mob0_aMobCode1="Slime0",
                           Mob0_nExp=40 + n // 1000 * 5, nRewardMoney=400 + n // 1000 * 50, ResCode="Map_0"))
        AREAS[0]["StageCode"].append(code)
        prev = code
    # the trial tower's floors (TrialTower.TrialNormalData / TrialHardData): TowerN000 / TowerH000 and the 49 indices after each,
    # out of 2000-2999; aEventRate 0-5 are the entry conditions (TrialTower.TrialEnterCheck)
    for lv, base in (("N", 9000), ("H", 9100)):
        for n in range(50):
            STAGES.append(dict(wIdx=base + n, Code="Tower%s%03d" % (lv, n), Name=lang("시련의 탑 %d층" % (n + 1), "Trial tower floor %d" % (n + 1)),
                               StageType=5, nStepCnt=1, Mob0_nBaseLv=n + 1, Mob0_aMobCode0="Slime0", Mob0_nExp=30 + n,
                               nRewardMoney=300 + 10 * n, aItemIcon=["ApPotion0"], ResCode="Map_0",
                               aEventRate=[-1] * 6 + [1, 0]))  # no entry conditions (0-5, -1 = none); 6: the reward's count
# ---- the dungeons: battle arena, wanted, endless dungeon, labyrinth, event and defense dungeons
def dungeon_stages():
    mob = dict(nStepCnt=1, Mob0_nBaseLv=1, Mob0_aMobCode0="Slime0", Mob0_nExp=20, nRewardMoney=200, aMobIcon=["Slime0"],
               ResCode="Map_0")
    rows = []
    # the event dungeons (CpUI_EventDungeon.SetEnemyInfoFromStageTbl): EventD<dungeon 1-3><floor 01-03>
    for d in (1, 2):
        rows.append(dict(mob, wIdx=8000 + 100 * d + 1, Code="EventD%d01" % d, Name=lang("이벤트 던전 %d" % d, "Event dungeon %d" % d),
                         StageType=11, nPower=100 * d))
    # the defense dungeons (DefenseDungeon.DefenseStageTblLoad): DefDg0000...; wIdx 1000 or below show open (CpUI_DefenseDungeon)
    for n in range(2):
        rows.append(dict(mob, wIdx=901 + n, Code="DefDg%04d" % n, Name=lang("방어 던전 %d" % (n + 1), "Defense dungeon %d" % (n + 1)),
                         StageType=12, nPower=100 * (n + 1), Mob0_strMobRegenCode="DefRegen%d" % n))
    return rows

def tables_dungeons():
    # the defense dungeons' mob regen points (Stage.2 reads five) and their skills (none)
    regen = cols(("nIdx", "i"), ("StageCode", "s"), ("strDesc", "s"))
    for i in range(6):
        regen += cols(("R%d_fPositionX" % i, "f"), ("R%d_fPositionY" % i, "f"), ("R%d_fPositionZ" % i, "f"),
                      ("R%d_nRegenCnt" % i, "i"), ("R%d_fCoolTime" % i, "f"))
    pts = lambda: dict(("R%d_%s" % (i, f), v) for i in range(5) for f, v in
                       (("fPositionX", 10 + i), ("fPositionZ", 2 * i), ("nRegenCnt", 1), ("fCoolTime", 1)))
    write_bin("_bin_MobRegenData", regen, [dict(pts(), nIdx=n, StageCode="DefRegen%d" % n, strDesc="DefDg%04d" % n) for n in range(2)])
    write_bin("_bin_DefenseDungeonData", cols(("nIdx", "i"), ("StageCode", "s"), ("aSkillCode", "s", 10)),
              [dict(nIdx=n, StageCode="DefDg%04d" % n) for n in range(2)])
def tables_raidguild():
    # ---- guild levels (GuildExpTbl, indexed by the level): level l spans (l - 1) * 1000 to l * 1000 guild exp
    write_bin("_bin_GuildExpData", cols(("nLv", "i"), ("nGuildExp", "i"), ("nPrevGuildExp", "i"), ("nGuildMemberExp", "i"),
                                        ("nPrevGuildMemberExp", "i")),
              [dict(nLv=l, nGuildExp=l * 1000, nPrevGuildExp=max(l - 1, 0) * 1000, nGuildMemberExp=l * 100,
                    nPrevGuildMemberExp=max(l - 1, 0) * 100) for l in range(6)])
    # ---- the rank rewards of the real-time raid, the party raid and the kingdom war (RealRaidRewTbl, RaidRewTbl, KwRewTbl):
    # the 15 tiers the battle info screen's reward tab lists (keys 1-15), AP potions falling with the tier
    rew = cols(("nIdx", "i"), ("Code", "s"), ("nRange", "i"))
    for i in range(3):
        rew += cols(("Reward%d_nType" % i, "i"), ("Reward%d_Code" % i, "s"), ("Reward%d_nValue" % i, "i"))
    rew += cols(("Descript", "s"))
    def tiers(prefix):
        return [dict(nIdx=t, Code="%s%02d" % (prefix, t), nRange=t * 5, Reward0_nType=1, Reward0_Code="ApPotion0",
                     Reward0_nValue=16 - t, Reward1_nType=-1, Reward2_nType=-1, Descript="상위 %d%%" % (t * 5)) for t in range(1, 16)]
    write_bin("_bin_RealRaidRewData", rew, tiers("RRRew"))
    write_bin("_bin_RaidRewData", rew, tiers("RaidRew"))
    write_csv("KwRewData", rew, tiers("KwRew"))
    # ---- the kingdom war's areas (KwarTbl): a main and a sub area, their daily hours
    write_csv("KwarData", cols(("nIdx", "i"), ("AreaCode", "s"), ("nDailyCode", "i"), ("nStart_Hour", "i"), ("nStart_Minute", "i"),
                               ("nEnd_Hour", "i"), ("nEnd_Minute", "i")),
              [dict(nIdx=1, AreaCode="KwArea00", nDailyCode=0, nStart_Hour=12, nEnd_Hour=13),
               dict(nIdx=2, AreaCode="KwArea01", nDailyCode=1, nStart_Hour=20, nEnd_Hour=21)])
def tables_storebook():
    # ---- store (StoreTbl.Load): the packages the game looks up by code, the tabs' rows
    store = cols(("nIdx", "i"), ("Code", "s"), ("ProductID", "s"), ("Name", "s", L13), ("estore", "i"), ("emoney", "i"),
                 ("fCost", "f"), ("nVipExp", "i"), ("bPresent", "b"), ("itemType", "i"), ("GachaCode", "s"), ("fValue", "f"),
                 ("EventGachaCode1", "s"), ("EventGachaCode2", "s"), ("nGuildPoint", "i"), ("nTimeType", "i"),
                 ("tCoolTime", "l"), ("FreeCode", "s"), ("EventFreeCode1", "s"), ("EventFreeCode2", "s"), ("nHCoin", "i"),
                 ("IconCode", "s"), ("strKWCode", "s"), ("Desc", "s", L13))
    # the packages' popup rows (PackageData, by GachaCode): PaStore00 the start, PaStore01 the first level up, PaStore09 the special
    # offer (with PaStore10 and PaStore11 beside it)
    packages = [("PaStore00", "초보자 패키지", "Beginner package", "PkStart0"), ("PaStore01", "성장 패키지", "Growth package", "PkLevel0"),
                ("PaStore09", "보너스 패키지", "Bonus package", "PkSpecial0"), ("PaStore10", "영웅 패키지", "Hero package", None),
                ("PaStore11", "전설 패키지", "Legend package", None), ("PeStore08", "스페셜 오퍼", "Special offer", None)]
    write_bin("_bin_StoreData", store, [
        dict(nIdx=100 + n, Code=c, ProductID=c.lower(), Name=lang(kr, en), estore=5, emoney=3, fCost=1.99, GachaCode=g,
             nHCoin=100, IconCode=c, Desc=lang(kr, en)) for n, (c, kr, en, g) in enumerate(packages)] + [
        # the potion tab (gold), the gold tab (gems), the gem tab (cash: the billing stand-in answers unpaid)
        dict(nIdx=10, Code="PoStore00", Name=lang("AP 물약", "AP potion"), estore=1, emoney=0, fCost=100, itemType=1,
             GachaCode="ApPotion0", fValue=1, IconCode="ApPotion0", Desc=lang("AP를 회복한다", "Restores AP")),
        dict(nIdx=20, Code="GoStore00", Name=lang("골드 1000", "1000 gold"), estore=3, emoney=2, fCost=10, itemType=3,
             fValue=1000, IconCode="Gold0", Desc=lang("골드 1000", "1000 gold")),
        dict(nIdx=30, Code="GeStore00", ProductID="gestore00", Name=lang("젬 100", "100 gems"), estore=4, emoney=3,
             fCost=0.99, itemType=5, fValue=100, IconCode="Gem0", Desc=lang("젬 100", "100 gems"))] + [
        # gacha (itemType 7 one roll, 8 eleven, GachaCode: the GCRateData row), gem priced: the draw tab (estore 0) rolls the
        # item box; the hero tab (estore 7) lists the hero summon, whose second button buys the row after it (nIdx + 1), the
        # eleven summon, listed on no tab (estore 13)
        dict(nIdx=2, Code="GaStore02", Name=lang("영웅 소환", "Hero summon"), estore=7, emoney=2, fCost=10, itemType=7,
             GachaCode="GcHero0", IconCode="GaStore02", Desc=lang("영웅 1명을 소환한다", "Summons a hero")),
        dict(nIdx=3, Code="GaStore03", Name=lang("영웅 11회 소환", "Hero summon x11"), estore=13, emoney=2, fCost=90,
             itemType=8, GachaCode="GcHero0", IconCode="GaStore03", Desc=lang("영웅 11명을 소환한다", "Summons 11 heroes")),
        dict(nIdx=5, Code="GaStore05", Name=lang("아이템 뽑기", "Item draw"), estore=0, emoney=2, fCost=5, itemType=7,
             GachaCode="GcItem0", IconCode="GaStore05", Desc=lang("아이템 1개를 뽑는다", "Draws an item")),
        dict(nIdx=6, Code="GaStore06", Name=lang("아이템 11회 뽑기", "Item draw x11"), estore=0, emoney=2, fCost=50,
             itemType=8, GachaCode="GcItem0", IconCode="GaStore06", Desc=lang("아이템 11개를 뽑는다", "Draws 11 items")),
        # the refresh store's wares (estore 12), named by RefreshStoreData's rows
        dict(nIdx=40, Code="ReStore00", Name=lang("AP 물약", "AP potion"), estore=12, emoney=0, fCost=50, itemType=1,
             GachaCode="ApPotion0", fValue=1, IconCode="ApPotion0", Desc=lang("AP를 회복한다", "Restores AP")),
        dict(nIdx=41, Code="ReStore01", Name=lang("나무 검", "Wooden sword"), estore=12, emoney=2, fCost=5, itemType=1,
             GachaCode="Sword0", fValue=1, IconCode="Sword0", Desc=lang("연습용 검", "A practice sword")),
        dict(nIdx=42, Code="ReStore02", Name=lang("AP 물약 5개", "5 AP potions"), estore=12, emoney=1, fCost=5, itemType=1,
             GachaCode="ApPotion0", fValue=5, IconCode="ApPotion0", Desc=lang("AP를 회복한다", "Restores AP"))])

    # ---- gacha (GachaTbl.Load): a box's random boxes (RandBoxData) and their rates
    gc = cols(("nIdx", "i"), ("Code", "s"), ("Name", "s", L13)) + [("%s%d" % (f, i), t) for i in range(15)
                                                                 for f, t in (("aCode", "s"), ("aRate", "i"))]
    write_bin("_bin_GCRateData", gc, [
        dict(nIdx=1, Code="GcHero0", Name=lang("영웅 소환", "Hero summon"), aCode=["RbHero0"], aRate=[100]),
        dict(nIdx=2, Code="GcItem0", Name=lang("아이템 뽑기", "Item draw"), aCode=["RbItem0", "RbItem1"], aRate=[80, 20])])
    # ---- random boxes (RandBoxTbl.Load): rewards (rewardType 0 unit, 1 item; CharData / ItemData codes), counts, rates
    rb = cols(("nIdx", "i"), ("Code", "s"), ("Name", "s")) + [("%s%d" % (f, i), t) for i in range(20)
                                                             for f, t in (("aType", "i"), ("aCode", "s"), ("aCnt", "i"), ("aRate", "i"))]
    write_bin("_bin_RandBoxData", rb, [
        dict(nIdx=1, Code="RbHero0", Name="영웅", aType=[0, 0], aCode=["Lire0", "Mari0"], aCnt=[1, 1], aRate=[50, 50]),
        dict(nIdx=2, Code="RbItem0", Name="물약", aType=[1], aCode=["ApPotion0"], aCnt=[1], aRate=[100]),
        dict(nIdx=3, Code="RbItem1", Name="장비", aType=[1], aCode=["Sword0"], aCnt=[1], aRate=[100])])

    # ---- refresh store (RefreshStoreTbl.Load): ware lists (StoreData codes) of tabs 0 and 1; a refresh draws one of its tab's
    write_bin("_bin_RefreshStoreData", cols(("wIdx", "h"), ("code", "s"), ("eType", "i"), ("strCode", "s", 20)), [
        dict(wIdx=1, code="Refresh00", eType=0, strCode=["ReStore00", "ReStore01"]),
        dict(wIdx=2, code="Refresh01", eType=0, strCode=["ReStore01", "ReStore02"]),
        dict(wIdx=3, code="Refresh10", eType=1, strCode=["ReStore02", "ReStore00"])])

    # ---- packages (PackageTbl.Load): the popups of the package rows (Type 0 start, 1 first level up, 2 special)
    write_bin("_bin_PackageData", cols(("nIdx", "i"), ("szCode", "s"), ("szName", "s"), ("Type", "i"), ("nLvMin", "i"),
                                       ("nLvMax", "i"), ("nBuyCount", "i"), ("nCoolTime", "i"), ("szImage", "s"), ("nCount", "i")), [
        dict(nIdx=1, szCode="PkStart0", szName="초보자 패키지", Type=0, nLvMin=1, nLvMax=100, nBuyCount=1, szImage="Package00"),
        dict(nIdx=2, szCode="PkLevel0", szName="성장 패키지", Type=1, nLvMin=1, nLvMax=100, nBuyCount=1, szImage="Package01"),
        dict(nIdx=3, szCode="PkSpecial0", szName="보너스 패키지", Type=2, nBuyCount=1, szImage="Package09")])
def quests_social():
    # the mission screen's rows (QuestData; QuestTbl keeps slots below 16): quest slots 12-15 hold the knight missions
    # (Mission_0, five steps of a page, a stage clear each), their page (MissionClear_0), and the guild's (Mission_1,
    # MissionClear_1); each pays an AP potion
    rows = []
    for slot, etype, idx, kr, en in ((12, 13, 100, "기사 임무", "Knight mission"), (14, 15, 120, "길드 임무", "Guild mission")):
        for n in range(5):
            rows.append(dict(nIdx=idx + n, Code="Mission%d_%d" % (etype - 13, n), Name=lang("%s %d" % (kr, n + 1), "%s %d" % (en, n + 1)),
                             eType=etype, nType_Slot=slot, nType_lv=n, ePurpose=2, nTargetValue=n + 1, eNaviType=1,
                             Reward0_nType=1, Reward0_Code="ApPotion0", Reward0_nCnt=1,
                             Purpose=lang("스테이지 %d회 클리어" % (n + 1), "Clear %d stages" % (n + 1)),
                             aTip=lang("스테이지를 클리어하세요", "Clear stages")))
        rows.append(dict(nIdx=idx + 10, Code="MissionC%d_0" % (etype - 13), Name=lang("%s 1장" % kr, "%s page 1" % en),
                         eType=etype + 1, nType_Slot=slot + 1, nType_lv=0, ePurpose=30, nTargetValue=5, eNaviType=1,
                         Reward0_nType=1, Reward0_Code="ApPotion0", Reward0_nCnt=2,
                         Purpose=lang("임무 5개 완료", "Finish 5 missions")))
    return rows


def main():
    os.makedirs(OUT, exist_ok=True)
    write_bin("_bin_StringData", write_spec, rows)

    # ---- units (UnitTbl.Load / LoadStr)
    unit = cols(("wIdx", "i"), ("Code", "s"), ("Name", "s"), ("unitDataType", "i"), ("unitGroup", "i"),
                ("classType", "i"), ("gender", "i"), ("strBaseCode", "s"), ("strPartyBaseCode", "s"),
                ("strChainCode", "s", 3), ("grade", "i"), ("attackType", "i"), ("attribute", "i"),
                ("byNamed", "i"), ("fRare", "f"), ("nBook", "i"), ("byChatting", "i"),
                ("fStr", "f"), ("fStrInc", "f"), ("fDex", "f"), ("fDexInc", "f"), ("fInt", "f"), ("fIntInc", "f"),
                ("fAD", "f"), ("fADInc", "f"), ("fAP", "f"), ("fAPInc", "f"), ("fADDef", "f"), ("fADDefInc", "f"),
                ("fAPReg", "f"), ("fAPRegInc", "f"), ("fHealth", "f"), ("fHealthInc", "f"),
                ("fAtkDist", "f"), ("fAtkDistInc", "f"), ("fAtkSpeed", "f"), ("fAtkSpeedInc", "f"),
                ("fStrong", "f"), ("fStrong_Lv", "f"), ("fHitRate", "f"), ("fDodgeRate", "f"), ("fCriticalRate", "f"),
                ("nUpgradeCost", "i"), ("nUpgradeExp", "i"), ("nHeroBuy", "i"),
                ("Skill0", "s"), ("CoolTime0", "f"), ("Skill1", "s"), ("CoolTime1", "f"), ("Skill2", "s"), ("CoolTime2", "f"),
                ("Skill3", "s"), ("CoolTime3", "f"), ("Skill4", "s"), ("CoolTime4", "f"), ("Skill5", "s"), ("CoolTime5", "f"),
                ("Skill6", "s"), ("CoolTime6", "f"),
                ("LeaderBuff", "s"), ("strEnchantMaterial", "s"), ("EvolutionCode", "s"), ("AwakenCode", "s"),
                ("strExtractCode", "s"), ("IconCode", "s"), ("fCharScale", "f"), ("ResCode", "s"), ("Skill_Portrait", "s"),
                ("BulletCode", "s"), ("HitCode", "s"), ("AttackStartSound", "s"), ("ShoutSound", "s", 4),
                ("AttackSound", "s"), ("BulletFireSound", "s"), ("HitSound", "s"), ("LastHitSound", "s"),
                ("AttackedSound", "s", 4), ("LobbySound", "s"), ("EnterExploreSound", "s"), ("BattleStartSound", "s"),
                ("BattleWinSound", "s"), ("BattleDefeatSound", "s"), ("EquipItemSound", "s"), ("EventLineCode", "s"),
                ("StageFirstLine0", "s"), ("StageFirstCool0", "f"), ("StageFirstLine1", "s"), ("StageFirstCool1", "f"),
                ("StageFirstLine2", "s"), ("StageFirstCool2", "f"),
                ("StageLine0", "s"), ("StageCool0", "f"), ("StageLine1", "s"), ("StageCool1", "f"),
                ("StageLine2", "s"), ("StageCool2", "f"))
    base = dict(fStr=10, fStrInc=1, fDex=10, fDexInc=1, fInt=10, fIntInc=1, fAD=20, fADInc=2, fAP=10, fAPInc=1,
                fADDef=5, fADDefInc=0.5, fAPReg=5, fAPRegInc=0.5, fHealth=200, fHealthInc=20, fAtkDist=1.5,
                fAtkSpeed=1, fStrong=1, fHitRate=90, fDodgeRate=5, fCriticalRate=5, nBook=-1, fCharScale=1,
                nUpgradeCost=100, nUpgradeExp=10)
    units = [
        dict(base, wIdx=1, Code="Lire0", Name="리르", unitDataType=0, classType=1, gender=1, strBaseCode="Lire",
             strPartyBaseCode="Lire", nBook=1, Skill0="Lire0_Skill1", CoolTime0=5000, IconCode="Lire0", ResCode="Lire0"),
        dict(base, wIdx=2, Code="Mari0", Name="마리", unitDataType=0, classType=3, gender=1, strBaseCode="Mari",
             strPartyBaseCode="Mari", nBook=2, fAtkDist=5, Skill0="Mari0_Skill2", CoolTime0=8000, IconCode="Mari0", ResCode="Mari0"),
        dict(base, wIdx=101, Code="Slime0", Name="슬라임", unitDataType=1, classType=0, fHealth=100, nBook=101,
             IconCode="Slime0", ResCode="Slime0"),
        # the book reads a unit's price two indices on (wIdx + 2): the next grades
        dict(base, wIdx=3, Code="Lire1", Name="리르", grade=1, unitDataType=0, classType=1, gender=1, strBaseCode="Lire",
             strPartyBaseCode="Lire", nHeroBuy=300, IconCode="Lire1", ResCode="Lire1"),
        dict(base, wIdx=4, Code="Mari1", Name="마리", grade=1, unitDataType=0, classType=3, gender=1, strBaseCode="Mari",
             strPartyBaseCode="Mari", nHeroBuy=300, IconCode="Mari1", ResCode="Mari1"),
        dict(base, wIdx=103, Code="Slime1", Name="슬라임", grade=1, unitDataType=1, classType=0, fHealth=150,
             nHeroBuy=-1, IconCode="Slime1", ResCode="Slime1"),
        # the tutorial's fixed team (Stage.ProcCreateTutorialTeam)
        dict(base, wIdx=201, Code="TUElesis1", Name="엘리시스", unitDataType=0, classType=1, gender=1, strBaseCode="Elesis",
             strPartyBaseCode="Elesis", IconCode="TUElesis1", ResCode="TUElesis1"),
        dict(base, wIdx=202, Code="TULire001", Name="리르", unitDataType=0, classType=1, gender=1, strBaseCode="Lire",
             strPartyBaseCode="Lire", Skill0="Lire0_Skill1", CoolTime0=5000, IconCode="TULire001", ResCode="TULire001"),
        dict(base, wIdx=203, Code="TUArme001", Name="아르메", unitDataType=0, classType=3, gender=1, strBaseCode="Arme",
             strPartyBaseCode="Arme", fAtkDist=5, Skill0="Mari0_Skill2", CoolTime0=8000, IconCode="TUArme001", ResCode="TUArme001"),
        # the story battle's enemy (Tuto00001): a skill (0) and a special (6) that Tutorial.TutorialStoryUpdate casts, its lines
        dict(base, wIdx=204, Code="TUMob0001", Name="고블린", unitDataType=1, classType=0, fHealth=3000, fHealthInc=300, Skill0="Lire0_Skill1",
             CoolTime0=5000, Skill6="Mari0_Skill2", CoolTime6=8000, IconCode="Slime0", ResCode="Slime0",
             StageFirstLine0="STORY_TUMob0001_0", StageFirstCool0=3000, StageFirstLine1="STORY_TUMob0001_1", StageFirstCool1=3000),
    ]
    write_csv("CharData", unit, units)
    unitstr = cols(("wIdx", "i"), ("Code", "s"), ("aName", "s", L13), ("aBattleStart", "s", L13), ("aStartEvent", "s", L13),
                   ("aStartTarget", "s", L13), ("aDescription", "s", L13), ("aGetWay", "s", L13), ("aExploreStart", "s", L13))
    write_csv("CharStrData", unitstr, [
        dict(wIdx=1, Code="Lire0", aName=lang("리르", "Lire"), aDescription=lang("검을 든 기사", "A knight with a sword")),
        dict(wIdx=2, Code="Mari0", aName=lang("마리", "Mari"), aDescription=lang("불꽃 마법사", "A fire mage")),
        dict(wIdx=101, Code="Slime0", aName=lang("슬라임", "Slime"), aDescription=lang("약한 몬스터", "A weak monster")),
        dict(wIdx=3, Code="Lire1", aName=lang("리르", "Lire"), aDescription=lang("검을 든 기사", "A knight with a sword")),
        dict(wIdx=4, Code="Mari1", aName=lang("마리", "Mari"), aDescription=lang("불꽃 마법사", "A fire mage")),
        dict(wIdx=103, Code="Slime1", aName=lang("슬라임", "Slime"), aDescription=lang("약한 몬스터", "A weak monster")),
        dict(wIdx=201, Code="TUElesis1", aName=lang("엘리시스", "Elesis"), aDescription=lang("붉은 기사", "The red knight")),
        dict(wIdx=202, Code="TULire001", aName=lang("리르", "Lire"), aDescription=lang("검을 든 기사", "A knight with a sword")),
        dict(wIdx=203, Code="TUArme001", aName=lang("아르메", "Arme"), aDescription=lang("보라색 마법사", "The violet mage")),
        dict(wIdx=204, Code="TUMob0001", aName=lang("고블린", "Goblin"), aDescription=lang("마을을 노리는 몬스터", "A monster after the village")),
    ])

    # ---- skills (SkillTbl.Load / LoadStr)
    eff = lambda p: [("%s%d_%s" % (p, i, f), t) for i in range(3) for f, t in
                     (("eEffect", "i"), ("fAddValue", "f"), ("fMultiValue", "f"), ("fFunc", "f"), ("strFunction", "s"),
                      ("nKind", "i"), ("fIncrease", "f"))]
    skill = cols(("nIdx", "i"), ("code", "s"), ("Name", "s"), ("nContents", "i"), ("type", "i"), ("targeting", "i"),
                 ("range", "i"), ("fSkillSize", "f"), ("fSkillDist", "f"), ("nBulletType", "i"), ("nBulletFireType", "i"),
                 ("fBulletSize", "f"), ("nBulletPenetrate", "i"), ("fBulletDistance", "f"), ("fBulletDestroyTime", "f"),
                 ("nBulletCnt", "i"), ("fCooltime", "f"), ("nCooltimeReset", "i"), ("attackType", "i"), ("buffType", "i"),
                 ("nBuffOverlap", "i"), ("fBuffInc", "f"), ("nAttackKind", "i"), ("fCastingTime", "f"),
                 ("nSkillUpLvAdjust", "i"), ("nSkillUpGold", "i"), ("fSkillUpGoldAdjust", "f")) \
        + eff("Act") + cols(("fContEffectTime", "f"), ("fContEffectInc", "f")) + eff("Cont") + eff("Passive") \
        + cols(("icon", "s"), ("castingEffect", "s"), ("bullet", "s"), ("invokeEffect", "s"), ("hitEffect", "s"),
               ("aoeEffect", "s"), ("buffEffect", "s"), ("castingSound", "s"), ("attackSound", "s"), ("bulletSound", "s"),
               ("hitSound", "s"), ("LastHitSound", "s"), ("desc", "s"))
    write_csv("SkillData", skill, [
        dict(nIdx=1, code="Lire0_Skill1", Name="베기", fSkillSize=1, fSkillDist=1.5, fCooltime=5000, Act0_fAddValue=30,
             Act0_fMultiValue=1.5, icon="Lire0_Skill1", desc="-1"),
        dict(nIdx=2, code="Mari0_Skill2", Name="화염구", fSkillSize=2, fSkillDist=5, fCooltime=8000, Act0_fAddValue=50,
             Act0_fMultiValue=2, icon="Mari0_Skill2", desc="-1"),
    ])
    skillstr = cols(("nIdx", "i"), ("code", "s"), ("aName", "s", L13), ("aLine", "s", L13), ("aDesc", "s", L13))
    write_csv("SkillStrData", skillstr, [
        dict(nIdx=1, code="Lire0_Skill1", aName=lang("베기", "Slash"), aDesc=lang("앞의 적을 벤다", "Slashes the enemy in front")),
        dict(nIdx=2, code="Mari0_Skill2", aName=lang("화염구", "Fireball"), aDesc=lang("불꽃을 던진다", "Throws a ball of fire")),
    ])

    # ---- items (ItemTbl.Load)
    item = cols(("wIdx", "i"), ("code", "s"), ("aName", "s", L13), ("UpgradeCode", "s"), ("itemType", "i"), ("nSubType", "i"),
                ("nGrade", "i"), ("nExp", "i"), ("nCost", "i"), ("fRare", "f"), ("nBook", "i"), ("nCardSlotCnt", "i"),
                ("nFuncValue", "i"), ("nValueMin", "i"), ("nValueMax", "i"),
                ("ItemOpt0_option", "s"), ("ItemOpt0_nRate", "i"), ("ItemOpt1_option", "s"), ("ItemOpt1_nRate", "i"),
                ("ItemOpt2_option", "s"), ("ItemOpt2_nRate", "i"), ("ItemOpt3_option", "s"), ("ItemOpt3_nRate", "i"),
                ("strUpgradeOpt", "s", 3), ("nUpgradeExp", "i"), ("SetItemCode", "s"), ("eEquipType", "i")) \
        + [("Effect%d_%s" % (i, f), t) for i in range(3) for f, t in
           (("eEffect", "i"), ("fAddValue", "f"), ("fMultiValue", "f"), ("fFunc", "f"))] \
        + cols(("makeCode", "s"), ("dismantleCode", "s"), ("nOverlap", "i"), ("moneyType", "i"), ("nBuyPrice", "i"),
               ("nSellPrice", "i"), ("timelift", "l"), ("strMaterial_token", "s"), ("nMaterial_pos", "i"),
               ("eNaviType", "i"), ("strArea", "s", 3), ("iconResCode", "s"), ("desc", "s", L13))
    write_csv("ItemData", item, [
        dict(wIdx=1, code="Sword0", aName=lang("나무 검", "Wooden sword"), itemType=0, nGrade=0, nCost=10, nBook=-1,
             UpgradeCode="EqUp0", nUpgradeExp=20, dismantleCode="Dis0",
             nOverlap=1, nBuyPrice=100, nSellPrice=10, iconResCode="Sword0", desc=lang("연습용 검", "A practice sword")),
        dict(wIdx=2, code="ApPotion0", aName=lang("AP 물약", "AP potion"), itemType=10, nGrade=0, nBook=-1,
             nOverlap=99, nBuyPrice=20, nSellPrice=2, iconResCode="ApPotion0", desc=lang("AP를 회복한다", "Restores AP")),
        # the gold the gold tree's harvest box shows
        dict(wIdx=3, code="IGold0000", aName=lang("골드", "Gold"), itemType=11, nGrade=0, nBook=-1, nOverlap=1,
             iconResCode="Icon_IGold0000", desc=lang("골드", "Gold")),
    ] + inventory_items())

    # ---- stages (StageTbl.Load)
    stage = cols(("wIdx", "u2"), ("Code", "s"), ("Name", "s", L13), ("strReqStage", "s"), ("StageType", "i"), ("bossType", "i"),
                 ("areaBuffCode", "s"), ("nBuffApplyType", "i"), ("nCostType", "i"), ("nCostSP", "i"), ("nBattleTicket", "i"),
                 ("nStepCnt", "i"), ("attribute", "i"), ("nClearProc", "i"), ("fClearProc", "f"), ("aEventRate", "i", 8),
                 ("nRewardSp", "i"), ("nRewardAp", "i"), ("nRewardMoney", "i"), ("nPower", "i"), ("nDungeonExp", "i"),
                 ("nMaxlv_Kind", "i"), ("Maxlv_Code", "s"), ("nMaxlv_Count", "i"), ("nLimitLv", "i"))
    for m in range(4):
        stage += cols(("Mob%d_nBaseLv" % m, "i"), ("Mob%d_nBossCode" % m, "i"), ("Mob%d_aMobCode" % m, "s", 5),
                      ("Mob%d_strMobRegenCode" % m, "s"))
        if m == 0:
            stage += cols(("aFirst_Reward", "s", 6))
            for j in range(6):
                stage += cols(("Reward%d_str" % j, "s"), ("Reward%d_nRate" % j, "i"))
            stage += cols(("nLvAdjust", "i"), ("strFailReward", "s"))
        stage += cols(("Mob%d_nExp" % m, "i"))
    stage += cols(("ResCode", "s"), ("aMobIcon", "s", 5), ("aItemIcon", "s", 5), ("strStartEvent", "s"), ("strClearEvent", "s"),
                  ("strStageIcon", "s"), ("nClearPoint", "l"), ("tLimitTime", "l"))
    stages = [dict(wIdx=1, Code="StageTut0", Name=lang("튜토리얼", "Tutorial"), StageType=7, nStepCnt=1, Mob0_nBaseLv=1,
                   Mob0_aMobCode0="Slime0", Mob0_nExp=10, nRewardMoney=100, ResCode="Map_Tut0")]
    for n in range(6):
        stages.append(dict(wIdx=1000 + n, Code="Stage%d" % (1000 + n), Name=lang("초원 %d" % (n + 1), "Meadow %d" % (n + 1)),
                           strReqStage="StageTut0" if n == 0 else "Stage%d" % (999 + n), nCostSP=5, nBattleTicket=1, nStepCnt=3,
                           nLimitLv=3, nDungeonExp=100, nClearProc=1,  # clear condition: every ally survives
                           Mob0_nBaseLv=n + 1, Mob0_aMobCode0="Slime0", Mob0_aMobCode1="Slime0", Mob0_nExp=20 + 5 * n,
                           nRewardMoney=200 + 50 * n, ResCode="Map_0"))
    STAGES.extend(stages)
    STAGES.extend(dungeon_stages())

    # ---- areas (AreaTbl.Load): the first area's stages, codes of nine letters
    area = cols(("nIdx", "i"), ("Code", "s"), ("Name", "s", L13), ("areaType", "i"), ("ClearMission", "s"), ("NextArea", "s"),
                ("nAreaDebuff", "i"), ("nClearGiftType", "i"), ("strClearGift", "s"), ("nClearGiftNum", "i"), ("AreaBG", "s"),
                ("StageCode", "s", 15), ("BGM", "s"))
    AREAS.append(dict(nIdx=0, Code="Area00000", Name=lang("초원", "Meadow"), AreaBG="Area00000",
                      StageCode=["StageTut0"] + ["Stage%d" % (1000 + n) for n in range(6)], BGM="05_Xenia"))

    # ---- experience (UserExpTbl, UnitExpTbl)
    write_bin("_bin_UserExpData", cols(("nLv", "i"), ("nPrevNeedTotalExp", "i"), ("nNeedTotalExp", "i"), ("nSp", "i"),
                                       ("nAp", "i"), ("nFriend", "i")),
              [dict(nLv=l, nPrevNeedTotalExp=(l - 1) * 100, nNeedTotalExp=l * 100, nSp=30 + l, nAp=10, nFriend=20) for l in range(1, 13)])
    write_bin("_bin_CharExpData", cols(("nLv", "i"), ("aPrevNeedTotalExp", "i", 6), ("aNeedTotalExp", "i", 6)),
              [dict(nLv=l, aPrevNeedTotalExp=[(l - 1) * 50] * 6, aNeedTotalExp=[l * 50] * 6) for l in (1, 2, 3)])

    # ---- quests (QuestTbl.Load): the two event quests of slots 6 and 7 (daily event slots, read at step 0), which the
    # end of the login's note info reads
    quest = cols(("nIdx", "i"), ("Code", "s"), ("Name", "s", L13), ("eType", "i"), ("nType_Slot", "i"), ("nType_lv", "i"),
                 ("nReplay", "i"), ("ePurpose", "i"), ("nTargetValue", "i"), ("TargetCode", "s"), ("eNaviType", "i"),
                 ("strClearCode", "s"))
    for i in range(3):
        quest += cols(("Reward%d_nType" % i, "i"), ("Reward%d_Code" % i, "s"), ("Reward%d_nCnt" % i, "i"))
    quest += cols(("Purpose", "s", L13), ("aTip", "s", L13), ("Substance", "s"), ("nStartPortrait", "i"))
    for part in ("Start", "Finish", "Lobby"):
        for i in range(5):
            quest += cols(("%s%d_name" % (part, i), "s"), ("%s%d_line" % (part, i), "s"), ("%s%d_image" % (part, i), "s"),
                          ("%s%d_nPos" % (part, i), "i"))
    quest += cols(("EventTitle", "s"), ("EventDesc", "s"))
    write_bin("_bin_QuestData", quest, [
        # the daily quest of slot 0, at step 0: three stages cleared, for gold
        dict(nIdx=0, Code="Daily0_0", Name=lang("일일 탐험", "Daily explore"), eType=0, nType_Slot=0, ePurpose=2,
             nTargetValue=3, eNaviType=1, Reward0_nType=3, Reward0_Code="IGold0000", Reward0_nCnt=500,
             Purpose=lang("스테이지 3회 클리어", "Clear 3 stages")),
        dict(nIdx=6, Code="Event0_0", Name=lang("이벤트 스테이지", "Event stage"), eType=6, nType_Slot=6, ePurpose=2,
             nTargetValue=1, eNaviType=1,
             Purpose=lang("스테이지 1회 클리어", "Clear a stage once")),
        dict(nIdx=7, Code="Event1_0", Name=lang("이벤트 사냥", "Event hunt"), eType=7, nType_Slot=7, ePurpose=0,
             nTargetValue=5, TargetCode="Slime0", eNaviType=1,
             Purpose=lang("슬라임 5마리 처치", "Defeat 5 slimes")),
    ] + quests_social())

    # ---- control (ControlTbl.Load): row 1, which the lobby's tray and the channel screen read; no web view; the event dungeon's button
    write_csv("ControlData", cols(("nIdx", "i"), ("strIp", "s"), ("strBanner", "s"), ("strFloating", "s"), ("strWebview", "s"),
                                  ("strPartytrack", "s"), ("strEventIcon", "s"), ("strEventDungeon", "s"), ("nChannelCnt", "i")),
              [dict(nIdx=1, strBanner="false", strFloating="false", strWebview="false", strPartytrack="false",
                    strEventIcon="false", strEventDungeon="true", nChannelCnt=1)])

    # ---- defeat guide (DefeatGuideTbl.Load): one row a guide type (eDefeat), wIdx = the type, as the reward screen reads it
    guides = [("유닛 등급업", "Upgrade a hero"), ("아이템 장착", "Equip an item"), ("아이템 교체", "Change an item"),
              ("스킬 강화", "Upgrade a skill"), ("퀘스트 보상", "Quest rewards"), ("선물 수령", "Receive gifts"),
              ("보상 없음", "No reward"), ("유닛 보급", "New heroes")]
    write_bin("_bin_DefeatGuideData", cols(("wIdx", "u2"), ("code", "s"), ("Name", "s"), ("eDefeatType", "i"), ("nRate", "i"),
                                           ("nGoldReward", "i"), ("AddReward0", "s"), ("nProbability0", "i"), ("AddReward1", "s"),
                                           ("nProbability1", "i"), ("AddReward2", "s"), ("nProbability2", "i"), ("Title", "s"),
                                           ("Desc", "s")),
              [dict(wIdx=n, code="Defeat%d" % n, Name=en, eDefeatType=n, nRate=100, Title="STR_DEFEATGUIDE_T%d" % n,
                    Desc="STR_DEFEATGUIDE_D%d" % n) for n, (kr, en) in enumerate(guides)])

    tables_newplayer()
    tables_stages()
    write_bin("_bin_StageData", stage, STAGES)
    write_bin("_bin_AreaStageData", area, AREAS)
    tables_inventory()

    # ---- tables the start path loads but no job reads yet: no rows
    # ---- attendance (AttendanceTbl.Load): the regular calendar's 28 days (ids 1-28), gold each day
    att = cols(("nIdx", "i"), ("Code", "s"), ("Name", "s", L13), ("AttendanceType", "b"), ("rewardType", "i"),
               ("RewardCode", "s"), ("nRewardValue", "i"), ("Icon", "s"), ("Desc", "s", L13))
    write_bin("_bin_AttendanceData", att, [
        dict(nIdx=d, Code="Att%02d" % d, Name=lang("%d일" % d, "Day %d" % d), rewardType=3, RewardCode="IGold0000",
             nRewardValue=100 * d, Icon="Icon_IGold0000", Desc=lang("골드", "Gold")) for d in range(1, 29)])

    # ---- VIP grades (VipTbl.Load): grade 1 is VIP 0, the users' first
    vip = cols(("wIdx", "h"), ("Code", "s"), ("aName", "s", L13), ("nVipExp", "i"))
    for i in range(3):
        vip += cols(("Gift%d_nKind" % i, "i"), ("Gift%d_Code" % i, "s"), ("Gift%d_nCount" % i, "i"))
    for i in range(3):
        vip += cols(("Benefit%d_nKind" % i, "i"), ("Benefit%d_nType" % i, "i"), ("Benefit%d_fValue" % i, "f"))
    vip += cols(("aBuff", "s", 3), ("DescCode", "s"))
    write_bin("_bin_VIPData", vip, [
        dict(wIdx=1, Code="VIP00", aName=lang("VIP 0", "VIP 0"), nVipExp=0, Gift0_nKind=-1, Gift1_nKind=-1,
             Gift2_nKind=-1, Benefit0_nKind=-1, Benefit1_nKind=-1, Benefit2_nKind=-1, DescCode="STR_NVIP_DESC0"),
        dict(wIdx=2, Code="VIP01", aName=lang("VIP 1", "VIP 1"), nVipExp=100, Gift0_nKind=1, Gift0_Code="ApPotion0",
             Gift0_nCount=1, Gift1_nKind=-1, Gift2_nKind=-1, Benefit0_nKind=-1, Benefit1_nKind=-1, Benefit2_nKind=-1,
             DescCode="STR_NVIP_DESC1")])

    tables_dungeons()
    tables_raidguild()
    tables_storebook()

    for name in ("_bin_TutorialStrData", "_bin_QuestStrData", "_bin_StoryStrData", "_bin_SlangData", "_bin_ItemOptionData",
                 "_bin_SetItemData", "_bin_ItemMakeData", "_bin_EquipUpgradeData", "_bin_EquipUpgradeRateData",
                 "_bin_EvolutionData", "_bin_ChainData", "_bin_GradeData", "_bin_GuildExpData",
                 "_bin_MobRegenData", "_bin_EndlessDungeonData", "_bin_DefenseDungeonData",
                 "_bin_StoryData", "_bin_TutorialData", "_bin_WantedData", "_bin_RaidRewData",
                 "_bin_RealRaidRewData", "_bin_EndRewData", "_bin_GWarRewData", "_bin_BArenaData", "_bin_BArenaDailyData",
                 "_bin_GCRateData", "_bin_RefreshStoreData", "_bin_PackageData",
                 "_bin_RandBoxData"):
        if name not in WRITTEN:
            write_bin(name, [], [])
    for name in ("ItemDismantleData", "EquipOptionData", "CardMixGroupData", "CardMixRateData", "CardMixRewardData",
                 "RandBossData", "LoadingCharData", "KwRewData", "KwarData", "BnWRewardData", "VIPData"):
        if name not in WRITTEN:
            write_csv(name, [("header", "s")], [])

main()

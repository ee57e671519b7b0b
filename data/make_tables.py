#!/usr/bin/env python3
# Writes the data tables of data/And/datatable.unity3d from the rows below, in the layouts the
# game's loaders read: "_bin_*" in BinaryWriter form (Int32/Single little endian, strings with a
# 7-bit length prefix, UTF-8), the others as tab-separated text read by CSVParser (one header line).
# A string cell left out is "-1" (the tables' "none"), a number 0. Run: python3 data/make_tables.py
import os, re, struct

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
    ("STR_CHAT_CHANNEL", "{0} 채널", "Channel {0}"),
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
    ("HT_MESSAGE_8_1", "내용을 입력하세요", "Write the text"),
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
    ("STR_LANGUAGE_1", "영어", "English"),
    ("STR_LANGUAGE_2", "중국어 간체", "Simplified Chinese"),
    ("STR_LANGUAGE_3", "중국어 번체", "Traditional Chinese"),
    ("STR_LANGUAGE_4", "일본어", "Japanese"),
    ("STR_LANGUAGE_5", "태국어", "Thai"),
    ("STR_LANGUAGE_6", "인도네시아어", "Indonesian"),
    ("STR_LANGUAGE_7", "독일어", "German"),
    ("STR_LANGUAGE_8", "스페인어", "Spanish"),
    ("STR_LANGUAGE_9", "프랑스어", "French"),
    ("STR_LANGUAGE_10", "이탈리아어", "Italian"),
    ("STR_LANGUAGE_11", "포르투갈어", "Portuguese"),
    ("STR_LANGUAGE_12", "베트남어", "Vietnamese"),
    # keys that src/ holds in a string or builds (the soul scroll's pages, STR_SOUL0 + page) and passes to KW.Get
    ("STR_SOUL01", "Lv.1 소울 스크롤", "Lv.1 soul scroll"),
    ("STR_SOUL02", "Lv.50 소울 스크롤", "Lv.50 soul scroll"),
    ("STR_SOUL03", "Lv.70 소울 스크롤", "Lv.70 soul scroll"),
    ("STR_SOUL04", "Lv.100 소울 스크롤", "Lv.100 soul scroll"),
    ("STR_Promotion00", "영웅을 진화하시겠습니까?", "Evolve the hero?"),
    ("STR_PET13", "펫을 진화하시겠습니까?", "Evolve the pet?"),
    ("STR_AROUSAL06", "영웅을 각성하시겠습니까?", "Awaken the hero?"),
    ("STR_PET39", "펫을 계승하시겠습니까?", "Pass on the pet?"),
    ("STR_SUCCESSION_10", "영웅을 계승하시겠습니까?", "Pass on the hero?"),
    ("STR_PET40", "펫을 초월하시겠습니까?", "Transcend the pet?"),
    ("STR_TRANSCENDENCE_11", "영웅을 초월하시겠습니까?", "Transcend the hero?"),
    ("STR_EQUIPOPTION01", "골드가 부족합니다 ({0} 필요)", "Not enough gold ({0} needed)"),
    ("STR_MSG_EQUIPOPTION00", "{0} 골드로 옵션을 초기화하시겠습니까?", "Reset the options for {0} gold?"),
    ("STR_MSG_CARDCLEAR00", "{0} 골드로 카드를 빼시겠습니까?", "Remove the card for {0} gold?"),
    ("STR_MSG_CARDCLEAR01", "골드가 부족합니다 ({0} 필요)", "Not enough gold ({0} needed)"),
    ("STR_MESSAGE_69", "{0}님이 {1}을(를) 얻었습니다", "{0} got {1}"),
    ("STR_MSG_QUESTREWARD", "퀘스트 보상", "Quest reward"),
    ("STR_MSG_QUEST001", "퀘스트 보상 {0}", "Quest reward: {0}"),
    ("STR_GUILD35", "길드장 위임", "Hand over master"),
    ("STR_GUILD36", "부길드장 임명", "Make vice master"),
    ("STR_GUILD37", "일반 길드원으로", "Make plain member"),
    # every other key that src/ passes to KW.Get literally, by the file that uses it first
    ("STR_CHECK000", "확인해 주세요", "Please check"),
    ("STR_MSG_ERRUNEQUIP", "아이템 가방에 빈 칸이 없습니다", "The item bag has no free slot"),
    ("STR_MSG_NOMOREGIFT00", "더 받을 선물이 없습니다", "No more gifts to take"),
    ("STR_MESSAGE_54", "아직 열리지 않은 스테이지입니다", "This stage is not open yet"),
    ("STR_MSG_HOH05", "{0} 젬으로 초기화하시겠습니까?", "Reset for {0} gems?"),
    ("STR_MSG_BATTLEARENA_01", "{0} 젬으로 도전 횟수를 초기화하시겠습니까?", "Reset the challenges for {0} gems?"),
    ("STR_MSG_BA01", "도전 횟수가 없습니다", "No challenges left"),
    ("STR_MSG_BA00", "아직 도전할 수 없습니다", "You cannot challenge yet"),
    ("STR_COMMENT_17_1", "잘 부탁드립니다", "Nice to meet you"),
    ("STR_MSG_BAREFRESH00", "{0} 골드로 상대 목록을 새로 고치시겠습니까?", "Refresh the opponents for {0} gold?"),
    ("STR_MSG_WANTED01", "입장 횟수가 없습니다", "No entries left"),
    ("HT_STORE_12_3", "유닛 슬롯이 부족합니다", "Not enough unit slots"),
    ("HT_STORE_12_1", "아이템 슬롯이 부족합니다", "Not enough item slots"),
    ("HT_STORE_12_2", "카드 슬롯이 부족합니다", "Not enough card slots"),
    ("STR_MESSAGE_27_34", "기간이 만료되었습니다", "The period has ended"),
    ("STR_MSG_HOH04", "대기 시간 초기화", "Reset the wait"),
    ("STR_MSG_HOH03", "소환 횟수가 없습니다. {0} 젬으로 초기화하시겠습니까?", "No summons left. Reset for {0} gems?"),
    ("STR_MSG_HOH02", "소환 횟수 초기화", "Reset summons"),
    ("STR_HOH_05", "소환할 영웅석을 선택하세요", "Choose a hero stone"),
    ("STR_MSG_HOH07", "소환사 경험치가 부족합니다", "Not enough summoner experience"),
    ("STR_MSG_ERRUNUIT", "슬롯이 부족합니다", "Not enough slots"),
    ("STR_HEROBUYMSG01", "영웅 코인이 부족합니다", "Not enough hero coins"),
    ("STR_HEROBUYMSG02", "영웅 코인 {0}개로 펫 {1}을(를) 구매하시겠습니까?", "Buy the pet {1} for {0} hero coins?"),
    ("STR_HEROBUYMSG00", "영웅 코인 {0}개로 {1}을(를) 구매하시겠습니까?", "Buy {1} for {0} hero coins?"),
    ("STR_PET04", "펫 선택", "Choose a pet"),
    ("STR_PET29", "결과 펫", "Resulting pet"),
    ("STR_PET28", "계승 비용", "Succession cost"),
    ("STR_PET34", "계승", "Succeed"),
    ("STR_MSG_UNITUPGRADE_04", "등급업", "Upgrade"),
    ("STR_PET01", "진화", "Evolve"),
    ("STR_PET11", "초월", "Transcend"),
    ("STR_PET41", "대상 펫 스킬", "Target pet's skill"),
    ("STR_PET42", "결과 펫 스킬", "Resulting pet's skill"),
    ("STR_MSG_EVOLUTION_00", "영웅 선택", "Choose a hero"),
    ("STR_SUCCESSION_05", "결과 영웅", "Resulting hero"),
    ("STR_SUCCESSION_04", "계승 비용", "Succession cost"),
    ("STR_SUCCESSION_01", "계승", "Succeed"),
    ("STR_MSG_UNITUPGRADE_05", "진화", "Evolve"),
    ("STR_TRANSCENDENCE_01", "초월", "Transcend"),
    ("HT_ITEM_4_29", "강화", "Enchant"),
    ("STR_AROUSAL01", "각성", "Awaken"),
    ("STR_MSG_ADDCARDSLOT", "{0} 젬으로 카드 슬롯을 여시겠습니까?", "Open a card slot for {0} gems?"),
    ("STR_MSG_CARDMIX_01", "합성할 카드를 선택해 주세요", "Choose cards to mix"),
    ("STR_GUILD29", "확인", "OK"),
    ("STR_Review06", "글을 지우시겠습니까?", "Delete this comment?"),
    ("STR_Review12", "글을 입력해 주세요", "Write a comment"),
    ("STR_MSG_GUILD38", "사용할 수 없는 말이 들어 있습니다", "It contains a word that cannot be used"),
    ("STR_Review07", "글을 등록했습니다", "Comment posted"),
    ("STR_Review08", "부적절한 글은 지워질 수 있습니다", "Improper comments may be removed"),
    ("STR_Review10", "추천했습니다", "Recommended"),
    ("STR_Review09", "이미 추천한 글입니다", "Already recommended"),
    ("STR_CHAT_ENTERCHANNEL", "{0} 채널에 입장했습니다", "Entered channel {0}"),
    ("STR_MSG_GUILD18", "길드 채팅에 입장했습니다", "Entered the guild chat"),
    ("STR_MESSAGE_4", "채널은 1~1000 범위까지 설정 가능합니다", "Channels go from 1 to 1000"),
    ("STR_MESSAGE_33", "아직 열리지 않은 콘텐츠입니다", "This content is not open yet"),
    ("STR_MESSAGE_92", "아직 열리지 않은 콘텐츠입니다", "This content is not open yet"),
    ("STR_MESSAGE_90", "아직 열리지 않은 콘텐츠입니다", "This content is not open yet"),
    ("STR_MSG_HOH10", "{0} 젬으로 초기화하시겠습니까?", "Reset for {0} gems?"),
    ("STR_MSG_HOH09", "초기화", "Reset"),
    ("STR_MSG_HOH11", "소환 레벨이 이미 1입니다", "The summon level is already 1"),
    ("STR_MESSAGE_73", "아직 열리지 않은 콘텐츠입니다", "This content is not open yet"),
    ("STR_MESSAGE_80", "아직 열리지 않은 콘텐츠입니다", "This content is not open yet"),
    ("STR_MESSAGE_91", "아직 열리지 않은 콘텐츠입니다", "This content is not open yet"),
    ("STR_MESSAGE_7", "채널 번호를 입력하세요", "Enter a channel number"),
    ("STR_MESSAGE_9", "채널 변경", "Change channel"),
    ("STR_MESSAGE_8", "변경", "Change"),
    ("STR_MSG_STAGEINFO_03", "아직 열리지 않은 지역입니다", "This area is not open yet"),
    ("STR_World_Basin00", "아직 갈 수 없는 지역입니다", "You cannot go there yet"),
    ("STR_QUEST_30_2", "보상을 받을 가방 공간이 부족합니다", "Not enough bag space for the reward"),
    ("STR_BATTLEARENA_38_1", "아레나에서는 전투 속도를 바꿀 수 없습니다", "The battle speed cannot change in the arena"),
    ("STR_MSG_TYINGGOODS00", "남은 기간 {0}일", "{0} days left"),
    ("STR_TYINGGOODS00", "기간 상품", "Period goods"),
    ("STR_MSG_TYINGGOODS03", "기간 상품", "Period goods"),
    ("STR_MSG_TYINGGOODS04", "남은 기간 {0}일", "{0} days left"),
    ("STR_MSG_TYINGGOODS05", "기간을 확인하시겠습니까?", "Check the period?"),
    ("STR_MSG_GUILD17", "길드에서 내보내시겠습니까?", "Remove from the guild?"),
    ("STR_MSG_GUILD33", "추방", "Remove member"),
    ("STR_GUILDRAID_MSG01", "{0} 젬으로 입장하시겠습니까?", "Enter for {0} gems?"),
    ("STR_GUILD77", "길드 권한이 없습니다", "You do not have the guild rights"),
    ("STR_EQUIPOPTION03", "옵션 초기화권이 없습니다", "You have no option reset ticket"),
    ("STR_EQUIPOPTION02", "초기화권으로 옵션을 초기화하시겠습니까?", "Reset the options with a ticket?"),
    ("STR_MENU_PARTYORGANIZE", "파티 편성", "Party"),
    ("STR_MENU_STORE", "상점", "Shop"),
    ("STR_MESSAGE_27_18", "권장 전투력", "Recommended power"),
    ("STR_MESSAGE_27_19", "{0} 이상", "{0} or more"),
    ("STR_MSG_PIECE", "개", "pcs"),
    ("STR_MESSAGE_42", "순위 보상", "Rank rewards"),
    ("STR_MESSAGE_40", "순위에 따라 보상을 드립니다", "Rewards go by rank"),
    ("STR_MESSAGE_43", "주간 보상", "Weekly rewards"),
    ("STR_MESSAGE_39", "보상", "Rewards"),
    ("STR_RANK_FRIEND", "친구 순위", "Friends' ranks"),
    ("STR_RANK_ALL", "전체 순위", "All ranks"),
    ("STR_MESSAGE_44", "순위 보상", "Rank rewards"),
    ("STR_MESSAGE_19", "내 순위", "My rank"),
    ("STR_BESTRECORD", "최고 기록", "Best record"),
    ("STR_TODAYRECORD", "오늘 기록", "Today's record"),
    ("STR_ED_FLOOR", "층", "Floor"),
    ("STR_ED_GETREWARD", "보상 받기", "Take reward"),
    ("STR_MESSAGE_45", "입장", "Enter"),
    ("STR_RECORDTIME", "기록 시간", "Time"),
    ("STR_ED_PASSRECORD", "지난 기록", "Last record"),
    ("STR_MESSAGE_20", "순위는 매일 갱신됩니다", "Ranks update daily"),
    ("STR_RANKENDTIME", "순위 마감까지 {0}시간 {1}분", "{0} h {1} min to the ranks' end"),
    ("STR_ATTENDANCENEW00", "신규 출석 체크", "Newcomer attendance"),
    ("STR_MSG_ATTENDANCENEW07", "신규 유저 출석 보상", "Newcomer rewards"),
    ("STR_MSG_ATTENDANCENEW09", "강력 보너스", "Big bonus"),
    ("STR_MSG_ATTENDANCENEW00", "{0}일째 출석", "Day {0} of attendance"),
    ("STR_MSG_ATTENDANCENEW01", "매일 접속해 보상을 받으세요", "Log in daily for rewards"),
    ("STR_ATTENDANCENEW01", "복귀 출석 체크", "Return attendance"),
    ("STR_MSG_ATTENDANCENEW08", "복귀 유저 출석 보상", "Returning player rewards"),
    ("STR_MSG_ATTENDANCENEW10", "강력 보너스", "Big bonus"),
    ("STR_EVENT_ATTENDANCE03", "이벤트 출석 체크", "Event attendance"),
    ("STR_EVENT_ATTENDANCE04", "이벤트 출석 보상", "Event rewards"),
    ("STR_EVENT_ATTENDANCE05", "이벤트 보너스", "Event bonus"),
    ("STR_EVENT_ATTENDANCE02", "이벤트 기간에 매일 접속하세요", "Log in daily during the event"),
    ("STR_BATTLELIST_28_1", "전투 기록이 없습니다", "No battle records"),
    ("HT_BATTLE_5_3", "진행 중", "In progress"),
    ("HT_BATTLE_5_1", "승리", "Won"),
    ("HT_BATTLE_5_4", "패배", "Lost"),
    ("HT_BATTLE_5_9", "종료", "Ended"),
    ("HT_BATTLE_5_7", "도전하기", "Challenge"),
    ("STR_DIFFICULTY_03", "보통", "Normal"),
    ("STR_DIFFICULTY_04", "어려움", "Hard"),
    ("STR_DIFFICULTY_05", "매우 어려움", "Very hard"),
    ("STR_MESSAGE_22", "위", "rank"),
    ("STR_BA_RANKLIST", "순위표", "Rank list"),
    ("STR_BATTLEINFO_LIST", "전투 기록", "Battle record"),
    ("STR_BA_ENTRYPARTY", "참가 파티", "Entry party"),
    ("STR_POWER_00", "전투력", "Power"),
    ("STR_BA_RESETTINGTIME", "대기 초기화", "Reset wait"),
    ("STR_BA_RESETTINGNUMBER", "횟수 초기화", "Reset count"),
    ("STR_BA_OPPONENT", "상대", "Opponent"),
    ("STR_BA_GRANDCHASE", "최고 순위입니다", "Top rank reached"),
    ("STR_BA_PARTYFORMATION", "파티 편성", "Edit party"),
    ("STR_BA_CHALLENGENUMBER", "도전 횟수", "Challenges"),
    ("STR_PROMOTION_02", "{0} 등급으로 승급했습니다", "Promoted to {0}"),
    ("STR_BA_CHALLENGE", "도전하기", "Challenge"),
    ("STR_BA_RANK01", "순위", "Rank"),
    ("STR_ED_BATTLESTART", "전투 시작", "Start battle"),
    ("STR_BA_RANK", "순위", "Ranking"),
    ("STR_BATTLEINFO_VICTORY", "승리", "Victory"),
    ("STR_MESSAGE_38", "일", "d"),
    ("STR_MESSAGE_89", "날짜", "Date"),
    ("STR_MSG_UNITINVEN_18", "정보", "Info"),
    ("STR_ENDLESSDUNGEON_00", "파티 보기", "Show parties"),
    ("STR_MSG_UNITINVEN_04", "1팀", "Team 1"),
    ("STR_MSG_UNITINVEN_05", "2팀", "Team 2"),
    ("STR_MSG_UNITINVEN_06", "3팀", "Team 3"),
    ("STR_MSG_UNITINVEN_07", "4팀", "Team 4"),
    ("STR_CHOICE", "선택", "Choose"),
    ("STR_ENDLESSDUNGEON_02", "전멸", "Wiped out"),
    ("STR_ENDLESSDUNGEON_01", "포기", "Give up"),
    ("STR_MESSAGE_23", "입장 {0} / {1}", "Entries {0} / {1}"),
    ("STR_MESSAGE_24", "오늘 점수 {0}", "Today's score {0}"),
    ("STR_REAL_RAID_TIME_00", "{0}일 {1}시간 {2}분", "{0} d {1} h {2} min"),
    ("STR_CHALLENGETIMES", "도전 횟수", "Challenges"),
    ("STR_RAID_STAGE04", "오늘 기록", "Today's record"),
    ("STR_RAID_00", "점수", "Score"),
    ("STR_BOOK02", "영웅", "Heroes"),
    ("STR_BOOK13", "펫", "Pets"),
    ("STR_BOOK03", "아이템", "Items"),
    ("STR_BOOK04", "카드", "Cards"),
    ("STR_SOUL_STONE_00", "소울 스톤", "Soul stones"),
    ("STR_BOOK05", "등급순", "By grade"),
    ("STR_BOOK06", "이름순", "By name"),
    ("STR_BOOK07", "일반", "Normal"),
    ("STR_BOOK15", "악세", "Accessory"),
    ("STR_BOOK08", "몬스터", "Monsters"),
    ("STR_BOOK14", "이벤트", "Event"),
    ("STR_BOOK09", "무기", "Weapons"),
    ("STR_BOOK10", "방어구", "Armor"),
    ("STR_BOOK11", "목걸이", "Necklaces"),
    ("STR_BOOK12", "반지", "Rings"),
    ("STR_SOUL_STONE_08", "불", "Fire"),
    ("STR_SOUL_STONE_09", "물", "Water"),
    ("STR_SOUL_STONE_10", "나무", "Tree"),
    ("STR_SOUL_STONE_11", "철", "Iron"),
    ("STR_SOUL_STONE_12", "대지", "Earth"),
    ("STR_MSG_GUILD74", "비용 없음", "No cost"),
    ("STR_TITLE_10", "카드 합성", "Card mix"),
    ("STR_CARDMIX_00", "합성 비용", "Mix cost"),
    ("STR_CARDMIX_15_2", "합성", "Mix"),
    ("STR_MSG_CARDMIX_00", "카드를 선택하세요", "Choose a card"),
    ("STR_SEVER_01", "서버 선택", "Choose a server"),
    ("STR_SEVER_02", "추천 서버", "Recommended"),
    ("STR_SEVER_04", "최근 접속 서버", "Last played"),
    ("STR_SEVER_03", "서버 목록", "Servers"),
    ("STR_Review11", "한마디", "Comments"),
    ("STR_Review04", "내 글", "My comment"),
    ("STR_Review01", "글쓰기", "Write"),
    ("STR_Review05", "내용을 입력하세요", "Write here"),
    ("STR_Review02", "최신순", "Newest"),
    ("STR_Review03", "추천순", "Most liked"),
    ("STR_Review13", "더 보기", "More"),
    ("STR_CHATTING03", "채팅을 보낼 수 없습니다", "Cannot send the chat"),
    ("STR_NOGUIDE", "가이드 없음", "No guide"),
    ("STR_MSG_NOGUIDE", "지금은 알려 드릴 방법이 없습니다", "No tip for now"),
    ("STR_DEFEATGUIDE_00", "영웅 등급 {0} 이상", "Hero grade {0} or more"),
    ("STR_DEFEATGUIDE_01", "장비 {0}개 이상", "{0} or more equipped items"),
    ("STR_DEFEATGUIDE_02", "장비 등급 {0} 이상", "Item grade {0} or more"),
    ("STR_DEFEATGUIDE_03", "스킬 레벨 {0} 이상", "Skill level {0} or more"),
    ("STR_DEFEATGUIDE_04", "퀘스트 보상 {0}개", "{0} quest rewards"),
    ("STR_DEFEATGUIDE_05", "선물 {0}개", "{0} gifts"),
    ("STR_DefenseDungeon_03", "권장 전투력 {0}", "Recommended power {0}"),
    ("STR_STAGEINFO_00", "등장 유닛", "Units met"),
    ("STR_REWARDINFO_00", "보상 정보", "Rewards"),
    ("STR_LABYRINTH11", "{0}층", "Floor {0}"),
    ("STR_EVENTDG_FLOOW00", "{0}층", "Floor {0}"),
    ("STR_EVENTDG_DGNAME00", "이벤트 던전 1", "Event dungeon 1"),
    ("STR_EVENTDG_DGNAME01", "이벤트 던전 2", "Event dungeon 2"),
    ("STR_EVENTDG_DGNAME02", "이벤트 던전 3", "Event dungeon 3"),
    ("STR_CHANGEATTRIBUTE02", "속성 선택", "Choose an element"),
    ("STR_MSG_CHANGEATTRIBUTE01", "바꿀 속성을 선택하세요", "Choose the element to change to"),
    ("STR_MSG_CHANGEATTRIBUTE02", "바꿀 개수를 입력하세요", "Enter how many to change"),
    ("STR_CHANGEATTRIBUTE00", "교환", "Exchange"),
    ("STR_MSG_CHANGEATTRIBUTE03", "교환하시겠습니까?", "Exchange these?"),
    ("STR_MSG_CHANGEATTRIBUTE04", "교환했습니다", "Exchanged"),
    ("STR_MENU_LOBBY", "로비", "Lobby"),
    ("HT_OPTION_9_14", "돌아가기", "Return"),
    ("HT_FRIEND_7_10", "마지막 접속", "Last login"),
    ("STR_FRIEND_31_11", "30일 이상", "Over 30 days"),
    ("STR_FRIEND_31_12", "{0}일 전", "{0} days ago"),
    ("STR_FRIEND_31_10", "{0}시간 전", "{0} h ago"),
    ("STR_FRIEND_31_13", "{0}분 전", "{0} min ago"),
    ("HT_FRIEND_7_2", "쪽지", "Note"),
    ("STR_FRIEND_31_19", "삭제", "Delete"),
    ("HT_FRIEND_7_9", "친구 신청", "Invite"),
    ("STR_FRIEND_31_20", "수락", "Accept"),
    ("STR_FRIEND_31_22", "거절", "Reject"),
    ("HT_MESSAGE_8_7", "받기", "Take"),
    ("HT_PRESENT_8_12", "받기", "Take"),
    ("STR_TIMEGIFT00", "보관", "Keep"),
    ("HT_PRESENT_8_15", "{0}님이 {1} {2}개를 보냈습니다", "{0} sent {2} {1}"),
    ("STR_ATTENDANCE_19_1", "출석 보상", "Attendance reward"),
    ("STR_ATTENDANCE_19_2", "출석 보상 {0}", "Attendance reward: {0}"),
    ("HT_PRESENT_8_16", "{0}님의 선물", "A gift from {0}"),
    ("STR_FRIEND_31_3", "{0}님의 친구 선물", "A friend's gift from {0}"),
    ("STR_MESSAGE_11", "운영자", "Admin"),
    ("STR_MESSAGE_12", "시스템", "System"),
    ("STR_MESSAGE_83", "레이드 보상", "Raid reward"),
    ("STR_MESSAGE_85", "레이드 순위 보상입니다", "Your raid rank reward"),
    ("STR_BA_RANKREWARD", "아레나 순위 보상", "Arena rank reward"),
    ("STR_MSG_BA_RANKREWARD", "아레나 순위 보상입니다", "Your arena rank reward"),
    ("STR_MSG_TYINGGOODS02", "기간 상품 보상입니다", "Your period goods reward"),
    ("STR_MSG_TYINGGOODS06", "기간 상품 보상입니다", "Your period goods reward"),
    ("STR_PACKAGE01", "패키지", "Package"),
    ("STR_MSG_PACKAGE00", "{0} 패키지 보상", "{0} package reward"),
    ("STR_MSG_PACKAGE05", "{0} 패키지 보상", "{0} package reward"),
    ("STR_MSG_ATTENDANCENEW05", "신규 출석 보상 {0}", "Newcomer reward: {0}"),
    ("STR_MSG_ATTENDANCENEW06", "복귀 출석 보상 {0}", "Return reward: {0}"),
    ("STR_CONNECT_REWARD_05", "접속 보상 {0}", "Login reward: {0}"),
    ("STR_Area_Clear01", "지역 클리어 보상", "Area clear reward"),
    ("STR_Area_Clear04", "지역 클리어 보상 {0}", "Area clear reward: {0}"),
    ("STR_GUILDRAID_MSG04", "길드 레이드 보상", "Guild raid reward"),
    ("STR_HINTHEROARENA01", "영웅 아레나 보상", "Hero arena reward"),
    ("HT_OPTION_9_48", "보상 {0}", "Reward: {0}"),
    ("STR_NVIP09", "VIP 보상", "VIP reward"),
    ("STR_NVIP10", "{0} 보상 {1}", "{0} reward: {1}"),
    ("STR_Mission030", "미션 보상", "Mission reward"),
    ("STR_Mission031", "미션 보상 {0}", "Mission reward: {0}"),
    ("STR_EVENT_ATTENDANCE06", "이벤트 출석 보상", "Event attendance reward"),
    ("STR_EVENT_ATTENDANCE07", "이벤트 출석 보상 {0}", "Event reward: {0}"),
    ("STR_MESSAGE_3", "답장", "Reply"),
    ("STR_WANTED_34_1", "{0}님이 현상 수배를 요청했습니다", "{0} asks for help with a wanted"),
    ("STR_WANTED_34_2", "도와주세요!", "Please help!"),
    ("STR_TIMEGIFT05", "{0}초 남음", "{0} s left"),
    ("STR_TIMEGIFT01", "남은 시간", "Time left"),
    ("STR_TIMEGIFT02", "{0}일 {1}시간 남음", "{0} d {1} h left"),
    ("STR_TIMEGIFT03", "{0}시간 {1}분 남음", "{0} h {1} min left"),
    ("STR_TIMEGIFT04", "{0}분 {1}초 남음", "{0} min {1} s left"),
    ("STR_GUILD27", "신청 ", "Request "),
    ("STR_GUILD19", "길드원", "Members"),
    ("STR_GUILD52", "명 출석", "attended"),
    ("STR_GUILD12", "관리", "Manage"),
    ("STR_GUILD48", "출석", "Attendance"),
    ("STR_GUILD53", "기부", "Donate"),
    ("STR_GUILD49", "오늘 출석", "Today"),
    ("STR_GUILD50", "출석 보상", "Attendance reward"),
    ("STR_GUILD51", "출석 인원", "Attended"),
    ("STR_GUILD59", "보상 목록", "Reward list"),
    ("STR_ITUPGRADE_21_20", "등급", "Grade"),
    ("STR_GUILD54", "기부하기", "Donate"),
    ("STR_GUILD55", "골드 기부", "Gold donation"),
    ("STR_GUILD56", "젬 기부", "Gem donation"),
    ("STR_GUILD57", "기부 보상", "Donation reward"),
    ("STR_GUILD58", "기부", "Donate"),
    ("STR_GUILD60", "길드 경험치 100", "100 guild exp"),
    ("STR_GUILD61", "길드 점수 100", "100 guild points"),
    ("STR_GUILD62", "길드 경험치 250", "250 guild exp"),
    ("STR_GUILD63", "길드 점수 250", "250 guild points"),
    ("STR_GUILD64", "길드 경험치 1000", "1000 guild exp"),
    ("STR_GUILD65", "길드 점수 1100", "1100 guild points"),
    ("STR_MSG_GUILD73", "길드 레벨 업", "Guild level up"),
    ("STR_GUILD40", "길드 해산", "Disband guild"),
    ("STR_GUILD20", "자동 가입", "Auto join"),
    ("STR_GUILD41", "길드 탈퇴", "Leave guild"),
    ("STR_GUILD21", "승인 가입", "Join by approval"),
    ("STR_GUILD68", "등급순", "By rank"),
    ("STR_GUILD69", "레벨순", "By level"),
    ("STR_GUILD70", "접속순", "By login"),
    ("STR_GUILD17", "접속 중", "Online"),
    ("STR_GUILD16", "{0}일 전", "{0} days ago"),
    ("STR_GUILD15", "{0}시간 전", "{0} h ago"),
    ("STR_GUILD14", "{0}분 전", "{0} min ago"),
    ("STR_GUILD42", "수락", "Accept"),
    ("STR_FRIEND_31_21", "거절", "Reject"),
    ("STR_GUILDRAID04", "남은 시간 {0}:{1}", "Time left {0}:{1}"),
    ("STR_GUILD75", "순위", "Ranking"),
    ("STR_GUILDRAID01", "길드 레이드 점수", "Guild raid points"),
    ("STR_MESSAGE_21", "내 점수", "My points"),
    ("STR_GUILDRAID00", "길드 순위", "Guild rank"),
    ("STR_GUILDRAID02", "지난 순위", "Last rank"),
    ("STR_GUILD66", "길드 스킬", "Guild skills"),
    ("STR_GUILD83", "길드 레벨", "Guild level"),
    ("STR_MSG_GUILDSTORE01", "길드 상점입니다", "The guild store"),
    ("STR_GUILDWAR05", "길드전 신청", "Apply for a guild war"),
    ("STR_GUILDWAR06", "길드전", "Guild war"),
    ("STR_GUILDWAR04", "길드전 입장", "Enter the guild war"),
    ("STR_GUILDWAR00", "길드전 순위", "Guild war rank"),
    ("STR_GUILDWAR01", "길드전 점수", "Guild war points"),
    ("STR_GUILD74", "길드전", "Guild war"),
    ("STR_GUILDWAR02", "순위", "Ranking"),
    ("STR_GUILDWAR03", "마감까지 {0}시간 {1}분 {2}초", "Ends in {0} h {1} min {2} s"),
    ("STR_GUILDWAR16", "마감까지 {0}일 {1}시간 {2}분", "Ends in {0} d {1} h {2} min"),
    ("STR_GUILDWAR09", "진행 중 ", "In progress "),
    ("STR_BATTLEINFO_BATTLE", "전투", "Battle"),
    ("STR_GUILDWAR11", "완료", "Done"),
    ("STR_GUILDWAR_MSG07", "{0}님이 {1}님의 공격을 막았습니다", "{0} held off {1}"),
    ("STR_GUILDWAR_MSG06", "{0}님이 {1}님에게 져 깃발 {2}개를 잃었습니다", "{0} lost to {1}, {2} flags lost"),
    ("STR_GUILDWAR14", "공격", "Attack"),
    ("STR_GUILDWAR_MSG08", "{0}님의 {1}님 공격이 실패했습니다", "{0}'s attack on {1} failed"),
    ("STR_GUILDWAR_MSG03", "{0}님이 {1}님을 이겨 깃발 {2}개를 얻었습니다", "{0} beat {1}, {2} flags won"),
    ("STR_GUILDWAR15", "방어", "Defense"),
    ("STR_HOH_SUMMONSDATA", "소환 정보", "Summons"),
    ("STR_HOH_REWARDCOUNT", "다음 보상", "Next reward"),
    ("STR_HOH_NOTSUMMON", "소환한 영웅이 없습니다", "No hero summoned"),
    ("STR_HOH_SUMMON", "소환", "Summon"),
    ("STR_HOH_SUMMON_01", "소환하기", "Summon"),
    ("STR_HOH_SUMMONLIST", "소환 목록", "Summon list"),
    ("STR_HOH_MSG_LIST", "전투 정보", "Battle info"),
    ("STR_HOH_SUMMONER", "소환사", "Summoner"),
    ("STR_HOH_TARGET", "대상 영웅", "Target hero"),
    ("STR_HOH_BATTLESTART", "전투 시작", "Start battle"),
    ("STR_HOH_HANDLE", "처치", "Defeated"),
    ("STR_HOH_COMBATEND", "전투 종료", "Battle over"),
    ("STR_MSG_HOH06", "초기화 횟수가 없습니다", "No resets left"),
    ("STR_HOH_ADDREWARD", "추가 보상", "Extra reward"),
    ("STR_HOH_CONTRIBUTIVENESS", "기여도", "Share"),
    ("STR_HOH_DAMAGE", "피해량", "Damage"),
    ("STR_HOH_COMBATCOUNT", "전투 횟수", "Battles"),
    ("STR_MESSAGE_27_37", "{0}초 전", "{0} s ago"),
    ("HT_OPTION_9_47", "종료", "Ended"),
    ("HT_BATTLE_5_8", "전투 기록 보기", "View the record"),
    ("STR_HOH_08", "{0}:{1}:{2}", "{0}:{1}:{2}"),
    ("STR_HOH_MYSUMMONLEVEL", "내 소환 레벨", "My summon level"),
    ("STR_MESSAGE_27_21", "보상", "Reward"),
    ("STR_HOH_RANDOMGIFT", "무작위 영웅 획득", "A random hero"),
    ("STR_HOH_BELEFTSUMMON", "남은 소환 횟수", "Summons left"),
    ("STR_HOH_SUMMONCOST", "소환 비용", "Summon cost"),
    ("STR_HOH_TIMEREMAINING", "남은 시간", "Time left"),
    ("STR_HOH_04", "목록이 없습니다", "Nothing listed"),
    ("STR_BA_RULENAME", "아레나 규칙", "Arena rules"),
    ("STR_BA_RULE", "다른 유저의 파티와 싸워 순위를 올리세요", "Fight other players' parties to climb the ranks"),
    ("STR_MSG_HINTDIMENSION00", "차원의 틈에서 강한 적과 싸우세요", "Fight strong foes in the rift"),
    ("STR_HINTDIMENSION00", "차원의 틈", "Rift"),
    ("STR_MSG_HINTHEROARENA00", "영웅들과 싸워 보상을 받으세요", "Fight heroes for rewards"),
    ("STR_HINTHEROARENA00", "영웅 아레나", "Hero arena"),
    ("STR_MSG_HINTLABYRINTH00", "미궁의 층을 올라 보상을 받으세요", "Climb the labyrinth for rewards"),
    ("STR_HINTLABYRINTH00", "미궁", "Labyrinth"),
    ("STR_RAID_STRING00", "레이드", "Raid"),
    ("STR_RAID_STRING01", "다른 유저와 함께 보스를 물리치세요", "Beat the boss with other players"),
    ("STR_MSG_HINTRAID00", "레이드 보스를 물리치고 보상을 받으세요", "Beat the raid boss for rewards"),
    ("STR_HINTRAID00", "레이드", "Raid"),
    ("STR_MSG_HINTWANTED00", "현상 수배범을 잡고 보상을 받으세요", "Catch wanted foes for rewards"),
    ("STR_HINTWANTED00", "현상 수배", "Wanted"),
    ("STR_MSG_HINTATTENDANCE00", "매일 접속하면 보상을 받습니다", "Log in daily for rewards"),
    ("STR_MSG_HINTATTENDANCE01", "출석 체크", "Attendance"),
    ("STR_PET19", "펫의 등급을 올립니다", "Raises a pet's grade"),
    ("STR_UNITUPGRADE_Info01", "등급업", "Upgrade"),
    ("STR_UNITUPGRADE_Info00", "영웅의 등급을 올립니다", "Raises a hero's grade"),
    ("STR_PET27", "펫의 스킬을 다른 펫에게 물려줍니다", "Passes a pet's skill to another pet"),
    ("STR_PET26", "펫 계승", "Pet succession"),
    ("STR_SUCCESSION_Info00", "영웅의 성장을 다른 영웅에게 물려줍니다", "Passes a hero's growth to another hero"),
    ("STR_SUCCESSION_Info01", "계승", "Succession"),
    ("STR_PET18", "펫을 진화시킵니다", "Evolves a pet"),
    ("STR_PET25", "펫 진화", "Pet evolution"),
    ("STR_AROUSAL04", "각성", "Awakening"),
    ("STR_AROUSAL05", "영웅을 각성시켜 더 강하게 만듭니다", "Awakens a hero to make it stronger"),
    ("STR_UNITEVOLUTION_Info01", "진화", "Evolution"),
    ("STR_UNITEVOLUTION_Info00", "영웅을 진화시킵니다", "Evolves a hero"),
    ("STR_ENHANCE05", "영웅의 능력을 강화합니다", "Enchants a hero's stats"),
    ("STR_ENHANCE06", "강화", "Enchant"),
    ("STR_PET17", "펫을 초월시킵니다", "Transcends a pet"),
    ("STR_PET24", "펫 초월", "Pet transcendence"),
    ("STR_TRANSCENDENCE_Info00", "영웅의 한계를 넘어섭니다", "Takes a hero past its limit"),
    ("STR_TRANSCENDENCE_Info01", "초월", "Transcendence"),
    ("STR_MSG_ATTENDANCENEW02", "신규 유저는 매일 특별 보상을 받습니다", "Newcomers get a special reward daily"),
    ("STR_ATTENDANCENEW02", "신규 출석 체크", "Newcomer attendance"),
    ("STR_MSG_ATTENDANCENEW03", "복귀 유저는 매일 특별 보상을 받습니다", "Returning players get a special reward daily"),
    ("STR_ATTENDANCENEW03", "복귀 출석 체크", "Return attendance"),
    ("STR_MSG_TRIALTOWER00", "시련의 탑을 한 층씩 올라 보상을 받으세요", "Climb the trial tower floor by floor for rewards"),
    ("STR_GUILD81", "길드원과 함께 길드를 키우세요", "Grow the guild with its members"),
    ("STR_GUILD45", "길드 안내", "Guild guide"),
    ("STR_GUILD80", "길드 기부로 길드 레벨을 올립니다", "Donations raise the guild's level"),
    ("STR_CHAIN_05", "체인 스킬은 여러 영웅이 이어서 씁니다", "Chain skills pass from hero to hero"),
    ("STR_CHAIN_04", "체인 스킬", "Chain skill"),
    ("STR_SUBSCRIBE_MSG01", "정기 상품은 매일 보상을 드립니다", "A subscription gives a reward every day"),
    ("STR_SUBSCRIBE_MSG00", "정기 상품", "Subscription"),
    ("STR_HEROBUYBT00", "구매", "Buy"),
    ("HT_MESSAGE_8_3", "닫기", "Close"),
    ("STR_MSG_GUILD46", "길드 출석으로 보상을 받으세요", "Attend the guild for rewards"),
    ("STR_MSG_GUILD47", "길드 기부로 보상을 받으세요", "Donate to the guild for rewards"),
    ("STR_GUILDRAID_MSG03", "길드원과 함께 길드 레이드 보스를 물리치세요", "Beat the guild raid boss with your guild"),
    ("STR_GUILD72", "길드 레이드", "Guild raid"),
    ("STR_REFRESHSTORE_04", "갱신 상점의 상품은 때마다 바뀝니다", "The refresh store's goods change over time"),
    ("STR_REFRESHSTORE_03", "갱신 상점", "Refresh store"),
    ("STR_DefenseDungeon_05", "몰려오는 적을 막아 내세요", "Hold off the coming waves"),
    ("STR_DefenseDungeon_04", "방어 던전", "Defense dungeon"),
    ("STR_GRADE0015", "영웅의 등급이 높을수록 강합니다", "Higher grades are stronger"),
    ("STR_GRADE0014", "등급", "Grade"),
    ("STR_Mission028", "기사 미션을 깨고 보상을 받으세요", "Clear knight missions for rewards"),
    ("STR_Mission026", "기사 미션", "Knight missions"),
    ("STR_Mission029", "길드 미션을 깨고 보상을 받으세요", "Clear guild missions for rewards"),
    ("STR_Mission027", "길드 미션", "Guild missions"),
    ("STR_EVENT_ATTENDANCE01", "이벤트 기간에 출석하면 보상을 받습니다", "Attend during the event for rewards"),
    ("STR_EVENT_ATTENDANCE00", "이벤트 출석", "Event attendance"),
    ("STR_SOUL19", "소울 스크롤에 아이템을 끼워 능력을 올리세요", "Socket items in a soul scroll to raise stats"),
    ("STR_SOUL18", "소울 스크롤", "Soul scroll"),
    ("STR_SOUL22", "스테이지 종류마다 소울 스크롤이 따로 있습니다", "Each stage type has its own soul scroll"),
    ("STR_SOUL21", "소울 스크롤 안내", "Soul scroll guide"),
    ("STR_RAID_STRING05", "실시간으로 다른 유저와 레이드를 합니다", "Raid live with other players"),
    ("STR_RAID_STRING04", "실시간 레이드", "Live raid"),
    ("STR_ITEM_22_4", "카드", "Cards"),
    ("STR_LODING_33_1", "등급순", "By grade"),
    ("STR_MSG_UNITINVEN_11", "획득순", "By date"),
    ("STR_PIECE_05", "개수순", "By count"),
    ("STR_SALE", "판매", "Sell"),
    ("HT_ITEM_4_31", "분해", "Dismantle"),
    ("STR__INVEN03", "분해 중", "Dismantling"),
    ("STR_ITEMBREAK_04", "취소", "Cancel"),
    ("STR_ITEMBREAK_03", "분해", "Dismantle"),
    ("STR_ITEMBREAK_01", "분해 개수", "To dismantle"),
    ("STR_MSG_UNITINVEN_16", "취소", "Cancel"),
    ("STR_MSG_UNITINVEN_15", "판매", "Sell"),
    ("STR__INVEN00", "판매 중", "Selling"),
    ("STR_MSG_INVEN_00", "판매 개수", "To sell"),
    ("STR_MSG_INVEN_01", "판매 가격", "Price"),
    ("STR_MSG_MAKING", "제작", "Make"),
    ("STR_CHANGEATTRIBUTE03", "속성 교환", "Element exchange"),
    ("STR_WEAPON", "무기", "Weapon"),
    ("STR_ARMOR", "방어구", "Armor"),
    ("STR_NECKLACE", "목걸이", "Necklace"),
    ("STR_RING", "반지", "Ring"),
    ("STR_ITUPGRADE_22_00", "강화할 아이템이 없습니다", "No item to upgrade"),
    ("STR_MENU_UNITSALE", "판매", "Sell"),
    ("STR_MENU_UNITUPGRADE", "등급업", "Upgrade"),
    ("STR_MENU_UNITEVOLUTION", "진화", "Evolve"),
    ("STR_PET35", "펫을 선택하세요", "Choose a pet"),
    ("STR_AROUSAL07", "각성할 영웅을 선택하세요", "Choose a hero to awaken"),
    ("STR_MSG_UNITUPGRADE_06", "등급업할 영웅을 선택하세요", "Choose a hero to upgrade"),
    ("STR_PET33", "계승할 펫을 선택하세요", "Choose a pet to succeed"),
    ("STR_SUCCESSION_03", "계승할 영웅을 선택하세요", "Choose a hero to succeed"),
    ("STR_PET32", "초월할 펫을 선택하세요", "Choose a pet to transcend"),
    ("STR_TRANSCENDENCE_03", "초월할 영웅을 선택하세요", "Choose a hero to transcend"),
    ("STR_ITEM_22_8", "영웅을 선택하세요", "Choose a hero"),
    ("STR_SUCCESSION_11", "재료 영웅을 선택하세요", "Choose a material hero"),
    ("STR_ITMAKE_24_1", "제작할 아이템이 없습니다", "Nothing to make"),
    ("STR_LODING_33_4", "제작 방법", "How to make"),
    ("STR_MSG_WARNING", "주의", "Warning"),
    ("STR_MSG_WARNINGUNITEQUIP", "장비를 장착한 영웅이 들어 있습니다", "It holds a hero with equipment on"),
    ("STR_MSG_WARNINGUNITMAGIC", "매직 등급 이상의 영웅이나 아이템이 들어 있습니다", "It holds a hero or item of Magic grade or higher"),
    ("STR_MSG_LACKITEM", "재료가 부족합니다", "Not enough materials"),
    ("STR_EXTRACTION_12", "추출 결과", "Extraction result"),
    ("STR_MESSAGE_79", "획득했습니다", "Obtained"),
    ("STR_ITUPGRADE_21_3", "강화 재료를 선택하세요", "Choose upgrade materials"),
    ("STR_ITUPGRADE_21_16", "강화할 아이템을 선택하세요", "Choose an item to upgrade"),
    ("STR_ITUPGRADE_21_8", "강화 비용", "Upgrade cost"),
    ("STR_ITUPGRADE_21_19", "등급 강화", "Grade upgrade"),
    ("STR_MAX", "최대", "Max"),
    ("STR_MIN", "최소", "Min"),
    ("STR_ITUPGRADE_21_18", "강 추가 옵션", " upgrade option"),
    ("STR_LABYRINTH02", "불의 미궁", "Labyrinth of fire"),
    ("STR_LABYRINTH05", "물의 미궁", "Labyrinth of water"),
    ("STR_LABYRINTH01", "나무의 미궁", "Labyrinth of trees"),
    ("STR_LABYRINTH04", "철의 미궁", "Labyrinth of iron"),
    ("STR_LABYRINTH03", "대지의 미궁", "Labyrinth of earth"),
    ("STR_LABYRINTH07", "불 속성 영웅이 강해집니다", "Fire heroes grow stronger"),
    ("STR_LABYRINTH10", "물 속성 영웅이 강해집니다", "Water heroes grow stronger"),
    ("STR_LABYRINTH06", "나무 속성 영웅이 강해집니다", "Tree heroes grow stronger"),
    ("STR_LABYRINTH08", "대지 속성 영웅이 강해집니다", "Earth heroes grow stronger"),
    ("STR_LABYRINTH09", "철 속성 영웅이 강해집니다", "Iron heroes grow stronger"),
    ("STR_MENU_PRESENT", "선물", "Gifts"),
    ("STR_MENU_BATTLE", "전투", "Battle"),
    ("STR_MESSAGE_66", "아직 열리지 않았습니다", "Not open yet"),
    ("STR_Mission020", "보상 받기", "Take reward"),
    ("STR_Mission019", "페이지 보상", "Page reward"),
    ("STR_Mission000", "기사 미션", "Knight missions"),
    ("STR_Mission023", "완료", "Done"),
    ("STR_Mission022", "진행 전", "Not started"),
    ("STR_MESSAGE_28_01", "점검이 곧 시작됩니다", "Maintenance starts soon"),
    ("STR_MESSAGE_28_02", "{0}분 후 점검이 시작됩니다", "Maintenance in {0} min"),
    ("STR_MESSAGE_28_03", "점검이 시작됩니다", "Maintenance is starting"),
    ("STR_MSG_GUILD22", "길드장을 넘기시겠습니까?", "Hand over the guild master?"),
    ("STR_MSG_GUILD67", "길드 관리", "Guild management"),
    ("STR_MSG_GUILD69", "길드원을 부길드장으로 임명하시겠습니까?", "Make this member vice master?"),
    ("STR_MSG_GUILD71", "부길드장을 더 임명할 수 없습니다", "No more vice masters can be named"),
    ("STR_MSG_GUILD70", "일반 길드원으로 바꾸시겠습니까?", "Make this member a plain member?"),
    ("HT_OPTION_9_12", "알림", "Notice"),
    ("STR_MSG_PACKAGE02", "패키지 창을 닫으시겠습니까?", "Close the package window?"),
    ("STR_MSG_PACKAGE01", "패키지를 구매하시겠습니까?", "Buy the package?"),
    ("STR_DefenseDungeon_02", "스킬 사용", "Use skill"),
    ("STR_Stage_Condition00", "입장 조건", "Entry condition"),
    ("STR_MESSAGE_56", "입장할 수 없습니다", "You cannot enter"),
    ("STR_MESSAGE_57", "입장 조건을 확인하세요", "Check the entry condition"),
    ("STR_GUILDRAIDINFO07", "월", "Mon"),
    ("STR_GUILDRAIDINFO08", "화", "Tue"),
    ("STR_GUILDRAIDINFO09", "수", "Wed"),
    ("STR_GUILDRAIDINFO10", "목", "Thu"),
    ("STR_GUILDRAIDINFO11", "금", "Fri"),
    ("STR_GUILDRAIDINFO12", "토", "Sat"),
    ("STR_GUILDRAIDINFO13", "일", "Sun"),
    ("STR_GUILDRAIDINFO00", "일요일 길드 레이드", "Sunday's guild raid"),
    ("STR_GUILDRAIDINFO01", "월요일 길드 레이드", "Monday's guild raid"),
    ("STR_GUILDRAIDINFO02", "화요일 길드 레이드", "Tuesday's guild raid"),
    ("STR_GUILDRAIDINFO03", "수요일 길드 레이드", "Wednesday's guild raid"),
    ("STR_GUILDRAIDINFO04", "목요일 길드 레이드", "Thursday's guild raid"),
    ("STR_GUILDRAIDINFO05", "금요일 길드 레이드", "Friday's guild raid"),
    ("STR_GUILDRAIDINFO06", "토요일 길드 레이드", "Saturday's guild raid"),
    ("STR_Area_ClearIF00", "모든 적 처치", "Defeat every foe"),
    ("STR_Area_ClearIF01", "보스 처치", "Defeat the boss"),
    ("STR_Area_ClearIF02", "제한 시간 안에 처치", "Defeat them in time"),
    ("STR_Area_ClearIF03", "버티기", "Survive"),
    ("STR_Area_ClearIF04", "지키기", "Protect"),
    ("STR_Area_ClearIF05", "목표 처치", "Defeat the target"),
    ("STR_Area_ClearIF06", "탈출", "Escape"),
    ("STR_Area_ClearIF07", "아군 생존", "Keep allies alive"),
    ("STR_MENU_LEADER", "리더 선택", "Choose leader"),
    ("STR_MENU_AUTO", "자동 편성", "Auto"),
    ("STR_MSG_UNITINVEN_00", "파티", "Party"),
    ("STR_MSG_UNITINVEN_01", "후열", "Back row"),
    ("STR_MSG_UNITINVEN_02", "전열", "Front row"),
    ("STR_MSG_UNITINVEN_03", "리더", "Leader"),
    ("STR_MSG_UNITINVEN_08", "영웅", "Heroes"),
    ("STR_MSG_UNITINVEN_09", "등급순", "By grade"),
    ("STR_MSG_UNITINVEN_10", "레벨순", "By level"),
    ("STR_MSG_UNITINVEN_12", "판매", "Sell"),
    ("STR_MSG_UNITINVEN_13", "취소", "Cancel"),
    ("STR_MSG_UNITINVEN_14", "적용", "Apply"),
    ("STR__INVEN02", "파티 편집 중", "Editing the party"),
    ("STR_EXTRACTION_00", "추출", "Extract"),
    ("STR_EXTRACTION_01", "추출", "Extract"),
    ("STR_EXTRACTION_02", "취소", "Cancel"),
    ("STR__INVEN01", "추출 중", "Extracting"),
    ("STR_CHOICENUMBER", "선택 수", "Chosen"),
    ("STR_EXTRACTION_04", "추출 포인트", "Extract points"),
    ("HT_FRIEND_7_26", "함께 싸울 친구를 선택하세요", "Choose a friend to fight beside you"),
    ("STR_Area_Clear00", "지역 클리어 조건", "Area clear condition"),
    ("STR_PET20", "판매", "Sell"),
    ("STR_PET21", "추출", "Extract"),
    ("STR_MSG_PARTY_00", "리더로 삼을 영웅을 선택하세요", "Choose the leader"),
    ("STR_MSG_PARTYFRIEND_01", "친구의 리더와 함께 싸웁니다", "You fight beside a friend's leader"),
    ("STR_TITLE_27", "전투 준비", "Battle prep"),
    ("HT_FRIEND_7_22", "친구", "Friend"),
    ("HT_FRIEND_7_25", "탐험 중", "Out exploring"),
    ("HT_FRIEND_7_20", "선택됨", "Chosen"),
    ("STR_EVENTMSG00", "이벤트", "Event"),
    ("STR_EVENTMSG01", "이벤트 기간이 아닙니다", "The event is not on"),
    ("STR_EVENT00", "이벤트 1", "Event 1"),
    ("STR_EVENT01", "이벤트 2", "Event 2"),
    ("STR_EVENT02", "이벤트 3", "Event 3"),
    ("STR_LvUpPack_00", "레벨업 패키지", "Level-up pack"),
    ("STR_LvUpPack_01", "레벨업 보상", "Level-up rewards"),
    ("STR_BUTTON_BUY_00", "구매", "Buy"),
    ("STR_MESSAGE_27_20", "보상 획득", "Rewards"),
    ("STR_QUEST_01", "보상 받기", "Take reward"),
    ("STR_RAID_BATTLE_LOBBY01", "다른 유저를 기다리는 중", "Waiting for other players"),
    ("STR_RAID_STRING02", "참가 인원", "Players"),
    ("STR_RAID_STAGE03", "도전 횟수 {0} / {1}", "Tries {0} / {1}"),
    ("STR_RAID_STAGE00", "처치 점수 {0}", "Clear points {0}"),
    ("STR_RAID_STAGE01", "보상", "Rewards"),
    ("STR_RAID_STAGE02", "첫 클리어 보상", "First clear reward"),
    ("STR_Item_Tap05", "장착 전", "Before"),
    ("STR_Item_Tap06", "장착 후", "After"),
    ("STR_Item_Tap01", "기본", "Standard"),
    ("STR_Item_Tap02", "골드", "Gold"),
    ("STR_Item_Tap03", "아이템", "Item"),
    ("STR_Item_Tap04", "경험치", "Experience"),
    ("STR_EQUIPOPTION", "옵션 초기화", "Reset options"),
    ("STR_EQUIPOPTION06", "초기화권이 사용됩니다", "A reset ticket is used"),
    ("STR_MENU_OPTION", "옵션 ", "Option "),
    ("STR_EQUIPOPTION09", "(잠김)", "(locked)"),
    ("STR_CARDTOOLTIP_03", "강화", "Upgrade"),
    ("STR_SetItem01", "세트 효과 없음", "No set effect"),
    ("STR_SetItem00", "세트 ", "Set "),
    ("STR_GUILDWAR13", "승리", "Victory"),
    ("STR_BA_RANKRESULT", "순위 변동", "Rank change"),
    ("STR_END_00", "다음 층", "Next floor"),
    ("STR_SECOND", "초", "s"),
    ("m_ulGuildCoid", "길드 코인", "Guild coins"),
    ("STR_HINTHEROARENA02", "영웅 아레나 결과", "Hero arena result"),
    ("STR_BATTLEINFO_RECORD", "전투 기록", "Battle record"),
    ("STR_AGAIN", "다시 하기", "Retry"),
    ("STR_REAREA", "지역 선택", "Choose area"),
    ("STR_Revival01", "부활", "Revive"),
    ("STR_DefenseDungeon_01", "방어 던전", "Defense dungeon"),
    ("STR_NEXT", "다음", "Next"),
    ("STR_LABYRINTH12", "미궁으로", "To labyrinth"),
    ("STR_DC_01", "골드 받기", "Take gold"),
    ("STR_BESTRECORD_2", "새 최고 기록", "New best record"),
    ("STR_DC_05", "기록", "Record"),
    ("STR_STATISTICS00", "통계", "Statistics"),
    ("STR_MESSAGE_70", "최대 보상", "Max reward"),
    ("STR_GUILDRAID05", "길드 레이드 기록", "Guild raid record"),
    ("STR_EXTRACTION_09", "추출 결과", "Extraction result"),
    ("STR_STAGEINFO_03", "빠른 전투 결과", "Quick battle result"),
    ("STR_STAGEINFO_05", "획득 경험치", "Experience gained"),
    ("STR_STAGEINFO_02", "빠른 전투 5회", "Quick battle x5"),
    ("STR_STAGEINFO_01", "빠른 전투", "Quick battle"),
    ("STR_STAGEINFO_04", "{0}회차", "Run {0}"),
    ("STR_PET06", "펫 선택", "Choose a pet"),
    ("STR_RAID_SELECT02", "보스를 물리치고 보상을 받으세요", "Beat the boss for rewards"),
    ("STR_RAID_SELECT05", "다른 유저와 함께 싸웁니다", "Fight with other players"),
    ("STR_RAID_SELECT01", "레이드", "Raid"),
    ("STR_RAID_SELECT03", "실시간 레이드", "Live raid"),
    ("STR_RAID_SELECT04", "입장", "Enter"),
    ("STR_SOUL_STONE_01", "소울 스톤 합성", "Soul stone mix"),
    ("STR_SOUL_STONE_02", "소울 스톤을 선택하세요", "Choose soul stones"),
    ("HT_FRIEND_7_28", "입장", "Enter"),
    ("STR_SUBSCRIBE_MSG02", "정기 상품 안내", "About subscriptions"),
    ("STR_SUBSCRIBE_MSG03", "구매한 날부터 매일 보상을 받습니다", "A reward every day from the day of purchase"),
    ("STR_MENU_ITEM", "아이템", "Items"),
    ("STR_FREE DRAW_00", "무료 뽑기", "Free draw"),
    ("STR_PACKAGE02", "{0}일 남음", "{0} days left"),
    ("STR_PACKAGE03", "{0}시간 남음", "{0} h left"),
    ("STR_PACKAGE04", "{0}분 남음", "{0} min left"),
    ("STR_MESSAGE_27_26", "접속 중", "Online"),
    ("STR_MESSAGE_27_27", "일 전", " days ago"),
    ("STR_MESSAGE_27_28", "시간 전", " h ago"),
    ("STR_MESSAGE_27_29", "분 전", " min ago"),
    ("STR_MSG_GIFT_07", "선물할 친구 선택", "Choose a friend for the gift"),
    ("STR_FRIEND_31_4", "선물을 보낼 친구를 선택하세요", "Choose who gets the gift"),
    ("STR_CONNECT_REWARD_06", "받기", "Take"),
    ("STR_MESSAGE_34", "전투 정보", "Battle info"),
    ("STR_PET16", "펫 진화", "Pet evolution"),
    ("STR_AROUSAL00", "각성", "Awakening"),
    ("STR_TITLE_11", "진화", "Evolution"),
    ("STR_ENHANCE00", "강화", "Enchant"),
    ("STR_PET02", "펫 등급업", "Pet upgrade"),
    ("STR_TITLE_12", "등급업", "Upgrade"),
    ("STR_TITLE_30", "영웅 정보", "Hero info"),
    ("STR_PET00", "펫", "Pets"),
    ("STR_TITLE_16", "아이템 판매", "Sell items"),
    ("STR_TITLE_02", "인벤토리", "Inventory"),
    ("STR_TITLE_28", "파티", "Party"),
    ("STR_TITLE_29", "영웅 판매", "Sell heroes"),
    ("STR_TITLE_01", "파티 편성", "Edit party"),
    ("STR_GUILD08", "길드 관리", "Guild management"),
    ("STR_GUILDSTORE00", "길드 상점", "Guild store"),
    ("STR_GUILD44", "길드 스킬", "Guild skills"),
    ("STR_GUILD71", "길드전", "Guild war"),
    ("STR_TITLE_25", "유저 정보", "User info"),
    ("STR_EVENTDG_TITEL00", "이벤트 던전", "Event dungeon"),
    ("STR_PET22", "펫 계승", "Pet succession"),
    ("STR_SUCCESSION_08", "계승", "Succession"),
    ("STR_PET09", "펫 초월", "Pet transcendence"),
    ("STR_TRANSCENDENCE_07", "초월", "Transcendence"),
    ("STR_KANABAN_1", "카나반", "Kanavan"),
    ("STR_SERDIN_1", "세르딘", "Serdin"),
    ("STR_MESSAGE_29", "남은 도전 횟수", "Tries left"),
    ("STR_TRIALTOWER00", "매일 초기화됩니다", "Resets daily"),
    ("STR_TRIALTOWER02", "일반 모드", "Normal mode"),
    ("STR_TRIALTOWER03", "어려움 모드", "Hard mode"),
    ("STR_PET12", "결과 펫", "Resulting pet"),
    ("STR_PET30", "결과 펫", "Resulting pet"),
    ("STR_PET31", "진화 비용", "Evolution cost"),
    ("STR_AROUSAL02", "각성 결과", "Awakening result"),
    ("STR_AROUSAL03", "각성 비용", "Awakening cost"),
    ("STR_MSG_EVOLUTION_01", "진화 결과", "Evolution result"),
    ("STR_MSG_EVOLUTION_02", "진화 비용", "Evolution cost"),
    ("STR_MSG_EVOLUTION_03", "진화", "Evolve"),
    ("STR_EARTHATTRIBUTE", "대지 속성", "Earth"),
    ("STR_FIREATTRIBUTE", "불 속성", "Fire"),
    ("STR_IRONATTRIBUTE", "철 속성", "Iron"),
    ("STR_TREEATTRIBUTE", "나무 속성", "Tree"),
    ("STR_WATERATTRIBUTE", "물 속성", "Water"),
    ("STR_LODING_33_5", "전사", "Warrior"),
    ("STR_LODING_33_7", "궁수", "Archer"),
    ("STR_LODING_33_8", "마법사", "Mage"),
    ("STR_LODING_33_9", "기타", "Other"),
    ("STR_CHAIN_02", "효과", "Effect"),
    ("STR_CHAIN_03", "조건", "Condition"),
    ("STR_SKILL", "스킬", "Skills"),
    ("STR_MSG_UNITINVEN_17", "능력치", "Stats"),
    ("STR_STORY", "이야기", "Story"),
    ("STR_CHAIN_00", "체인", "Chain"),
    ("STR_STRENGTH", "힘", "Strength"),
    ("STR_DEXTERITY", "민첩", "Dexterity"),
    ("STR_INTELLIGENCE", "지능", "Intelligence"),
    ("STR_ATTACK", "공격력", "Attack"),
    ("STR_AP", "마법 공격력", "Magic attack"),
    ("STR_PHYDEFENCE", "물리 방어력", "Defense"),
    ("STR_MAGDEFENCE", "마법 방어력", "Magic defense"),
    ("STR_HEALTH", "체력", "Health"),
    ("STR_ATKDIST", "사거리", "Range"),
    ("STR_ATTACKSPEED", "공격 속도", "Attack speed"),
    ("STR_HITRATE", "명중률", "Hit rate"),
    ("STR_DODGERATE", "회피율", "Dodge rate"),
    ("STR_CRITICALRATE", "치명타율", "Critical rate"),
    ("STR_TRANSCENDENCE_05", "초월 결과", "Transcendence result"),
    ("STR_TRANSCENDENCE_04", "초월 비용", "Transcendence cost"),
    ("STR_PET10", "초월 비용", "Transcendence cost"),
    ("STR_MSG_UNITUPGRADE_01", "등급업", "Upgrade"),
    ("STR_MSG_UNITUPGRADE_02", "취소", "Cancel"),
    ("STR_MSG_UNITUPGRADE_03", "등급업 비용", "Upgrade cost"),
    ("STR_PET03", "펫 등급업", "Pet upgrade"),
    ("STR_MSG_UNITUPGRADE_00", "영웅 등급업", "Hero upgrade"),
    ("STR_COMMENT_00", "한마디를 입력하세요", "Write a comment"),
    ("STR_LeaderHero", "리더 영웅", "Leader hero"),
    ("STR_GUILD26", "추방", "Remove"),
    ("STR_MSG_GUILD68", "직위 변경", "Change rank"),
    ("STR_NVIP08", "VIP 혜택", "VIP benefits"),
    ("STR_MSG_WANTED00", "현상 수배", "Wanted"),
    ("STR_MSG_WANTED02", "권장 전투력 {0}", "Recommended power {0}"),
    ("STR_WANTED_CHALLENGE", "도전하기", "Challenge"),
    ("STR_WANTED_AROUSAL", "각성", "Awaken"),
    ("STR_MSG_STAGEINFO_00", "빠른 전투 티켓이 부족합니다", "Not enough quick battle tickets"),
    ("STR_MSG_STAGEINFO_01", "별 3개로 클리어한 스테이지만 빠른 전투를 할 수 있습니다", "Quick battle needs a three-star clear"),
    ("STR_Area00000", "나무 속성 강화 지역", "Tree heroes are stronger here"),
    ("STR_Area00001", "불 속성 강화 지역", "Fire heroes are stronger here"),
    ("STR_Area00002", "대지 속성 강화 지역", "Earth heroes are stronger here"),
    ("STR_Area00003", "철 속성 강화 지역", "Iron heroes are stronger here"),
    ("STR_Area00004", "물 속성 강화 지역", "Water heroes are stronger here"),
    ("STR_Area00005", "몬스터 강화 지역", "Monsters are stronger here"),
    ("STR_Area00006", "분지 지역", "Basin area"),
    ("STR_Area_Clear03", "보상 받음", "Gift taken"),
    ("STR_DIFFICULTY_00", "일반", "Normal"),
    ("STR_DIFFICULTY_01", "영웅", "Hero"),
    ("STR_DIFFICULTY_02", "전설", "Legend"),
    ("STR_MSG_DIFFICULTY_00", "아직 열리지 않은 난이도입니다", "This difficulty is not open yet"),
    ("STR_MSG_DIFFICULTY_01", "이전 난이도를 먼저 클리어하세요", "Clear the easier difficulty first"),
    ("HT_FRIEND_7_14", "이름을 확인해 주세요", "Check the name"),
    ("STR_FRIEND_31_7", "자기 자신은 찾을 수 없습니다", "You cannot look up yourself"),
    ("STR_FRIEND_31_5", "친구 신청을 보냈습니다", "Friend request sent"),
    ("STR_FRIEND_31_9", "이미 친구 신청을 보냈습니다", "You already sent a request"),
    ("STR_MSG_FRIEND_00", "이미 친구 신청을 받았습니다", "They already sent you a request"),
    ("HT_FRIEND_7_5", "친구 목록이 가득 찼습니다", "Your friend list is full"),
    ("STR_CHATTING02", "친구 신청을 보냈습니다", "Friend request sent"),
    ("STR_FRIEND_31_8", "친구 신청이 왔습니다", "You have a friend request"),
    ("STR_MESSAGE_2", "쪽지를 보냈습니다", "Note sent"),
    ("STR_FRIEND_31_1", "{0}님을 친구에서 삭제하시겠습니까?", "Delete {0} from your friends?"),
    ("STR_MESSAGE_10", "30자까지 쓸 수 있습니다", "Up to 30 characters"),
    ("STR_MESSAGE_1", "{0}님이 신청을 거절했습니다", "{0} turned down your request"),
    ("STR_MSG_GIFT_00", "선물을 받았습니다", "You received a gift"),
    ("STR_MSG_ERRUCARD", "카드 슬롯이 부족합니다", "Not enough card slots"),
    ("STR_PIECE_03", "조각 보관함이 가득 찼습니다", "The piece bag is full"),
    ("STR_MSG_TIMEGIFT00", "기간이 지난 선물입니다", "The gift has expired"),
    ("STR_MESSAGE_27_11", "아이템 슬롯이 부족합니다", "Not enough item slots"),
    ("STR_MSG_GIFT_08", "선물 받기", "Receive gift"),
    ("STR_MSG_GIFT_03", "골드 {0}을(를) 받았습니다", "Received {0} gold"),
    ("STR_MSG_GIFT_02", "젬 {0}개를 받았습니다", "Received {0} gems"),
    ("STR_MSG_GIFT_06", "영웅 코인 {0}개를 받았습니다", "Received {0} hero coins"),
    ("STR_MSG_GIFT_04", "GP {0}을(를) 받았습니다", "Received {0} GP"),
    ("STR_MSG_GIFT_05", "AP {0}을(를) 받았습니다", "Received {0} AP"),
    ("STR_MSG_GIFT_09", "길드 코인 {0}개를 받았습니다", "Received {0} guild coins"),
    ("STR_MSG_GUILD21", "길드원이 남아 있으면 길드장은 탈퇴할 수 없습니다", "A master cannot leave while members remain"),
    ("STR_MSG_GUILD34", "길드에 가입했습니다", "You joined the guild"),
    ("STR_MSG_GUILD35", "길드에서 추방되었습니다", "You were removed from the guild"),
    ("STR_MSG_GUILD36", "길드가 해산되었습니다", "The guild was disbanded"),
    ("STR_MSG_GUILD55", "어제 출석 {0}단계 보상을 받았습니다", "Took yesterday's tier {0} attendance reward"),
    ("STR_MSG_GUILD52", "골드 50000을 기부했습니다", "Donated 50000 gold"),
    ("STR_MSG_GUILD53", "골드 100000을 기부했습니다", "Donated 100000 gold"),
    ("STR_MSG_GUILD54", "젬 150을 기부했습니다", "Donated 150 gems"),
    ("STR_MSG_GUILD63", "길드 레벨이 올랐습니다", "The guild leveled up"),
    ("STR_GUILDWAR_MSG09", "길드전 기간이 아닙니다", "The guild war is not on"),
    ("STR_MSG_GUILD30", "이미 가입 신청한 길드가 있습니다", "You have already applied to a guild"),
    ("STR_MSG_GUILD28", "사용할 수 없는 길드 이름입니다", "That guild name cannot be used"),
    ("STR_MSG_GUILD43", "레벨 10부터 길드를 만들 수 있습니다", "You can found a guild from level 10"),
    ("STR_MSG_GUILD42", "골드가 부족합니다 (100,000 필요)", "Not enough gold (100,000 needed)"),
    ("STR_MSG_GUILD31", "권한이 없습니다", "You do not have the rights"),
    ("STR_MSG_GUILD39", "가입을 받을 수 없습니다", "The member cannot be accepted"),
    ("STR_GUILDWAR_MSG11", "길드전 신청이 끝났습니다", "Guild war entry is closed"),
    ("STR_MSG_GUILD19", "마지막 길드원입니다. 탈퇴하면 길드가 해산됩니다", "You are the last member: leaving disbands the guild"),
    ("STR_MSG_GUILD40", "길드를 탈퇴하시겠습니까?", "Leave the guild?"),
    ("STR_MSG_GUILD25", "길드 공지를 입력하세요", "Enter the guild notice"),
    ("STR_MSG_GUILD24", "길드 소개를 입력하세요", "Enter the guild intro"),
    ("STR_GUILDWAR_MSG10", "길드전 중에는 할 수 없습니다", "Not during a guild war"),
    ("STR_MSG_GUILD56", "기부할 재화가 부족합니다", "Not enough to donate"),
    ("STR_MSG_GUILD50", "오늘은 이미 기부했습니다", "You already donated today"),
    ("STR_MSG_GUILD51", "보상을 받을 수 없습니다", "You cannot take the reward"),
    ("STR_MSG_GUILD49", "이미 보상을 받았습니다", "Reward already taken"),
    ("STR_MSG_GUILD48", "오늘은 이미 출석했습니다", "You already attended today"),
    ("STR_GUILDWAR_MSG01", "이미 길드전을 신청했습니다", "Already applied for the guild war"),
    ("STR_GUILD79", "길드원이 부족합니다", "Not enough members"),
    ("STR_MSG_GUILD64", "초기화할 스킬이 없습니다", "No skill to reset"),
    ("STR_MSG_GUILD59", "길드 점수가 부족합니다", "Not enough guild points"),
    ("STR_GUILD67", "스킬 초기화", "Reset skills"),
    ("STR_MSG_GUILD57", "길드 점수 {0}으로 길드 스킬을 초기화하시겠습니까?", "Reset the guild skills for {0} guild points?"),
    ("STR_MSG_GUILD58", "스킬 포인트가 부족합니다", "Not enough skill points"),
    ("STR_GUILD76", "길드 레벨보다 높일 수 없습니다", "It cannot go above the guild level"),
    ("STR_MSG_GUILD60", "길드 경험치가 부족합니다", "Not enough guild exp"),
    ("STR_MESSAGE_27_35", "젬이 부족합니다", "Not enough gems"),
    ("STR_GUILD84", "길드전 시간이 아닙니다", "It is not guild war time"),
    ("STR_GUILD78", "길드전 파티에 영웅이 없습니다", "The guild war party has no hero"),
    ("STR_GUILDWAR_MSG04", "이미 공격한 상대입니다", "Already attacked"),
    ("STR_GUILDWAR_MSG13", "공격 횟수가 없습니다", "No attacks left"),
    ("STR_GUILDWAR_MSG015", "받을 보상이 없습니다", "No reward to take"),
    ("STR_GUILDWAR_MSG016", "이미 보상을 받았습니다", "Reward already taken"),
    ("STR_GUILDRAID_MSG05", "받을 보상이 없습니다", "No reward to take"),
    ("STR_GUILD82", "길드 명예가 부족합니다", "Not enough guild honour"),
    ("STR_MSG_GUILD44", "{0} 길드를 만들었습니다", "You founded {0}"),
    ("STR_MSG_GUILD41", "{0} 길드에 접속했습니다", "Connected to {0}"),
    ("STR_MSG_GUILD37", "이 길드에 가입할 수 없습니다", "You cannot join this guild"),
    ("STR_MSG_GUILD45", "길드 인원이 가득 찼습니다", "The guild is full"),
    ("STR_MSG_GUILD61", "{0}일 뒤에 다시 가입할 수 있습니다", "You can join again in {0} days"),
    ("HT_ITEM_4_1", "장착할 수 있습니다", "Can be equipped"),
    ("HT_ITEM_4_2", "장착할 수 없습니다", "Cannot be equipped"),
    ("HT_UNIT_3_9", "전사", "Warrior"),
    ("HT_UNIT_3_10", "궁수", "Archer"),
    ("HT_UNIT_3_11", "마법사", "Mage"),
    ("HT_UNIT_3_12", "재료 영웅의 장비는 가방으로 돌아갑니다", "A material hero's equipment goes back to the bag"),
    ("STR_ADDCARDSLOT2", "{0} 젬으로 카드 슬롯을 늘리시겠습니까?", "Add card slots for {0} gems?"),
    ("STR_GOBUY", "구매하기", "Buy"),
    ("STR_MSG_CHANGEATTRIBUTE00", "교환할 에센스가 부족합니다", "Not enough essence to exchange"),
    ("STR_MSG_ChangeAttribute00", "교환할 수 없습니다", "Cannot exchange"),
    ("STR_MSG_ITEMBREAK_00", "분해하시겠습니까?", "Dismantle?"),
    ("STR_ITEMBREAK_00", "분해 결과", "Dismantle result"),
    ("STR_ADDSLOT_29_3", "아이템 슬롯이 최대입니다", "Item slots are at the maximum"),
    ("STR_ADDITEMSLOT", "{0} 젬으로 아이템 슬롯을 늘리시겠습니까?", "Add item slots for {0} gems?"),
    ("STR_ADDITEMSLOT_1", "슬롯 추가", "Add slots"),
    ("STR_PET44", "펫 슬롯이 최대입니다", "Pet slots are at the maximum"),
    ("STR_ADDSLOT_29_1", "유닛 슬롯이 최대입니다", "Unit slots are at the maximum"),
    ("STR_ADDUNITSLOT", "{0} 젬으로 유닛 슬롯을 늘리시겠습니까?", "Add unit slots for {0} gems?"),
    ("STR_ADDSLOT_29_2", "카드 슬롯이 최대입니다", "Card slots are at the maximum"),
    ("STR_PIECE_STR00", "조각 보관함은 늘릴 수 없습니다", "The piece bag cannot be enlarged"),
    ("STR_SOUL20", "소울 스톤 슬롯이 최대입니다", "Soul stone slots are at the maximum"),
    ("STR_SOUL23", "{0} 젬으로 소울 스톤 슬롯을 늘리시겠습니까?", "Add soul stone slots for {0} gems?"),
    ("STR_EQUIPERR_18_1", "장착할 수 없는 아이템입니다", "This item cannot be equipped"),
    ("STR_MESSAGE_14", "★", "★"),
    ("STR_MSG_SELL", "판매하시겠습니까?", "Sell these?"),
    ("STR_GOLD_ENG", "골드", "gold"),
    ("STR_MSG_SELLPRICE", "판매 가격", "Price"),
    ("STR_ARRAY_GETUNIT", "획득순", "By date"),
    ("STR_ARRAY_GRADE", "등급순", "By grade"),
    ("STR_ARRAY_LEVEL", "레벨순", "By level"),
    ("STR_ARRAY_HIGHATTACK", "공격력순", "By attack"),
    ("STR_ARRAY_HIGHDEFENCE", "방어력순", "By defense"),
    ("STR_ARRAY_HIGHHP", "체력순", "By health"),
    ("STR_ARRAY_ATTRIBUTE", "속성순", "By element"),
    ("STR_ARRAY_FAVOURITE", "즐겨찾기순", "Favorites first"),
    ("STR_ARRAY_TYPE", "종류순", "By type"),
    ("STR_MSG_ERRUPGRADEUNIT", "등급업할 수 없는 영웅입니다", "This hero cannot be upgraded"),
    ("STR_MSG_WARNINGUNITFAVOURITE", "즐겨찾기한 영웅이 들어 있습니다", "It holds a favorite hero"),
    ("STR_MESSAGE_78", "분해했습니다", "Dismantled"),
    ("STR_ITEMBREAK_16_1", "높은 등급의 아이템이 들어 있습니다. 분해하시겠습니까?", "It holds a high-grade item. Dismantle?"),
    ("STR_MSG_MAKINGITEM", "아이템을 제작하시겠습니까?", "Make this item?"),
    ("STR_ITUPGRADE_21_2", "강화할 아이템을 선택하세요", "Choose an item to upgrade"),
    ("STR_ITUPGRADE_21_1", "더 강화할 수 없습니다", "It cannot be upgraded further"),
    ("STR_ITUPGRADE_22_01", "강화하시겠습니까?", "Upgrade this?"),
    ("STR_GRADE0013", "더 올릴 수 없습니다", "Cannot raise it further"),
    ("STR_UNITUPGRADE_WARNING2", "재료를 더 넣을 수 없습니다", "No more materials fit"),
    ("STR_USE", "사용", "Use"),
    ("STR_MESSAGE_71", "SP 충전", "Refill SP"),
    ("STR_MSG_SHORTAGE", "부족합니다", "Not enough"),
    ("STR_MSG_SPMSG", "SP {0}을(를) {1}번 충전합니다 (젬 {2})", "Refill {0} SP x{1} ({2} gems)"),
    ("STR_MESSAGE_72", "AP 충전", "Refill AP"),
    ("STR_MSG_APMSG", "AP {0}을(를) {1}번 충전합니다 (젬 {2})", "Refill {0} AP x{1} ({2} gems)"),
    ("STR_MESSAGE_27_13", "구매할 수 없습니다", "Cannot buy"),
    ("STR_MESSAGE_84", "보상", "Reward"),
    ("STR_MESSAGE_27_14", "구매 확인", "Confirm purchase"),
    ("STR_MSG_APMSG03", "AP가 가득 찼습니다", "AP is full"),
    ("STR_MSG_APMSG01", "AP {0}을(를) 회복했습니다", "Recovered {0} AP"),
    ("STR_MSG_SPMSG03", "SP가 가득 찼습니다", "SP is full"),
    ("STR_MSG_SPMSG01", "SP {0}을(를) 회복했습니다", "Recovered {0} SP"),
    ("MSG_ACCOUNT_LOGOUT00", "로그아웃되었습니다", "You were logged out"),
    ("STR_MSG_GUILD29", "길드 이름을 확인하세요", "Check the guild name"),
    ("STR_MSG_GUILD27", "사용할 수 없는 길드 이름입니다", "That guild name cannot be used"),
    ("STR_MSG_GUILD05", "길드 자금이 부족합니다", "Not enough guild funds"),
    ("STR_GUILDWAR_MSG14", "길드전 결과가 나왔습니다", "The guild war results are in"),
    ("STR_CHECKSRTVER00", "새 버전이 있습니다. 업데이트해 주세요", "A new version is out. Please update"),
    ("STR_MSG_WARNING2", "다른 기기에서 접속했습니다", "Logged in from another device"),
    ("STR_MESSAGE_27_2", "{0}님의 쪽지", "A note from {0}"),
    ("STR_MSG_HEROCOIN00", "영웅 코인이 부족합니다", "Not enough hero coins"),
    ("STR_MSG_GUILDSTORE04", "길드 코인이 부족합니다", "Not enough guild coins"),
    ("STR_REFRESHSTORE_09", "상품 갱신", "Restock"),
    ("STR_REFRESHSTORE_10", "{0} 젬으로 상품을 갱신하시겠습니까?", "Restock for {0} gems?"),
    ("STR_REFRESHSTORE_11", "젬이 부족합니다. 젬을 사시겠습니까?", "Not enough gems. Buy gems?"),
    ("STR_REFRESHSTORE_12", "상품을 갱신했습니다", "Restocked"),
    ("STR_MSG_PARTY04", "파티에 영웅이 없습니다", "The party has no heroes"),
    ("STR_MSG_ERRUNENUM", "영웅 수가 맞지 않습니다", "Wrong number of heroes"),
    ("STR_MSG_PARTY02", "같은 영웅이 이미 파티에 있습니다", "The same hero is in the party already"),
    ("STR_GUILDWAR_MSG12", "길드전 파티를 편성하세요", "Set up a guild war party"),
    ("STR_MSG_PARTY03", "같은 영웅을 두 번 넣을 수 없습니다", "The same hero cannot go in twice"),
    ("STR_MSG_PARTY01", "이미 파티에 있는 영웅입니다", "The hero is already in the party"),
    ("STR_MSG_PARTY05", "파티를 편성할 수 없습니다", "Cannot set up the party"),
    ("STR_MESSAGE_27_15", "판매", "Sell"),
    ("STR_EXTRACTION_06", "GP가 부족합니다", "Not enough GP"),
    ("STR_MESSAGE_68", "로비로 돌아갑니다", "Back to the lobby"),
    ("STR_MESSAGE_27_30", "아이템 가방이 가득 찼습니다", "The item bag is full"),
    ("STR_MESSAGE_27_12", "장비를 장착한 영웅입니다", "This hero has equipment on"),
    ("STR_MESSAGE_27_31", "리더 영웅입니다", "This is the leader hero"),
    ("STR_MSG_TRIALTOWER02", "시련의 탑에 입장할 수 없습니다", "You cannot enter the trial tower"),
    ("STR_EXTRACTION_07", "추출하시겠습니까?", "Extract these?"),
    ("STR_EXTRACTION_11", "GP가 가득 찼습니다", "Your GP is full"),
    ("STR_EXTRACTION_05", "{0} 젬이 필요합니다", "{0} gems are needed"),
    ("STR_EXTRACTION_10", "추출", "Extract"),
    ("STR_MSG_QUEST000", "보상함이 가득 찼습니다 (최대 {0})", "The reward box is full (max {0})"),
    ("STR_MESSAGE_87", "보상을 받았습니다", "Reward taken"),
    ("STR_QUEST_07", "길드에 가입되어 있지 않습니다", "You are not in a guild"),
    ("STR_RAID_STRING07", "{0} 젬으로 도전 횟수를 초기화하시겠습니까?", "Reset the tries for {0} gems?"),
    ("STR_RAID_STRING08", "레이드가 끝났습니다", "The raid is over"),
    ("STR_MSG_INPUTVALUE", "개수를 입력하세요", "Enter a count"),
    ("STR_SOUL_STONE_03", "합성할 소울 스톤이 부족합니다", "Not enough soul stones to mix"),
    ("STR_SOUL_STONE_04", "골드가 부족합니다", "Not enough gold"),
    ("STR_MSG_HOH08", "영웅의 전당 기간이 끝났습니다", "The hall of heroes has ended"),
    ("STR_MESSAGE_30", "입장할 수 없습니다", "You cannot enter"),
    ("STR_RAID_STRING03", "레이드가 시작됩니다", "The raid begins"),
    ("STR_Revival00", "젬이 부족하여 부활할 수 없습니다", "Not enough gems to revive"),
    ("STR_Revival02", "50 젬으로 부활하시겠습니까?", "Revive for 50 gems?"),
    ("STR_MESSAGE_88", "지금은 현상 수배 시간이 아닙니다", "The wanted poster is not up at this time"),
    ("STR_STATISTICS01", "처치 수", "Kills"),
    ("STR_STATISTICS02", "준 피해", "Damage dealt"),
    ("STR_STATISTICS03", "물리 피해", "Physical damage"),
    ("STR_STATISTICS04", "마법 피해", "Magic damage"),
    ("STR_STATISTICS05", "받은 피해", "Damage taken"),
    ("STR_STATISTICS06", "회복량", "Healing"),
    ("STR_MSG_ERRUNEQUIPCARD", "카드 슬롯이 부족합니다", "Not enough card slots"),
    ("STR_MSG_ERPET", "펫 슬롯이 부족합니다", "Not enough pet slots"),
    ("STR_MESSAGE_27_7", "GP가 부족합니다", "Not enough GP"),
    ("STR_MSG_PACKAGE03", "이미 구매한 패키지입니다", "You already have this package"),
    ("STR_MESSAGE_27_5", "영웅 코인이 부족합니다", "Not enough hero coins"),
    ("STR_MESSAGE_27_33", "{0}님에게 선물하시겠습니까?", "Send the gift to {0}?"),
    ("STR_MSG_PACKAGE04", "이미 구매한 패키지입니다", "Package already bought"),
    ("STR_GUILD85", "길드 상점에서 구매했습니다", "Bought from the guild store"),
    ("STR_Mission032", "이미 길드에 가입되어 있습니다", "You are already in a guild"),
    ("STR_TT_RANDOPTION", "무작위 옵션", "Random option"),
    ("STR_EQUIPTYPE00", "방어형 전용", "Defenders only"),
    ("STR_EQUIPTYPE01", "공격형 전용", "Attackers only"),
    ("STR_EQUIPTYPE02", "지원형 전용", "Supporters only"),
    ("STR_EQUIPTYPE03", "마법형 전용", "Mages only"),
    ("STR_CARDTOOLTIP_02", "카드 옵션", "Card option"),
    ("STR_CARDTOOLTIP_00", "기본 옵션", "Base option"),
    ("STR_CARDTOOLTIP_01", "추가 옵션", "Extra option"),
    ("STR_ITMAKE_23_1", "제작 정보", "Making info"),
    ("HT_ITEM_4_30", "장착", "Equip"),
    ("STR_UNEQUIP", "해제", "Unequip"),
    ("STR_EXPLORATION_20_1", "탐험", "Explore"),
    ("STR_USE_00", "사용", "Use"),
    ("STR_PIECE_02", "조각을 모아 제작하세요", "Collect pieces to make it"),
    ("STR_MSG_EQUIPLIMIT00", "장착할 수 없는 클래스입니다", "This class cannot equip it"),
    ("STR_SOUL07", "소울 스톤을 끼울 수 없습니다", "Cannot socket the soul stone"),
    ("STR_SOUL08", "{0} 골드로 소울 스톤을 빼시겠습니까?", "Remove the soul stone for {0} gold?"),
    ("STR_SOUL09", "골드가 부족합니다", "Not enough gold"),
    ("HT_ITEM_4_8", "사용할 수 없는 아이템입니다", "This item cannot be used"),
    ("STR_CARDTOOLTIP_04", "카드를 장착할 수 없습니다", "Cannot equip the card"),
    ("STR_MSG_ERRUNEQUIPITEM", "아이템을 해제할 수 없습니다", "Cannot unequip the item"),
    ("STR_EMPTYCARD", "장착할 카드가 없습니다", "You have no card to equip"),
    ("STR_CARDSLOTOPEN00", "카드 슬롯 열기", "Open card slot"),
    ("STR_AbsorbDmg", "피해 흡수", "Damage absorb"),
    ("STR_AddBuffTime", "버프 시간 증가", "Longer buffs"),
    ("STR_AddCoolTime", "재사용 시간 감소", "Shorter cooldown"),
    ("STR_Provoke", "도발", "Provoke"),
    ("STR_ITEMOPTION_16", "골드 획득량", "Gold gain"),
    ("STR_ChangeAttribute", "속성 변경", "Element change"),
    ("STR_AddAttributeDmg", "속성 피해 증가", "Element damage up"),
    ("STR_Stun", "기절", "Stun"),
    ("STR_DotDmg", "출혈", "Bleeding"),
    ("STR_RecoveryRate", "회복률", "Recovery rate"),
    ("STR_AddDmg", "피해 증가", "Damage up"),
    ("STR_Fear", "공포", "Fear"),
    ("STR_Slience", "침묵", "Silence"),
    ("STR_Blind", "실명", "Blind"),
    ("STR_DotHeal", "지속 회복", "Heal over time"),
    ("STR_ImuneContEff", "상태 이상 면역", "Status immunity"),
    ("STR_AddHeal", "회복량 증가", "Healing up"),
    ("STR_ImmuneDmg", "피해 면역", "Damage immunity"),
    ("STR_SizeUp", "크기 변화", "Size change"),
    ("STR_EFFECT_1", "고정 피해", "Fixed damage"),
    ("STR_ITEMOPTION_12", "방어형 추가 피해", "Damage to defenders"),
    ("STR_ITEMOPTION_13", "공격형 추가 피해", "Damage to attackers"),
    ("STR_ITEMOPTION_14", "지원형 추가 피해", "Damage to supporters"),
    ("STR_ITEMOPTION_15", "마법형 추가 피해", "Damage to mages"),
    ("STR_ITEMOPTION_00", "생명력 흡수", "Life steal"),
    ("STR_ITEMOPTION_01", "필살 게이지 증가", "Special gauge up"),
    ("STR_ITEMOPTION_02", "치명타 피해 증가", "Critical damage up"),
    ("STR_ITEMOPTION_03", "강인함", "Tenacity"),
    ("STR_ITEMOPTION_04", "액티브 스킬 레벨", "Active skill level"),
    ("STR_ITEMOPTION_05", "패시브 스킬 레벨", "Passive skill level"),
    ("STR_ITEMOPTION_06", "모든 스킬 레벨", "All skill levels"),
    ("STR_ITEMOPTION_07", "나무 속성 추가 피해", "Damage to tree"),
    ("STR_ITEMOPTION_08", "불 속성 추가 피해", "Damage to fire"),
    ("STR_ITEMOPTION_09", "물 속성 추가 피해", "Damage to water"),
    ("STR_ITEMOPTION_10", "대지 속성 추가 피해", "Damage to earth"),
    ("STR_ITEMOPTION_11", "철 속성 추가 피해", "Damage to iron"),
    ("STR_ITEMOPTION_17", "아이템 획득량", "Item gain"),
    ("STR_ITEMOPTION_18", "경험치 획득량", "Experience gain"),
    ("STR_ITEMOPTION_19", "물리 피해 반사", "Reflect physical damage"),
    ("STR_ITEMOPTION_20", "마법 피해 반사", "Reflect magic damage"),
    ("STR_HUMANDAMAGE", "인간 추가 피해", "Damage to humans"),
    ("STR_MONSTERDAMAGE", "몬스터 추가 피해", "Damage to monsters"),
    ("STR_ALLSTATUS00", "모든 능력치", "All stats"),
    ("STR_IMMUNESKILL01", "신성한 기운", "Holy aura"),
    ("STR_AddDmgToBerkas", "베르카스 추가 피해", "Damage to Berkas"),
    ("STR_ReduceDmgByDefencer", "방어형 피해 감소", "Less damage from defenders"),
    ("STR_ReduceDmgByAttacker", "공격형 피해 감소", "Less damage from attackers"),
    ("STR_ReduceDmgBySupporter", "지원형 피해 감소", "Less damage from supporters"),
    ("STR_ReduceDmgByMage", "마법형 피해 감소", "Less damage from mages"),
    ("STR_ReduceDmgByTree", "나무 속성 피해 감소", "Less damage from tree"),
    ("STR_ReduceDmgByFire", "불 속성 피해 감소", "Less damage from fire"),
    ("STR_ReduceDmgByWater", "물 속성 피해 감소", "Less damage from water"),
    ("STR_ReduceDmgByEarth", "대지 속성 피해 감소", "Less damage from earth"),
    ("STR_ReduceDmgByIron", "철 속성 피해 감소", "Less damage from iron"),
    ("STR_ReduceDmgByHuman", "인간 피해 감소", "Less damage from humans"),
    ("STR_ReduceDmgByMonster", "몬스터 피해 감소", "Less damage from monsters"),
    ("STR_ReduceDmgByBerkas", "베르카스 피해 감소", "Less damage from Berkas"),
    ("STR_ReduceDmgByAD", "물리 피해 감소", "Less physical damage"),
    ("STR_ReduceDmgByAP", "마법 피해 감소", "Less magic damage"),
    ("STR_ReduceDmg", "피해 감소", "Less damage"),
    ("STR_AddDmgToBasin", "분지 추가 피해", "Damage in basins"),
    ("STR_ReduceDmgByBasin", "분지 피해 감소", "Less damage in basins"),
    ("STR_MezResist", "제어 저항", "Control resistance"),
    ("STR_ADDmgOnHitAfterSkill", "스킬 후 물리 추가 피해", "Physical damage after a skill"),
    ("STR_APDmgOnHitAfterSkill", "스킬 후 마법 추가 피해", "Magic damage after a skill"),
    ("STR_TargetRecoveryRateByHit", "적중 시 대상 회복 감소", "Lowers the target's recovery on hit"),
    ("STR_Resurrect", "부활", "Resurrect"),
    ("STR_ReduceCoolTimeByHit", "적중 시 재사용 시간 감소", "Shorter cooldown on hit"),
    ("STR_MSG_APMSG02", "AP가 가득 차 쓸 수 없습니다", "AP is full"),
    ("STR_MSG_SPMSG02", "SP가 가득 차 쓸 수 없습니다", "SP is full"),
    ("STR_EXTRACTION_08", "{0}개가 필요합니다", "{0} are needed"),
    ("STR_NVIP26", "VIP 경험치 {0}을(를) 얻었습니다", "Gained {0} VIP exp"),
    ("STR_PIECE_04", "제작에 필요한 재료가 부족합니다", "Not enough materials to make it"),
    ("STR_SOUL16", "소울 스톤을 끼우시겠습니까?", "Socket the soul stone?"),
    ("STR_SOUL11", "소울 스톤을 빼시겠습니까?", "Remove the soul stone?"),
    ("STR_SOUL12", "잠금 해제", "Unlock"),
    ("STR_SOUL06", "{0} 젬으로 소켓을 여시겠습니까?", "Open the socket for {0} gems?"),
    ("STR_SOUL13", "소켓 열기", "Open socket"),
    ("STR_SOUL10", "{0} 젬으로 소울 스크롤을 여시겠습니까?", "Unlock the soul scroll for {0} gems?"),
    ("STR_SOUL15", "젬이 부족합니다", "Not enough gems"),
    ("STR_SOUL14", "소울 스크롤 능력치", "Soul scroll stats"),
    ("STR_SOUL17", "스테이지", "Stage"),
    ("STR_MENU_RAID", "레이드", "Raid"),
    ("STR_MESSAGE_74", "아레나", "Arena"),
    ("STR_MESSAGE_31", "무한 던전", "Endless dungeon"),
    ("STR_MSG_UNITUPGRADE_07", "레벨 {0}이 되어야 등급을 올릴 수 있습니다", "Reach level {0} to raise the grade"),
    ("STR_MSG_UNITUPGRADE_08", "최고 등급입니다", "Top grade reached"),
    ("STR_PET43", "더 초월할 수 없는 펫입니다", "This pet cannot transcend further"),
    ("STR_TRANSCENDENCE_09", "초월할 수 없습니다", "Cannot transcend"),
    ("STR_Stage_Condition02", "{0} 이상", "{0} or more"),
    ("STR_Stage_Condition03", "전사만", "Warriors only"),
    ("STR_Stage_Condition04", "궁수만", "Archers only"),
    ("STR_Stage_Condition05", "마법사만", "Mages only"),
    ("STR_Stage_Condition06", "나무 속성만", "Tree only"),
    ("STR_Stage_Condition07", "불 속성만", "Fire only"),
    ("STR_Stage_Condition08", "대지 속성만", "Earth only"),
    ("STR_Stage_Condition09", "철 속성만", "Iron only"),
    ("STR_Stage_Condition10", "물 속성만", "Water only"),
    ("STR_Stage_Condition11", "남성만", "Male only"),
    ("STR_Stage_Condition12", "여성만", "Female only"),
    ("STR_Stage_Condition13", "인간만", "Humans only"),
    ("STR_Stage_Condition14", "몬스터만", "Monsters only"),
    ("STR_Stage_Condition15", "근거리만", "Melee only"),
    ("STR_Stage_Condition16", "원거리만", "Ranged only"),
    ("STR_Stage_Condition17", "1성 이하", "Grade 1 or less"),
    ("STR_Stage_Condition18", "2성 이하", "Grade 2 or less"),
    ("STR_Stage_Condition19", "3성 이하", "Grade 3 or less"),
    ("STR_Stage_Condition20", "4성 이하", "Grade 4 or less"),
    ("STR_Stage_Condition21", "5성 이하", "Grade 5 or less"),
    ("STR_Stage_Condition22", "3명 이하", "Three heroes or fewer"),
    ("STR_Stage_Condition23", "4명 이하", "Four heroes or fewer"),
    ("STR_Stage_Condition24", "펫 없이", "No pets"),
    ("STR_Stage_Condition25", "리더 없이", "No leader"),
    ("STR_Stage_Condition26", "친구 없이", "No friend"),
    ("STR_Stage_Condition01", "조건 없음", "No condition"),
    ("STR_MSG_TRIALTOWER01", "이미 클리어한 층입니다", "You already cleared this floor"),
    ("STR_GAMECLOSE", "게임 종료", "Quit game"),
    ("STR_MSG_GAMECLOSE", "게임을 종료하시겠습니까?", "Quit the game?"),
    ("STR_ENHANCE07", "더 강화할 수 없습니다", "Cannot enchant further"),
    ("STR_ENHANCE04", "골드가 부족합니다", "Not enough gold"),
    ("STR_ENHANCE03", "재료가 부족합니다", "Not enough materials"),
    ("STR_ENHANCE02", "재료 {0}개로 강화하시겠습니까?", "Enchant with {0} materials?"),
    ("STR_ENHANCE01", "강화하시겠습니까?", "Enchant?"),
    ("STR_AROUSAL08", "각성할 수 없습니다", "Cannot awaken"),
    ("STR_PET36", "펫을 선택하세요", "Choose a pet"),
    ("STR_PET14", "재료 펫을 선택하세요", "Choose a material pet"),
    ("STR_PET38", "펫의 레벨이 부족합니다", "The pet's level is too low"),
    ("STR_PET15", "계승할 수 없는 펫입니다", "This pet cannot succeed"),
    ("STR_SUCCESSION_09", "골드가 부족합니다 ({0} 필요)", "Not enough gold ({0} needed)"),
    ("계승 가능한 캐릭이 아님", "계승할 수 없는 영웅입니다", "This hero cannot succeed"),
    ("퓨전 가능한 캐릭이 아님", "합칠 수 없는 영웅입니다", "This hero cannot fuse"),
    ("STR_TRANSCENDENCE_10", "장비를 장착한 영웅입니다. 계속하시겠습니까?", "The hero has equipment on. Go on?"),
    ("베이스 유닛 초월 레벨 및 등급 부족", "기본 영웅의 초월 레벨과 등급이 부족합니다", "The base hero's transcendence or grade is too low"),
    ("재료 유닛의 등급이 6성이 아니라서 안됨", "재료 영웅이 6성이 아닙니다", "The material hero is not grade 6"),
    ("STR_TRANSCENDENCE_13", "초월할 영웅을 선택하세요", "Choose a hero to transcend"),
    ("STR_TRANSCENDENCE_14", "최대 레벨의 전설 영웅만 초월할 수 있습니다", "Only a legendary hero at the max level can transcend"),
    ("STR_PET37", "초월할 수 없는 펫입니다", "This pet cannot transcend"),
    ("STR_TRANSCENDENCE_08", "골드가 부족합니다 ({0} 필요)", "Not enough gold ({0} needed)"),
    ("STR_MSG_UNITUPGRADE00", "이미 최대 레벨에 이릅니다", "The max level is already reached"),
    ("STR_UNITUPGRADE_WARNING1", "파티에 있는 영웅은 재료로 쓸 수 없습니다", "A hero in a party cannot be a material"),
    ("STR_error_LeaderHero2", "리더 영웅은 재료로 쓸 수 없습니다", "The leader hero cannot be a material"),
    ("STR_PET23", "기본 펫을 먼저 선택하세요", "Choose the base pet first"),
    ("STR_MESSAGE_6", "강화할 영웅을 선택하세요", "Choose a hero to upgrade"),
    ("STR_MESSAGE_5", "재료를 선택하세요", "Choose a material"),
    ("STR_FREE DRAW_02", "무료까지 {0}일 {1}시간", "Free in {0} d {1} h"),
    ("STR_FREE DRAW_03", "무료까지 {0}일 {1}분", "Free in {0} d {1} min"),
    ("STR_FREE DRAW_04", "무료까지 {0}시간 {1}분", "Free in {0} h {1} min"),
    ("STR_FREE DRAW_05", "무료까지 {0}분 {1}초", "Free in {0} min {1} s"),
    ("STR_FREE DRAW_06", "무료까지 {0}초", "Free in {0} s"),
    ("STR_error_LeaderHero", "리더 영웅을 정할 수 없습니다", "Cannot set the leader hero"),
    ("STR_NVIP25", "VIP 등급이 부족합니다", "Your VIP grade is too low"),
]
# the dungeons' rows' own strings (keys built from their codes)
STRINGS += [
    ("STR_DefDg0000", "성문을 지켜라", "Hold the gate"),
    ("STR_DefDg0001", "다리를 지켜라", "Hold the bridge"),
    # the party screen's tip for the chosen defense dungeon (CpUI_PartyEx: "STR_DefenseTip" + its place in the list)
    ("STR_DefenseTip00", "몬스터가 성문에 닿기 전에 막으세요", "Stop the monsters before they reach the gate"),
    ("STR_DefenseTip01", "몬스터가 다리를 건너지 못하게 막으세요", "Keep the monsters from crossing the bridge"),
]
# the store rows' help (StoreData strKWCode, shown by the row's help button: Store.StoreHelp)
STRINGS += [
    ("STR_STOREHELP_PO00", "AP 물약 1개를 삽니다. AP는 스테이지 탐험에 쓰입니다", "Buys one AP potion. Exploring a stage takes AP"),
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
# the lobby guide's labels (CpUI_LobbyTutorial, T_KW: TutorialStrData)
TMENU = [
    ("Tmenu0009", "AP", "AP"),
    ("Tmenu0008", "기타", "Other"),
    ("Tmenu0011", "탐험", "Explore"),
    ("Tmenu0001", "골드", "Gold"),
    ("Tmenu0004", "GP", "GP"),
    ("Tmenu0002", "영웅 코인", "Hero coin"),
    ("Tmenu0006", "아이템", "Items"),
    ("Tmenu0003", "젬", "Gems"),
    ("Tmenu0000", "레벨", "Level"),
    ("Tmenu0005", "옵션", "Options"),
    ("Tmenu0010", "레이드", "Raid"),
    ("Tmenu0007", "SP", "SP"),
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

# the story battle's stage (Tutorial.TutorialStoryStart): two waves of two goblins; the second wave's are two levels up
# (its health lasts through story steps 8-14, see TUMob0001)
TUTO_STAGE = dict(wIdx=3, Code="Tuto00001", Name=lang("튜토리얼", "Tutorial"), StageType=7, nStepCnt=2, Mob0_nBaseLv=1,
                  Mob0_aMobCode=["TUMob0001", "TUMob0001"], Mob0_nExp=0, Mob1_nBaseLv=3, Mob1_aMobCode=["TUMob0001", "TUMob0001"],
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
    texts += [(key, 0, kr, en) for key, kr, en in TMENU]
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

def check_strings():
    # Prints every key that a line of src/ passes to KW.Get literally and that has no row, and every key with two rows
    # (KW.Load adds each row to a dictionary, so a second row of a key stops the load).
    src = os.path.join(os.path.dirname(os.path.abspath(__file__)), "..", "src")
    have = [c for c, kr, en in STRINGS]
    for d, _, files in sorted(os.walk(src)):
        for f in sorted(files):
            if f.endswith(".cs"):
                text = open(os.path.join(d, f), encoding="utf-8", errors="replace").read()
                for key in sorted(set(re.findall(r'(?<![\w])KW\.Get\s*\(\s*(?:[\w.()]+\s*,\s*)?"([^"]+)"\s*\)', text)) - set(have)):
                    print("no row for %s (%s)" % (key, f))
    for key in sorted(set(c for c in have if have.count(c) > 1)):
        print("two rows for %s" % key)

# ---- the inventory part: the user's gear and bags, crafting and unit growth
def inventory_items():
    # ItemData rows (wIdx 10-99): gear that fits each unit's class (eEquipType: Lire 1, Mari 3), and a row
    # for each bag (itemType: 13 card, 14 essence, 23 piece, 24 medal, 25 soul stone) and each craft's material; the gear's
    # option slots name their ItemOptionData rows, each slot filled by its rate (per mille; under 1000 the reset screen
    # shows it locked)
    gear = dict(itemType=0, nBook=-1, nOverlap=1, nBuyPrice=500, nSellPrice=50, UpgradeCode="EqUp0", nUpgradeExp=30,
                dismantleCode="Dismant00", ItemOpt0_option="ItemOpt00", ItemOpt0_nRate=1000, ItemOpt1_option="ItemOpt01",
                ItemOpt1_nRate=500)
    rows = [
        # the knight's sword names its recipe (makeCode), which the book's make info shows for it as a material (eNaviType 0: Make)
        dict(gear, wIdx=10, code="Sword1", aName=lang("기사의 검", "Knight's sword"), nGrade=1, eEquipType=1,
             nValueMin=15, nValueMax=15, makeCode="Make0", iconResCode="Sword1", desc=lang("기사가 드는 검", "A knight's sword")),
        dict(gear, wIdx=11, code="Staff1", aName=lang("불꽃 지팡이", "Fire staff"), nGrade=1, eEquipType=3,
             nValueMin=12, nValueMax=12, iconResCode="Staff1", desc=lang("마법사의 지팡이", "A mage's staff")),
        dict(wIdx=20, code="Card0", aName=lang("슬라임 카드", "Slime card"), itemType=13, nBook=-1, nOverlap=1, makeCode="Card1",
             nSellPrice=20, Effect0_eEffect=1, Effect0_fAddValue=5, iconResCode="Card0", desc=lang("슬라임의 힘", "A slime's strength")),
        dict(wIdx=21, code="Card1", aName=lang("리르 카드", "Lire card"), itemType=13, nGrade=1, nBook=-1, nOverlap=1,
             nSellPrice=40, Effect0_eEffect=1, Effect0_fAddValue=10, iconResCode="Card1", desc=lang("리르의 힘", "Lire's strength")),
        # eNaviType: where the tooltip's explore info says an item is found (TooltipExplore; 1 the stages in strArea, 3 the wanted posters)
        # makeCode: the ItemMakeData row that makes the piece's hero (TooltipItem.SendMakePiece)
        dict(wIdx=40, code="Piece0", aName=lang("리르의 조각", "Lire piece"), itemType=23, nBook=-1, nOverlap=99, makeCode="MakeLire0",
             Effect0_eEffect=0, Effect0_fAddValue=5,
             nSellPrice=3, eNaviType=3, iconResCode="Piece0", desc=lang("리르의 영혼 조각", "A piece of Lire's soul")),
        dict(wIdx=41, code="Piece1", aName=lang("마리의 조각", "Mari piece"), itemType=23, nBook=-1, nOverlap=99, makeCode="MakeMari0",
             Effect0_eEffect=1, Effect0_fAddValue=5,
             nSellPrice=3, eNaviType=3, iconResCode="Piece1", desc=lang("마리의 영혼 조각", "A piece of Mari's soul")),
        dict(wIdx=60, code="SoulStone0", aName=lang("힘의 소울스톤", "Soul stone of might"), itemType=25, nSubType=0,
             nBook=-1, nOverlap=1, nSellPrice=30, Effect0_eEffect=1, Effect0_fAddValue=8, makeCode="SoulStone2", iconResCode="SoulStone0",
             desc=lang("공격력이 오른다", "Raises attack")),
        dict(wIdx=61, code="SoulStone1", aName=lang("수호의 소울스톤", "Soul stone of guard"), itemType=25, nSubType=1,
             nBook=-1, nOverlap=1, nSellPrice=30, iconResCode="SoulStone1", desc=lang("방어력이 오른다", "Raises defence")),
        dict(wIdx=62, code="SoulStone2", aName=lang("빛의 소울스톤", "Soul stone of light"), itemType=25, nSubType=2,
             nGrade=1, nBook=-1, nOverlap=1, nSellPrice=60, iconResCode="SoulStone2", desc=lang("합성으로 얻는다", "Made by mixing")),
        dict(wIdx=70, code="UpStone0", aName=lang("강화석", "Upgrade stone"), itemType=8, nBook=-1, nOverlap=99,
             nUpgradeExp=40, nSellPrice=5, iconResCode="UpStone0", desc=lang("장비를 강화한다", "Upgrades gear")),
        dict(wIdx=71, code="ResetTick0", aName=lang("옵션 초기화권", "Option reset ticket"), itemType=19, nBook=-1, nOverlap=99,
             nSellPrice=5, iconResCode="ResetTick0", desc=lang("장비의 옵션을 새로 정한다\\n골드 대신 쓴다", "Draws a gear's options anew\\nUsed in place of gold")),
        # the pet upgrade's materials (InvenSort.IsPetUpgradeMaterial): each raises a pet by its exp for its cost in gold
        dict(wIdx=72, code="Item00007", aName=lang("펫 간식", "Pet snack"), itemType=18, nBook=-1, nOverlap=99, nExp=25,
             nCost=100, nSellPrice=2, iconResCode="Item00007", desc=lang("펫의 경험치를 올린다", "Raises a pet's exp")),
        dict(wIdx=73, code="Item00008", aName=lang("펫 요리", "Pet meal"), itemType=18, nBook=-1, nOverlap=99, nExp=60,
             nCost=300, nSellPrice=6, iconResCode="Item00008", desc=lang("펫의 경험치를 올린다", "Raises a pet's exp")),
        dict(wIdx=74, code="ItemUp000", aName=lang("펫 만찬", "Pet feast"), itemType=18, nBook=-1, nOverlap=99, nExp=150,
             nCost=1000, nSellPrice=15, iconResCode="ItemUp000", desc=lang("펫의 경험치를 올린다", "Raises a pet's exp")),
        dict(wIdx=80, code="Design0", aName=lang("기사의 검 설계도", "Knight's sword design"), itemType=4, nBook=-1,
             nOverlap=99, makeCode="Make0", nSellPrice=5, iconResCode="Design0", desc=lang("기사의 검을 만든다", "Makes a knight's sword")),
        dict(wIdx=81, code="Iron0", aName=lang("철광석", "Iron ore"), itemType=7, nBook=-1, nOverlap=99, nSellPrice=2,
             eNaviType=1, strArea=["Stage6009", "-1", "Stage7001"], iconResCode="Iron0", desc=lang("제작 재료\\n스테이지에서 얻는다", "A crafting material\\nFound in stages")),
        # select boxes (CpUI_SelectGacha): a choice of their RandBoxData row (makeCode); the jewel used from its tooltip,
        # the quadruple box taken from the gift box
        dict(wIdx=90, code="Jewel0", aName=lang("선택 보석", "Select jewel"), itemType=16, nBook=-1, nOverlap=99, makeCode="RbSelect0",
             nSellPrice=10, iconResCode="Jewel0", desc=lang("보상 하나를 고른다", "Pick one reward")),
        dict(wIdx=91, code="Quad0", aName=lang("선택 상자", "Select box"), itemType=17, nBook=-1, nOverlap=99, makeCode="RbSelect1",
             nSellPrice=10, iconResCode="Quad0", desc=lang("보상 하나를 고른다", "Pick one reward")),
    ]
    # the essence and medal tabs' fixed slots (InvenItem.GetEssenceCodeByUIIdx / GetMedalCodeByUIIdx); the essences of the
    # odd slots (Essence00-04) are each extracted into the one beside them (Essence05-09: makeCode, ItemMakeData EssMake0n),
    # which the essence exchange trades among themselves
    for n in range(10):
        rows.append(dict(wIdx=30 + n, code="Essence%02d" % n, aName=lang("정수 %d" % n, "Essence %d" % n), itemType=14,
                         makeCode="EssMake%02d" % n if n < 5 else "-1",
                         nBook=-1, nOverlap=999, nSellPrice=5, iconResCode="Essence%02d" % n, desc=lang("장비의 정수", "The essence of gear")))
        rows.append(dict(wIdx=50 + n, code="Medal%04d" % n, aName=lang("훈장 %d" % n, "Medal %d" % n), itemType=24,
                         nBook=-1, nOverlap=999, nExp=10, nCost=100, nSellPrice=8, iconResCode="Medal%04d" % n,
                         desc=lang("유닛의 훈장을 올린다", "Raises a unit's medal")))
    return rows

def inventory_units(base):
    # CharData: the legendary Lire (grade 5, level 70 when owned), whose upgrade exp lifts a new unit to its grade's top;
    # wIdx 6, three before it the row whose price the unit tooltip reads for a legend (TooltipUnit.UpdateUI_Book)
    return [dict(base, wIdx=6, Code="Lire5", Name="리르", grade=5, unitDataType=0, classType=1, gender=1, strBaseCode="Lire",
                 strPartyBaseCode="Lire", nUpgradeExp=1000, strEnchantMaterial="Piece0", strExtractCode="Essence01", Skill0="Lire0_Skill1",
                 CoolTime0=5000, IconCode="Lire5", ResCode="Lire5")]

def tables_inventory():
    # gear options (ItemOptionTbl; ItemData's ItemOpt slots name a row): each option (eOptionEff) drawn by its rate, its
    # value between fMin and fMax; attack (AD, AD_Multi, CriticalRate) and survival (Health_Max, ADDef, DodgeRate)
    opt = [("nOption", "i"), ("fMin", "f"), ("fMax", "f"), ("nRate", "i")]
    write_bin("_bin_ItemOptionData", cols(("nIdx", "i"), ("code", "s"), ("name", "s"))
              + [("O%d_%s" % (i, f), t) for i in range(10) for f, t in opt],
              [dict(nIdx=1, code="ItemOpt00", name="공격", O0_nOption=0, O0_fMin=3, O0_fMax=8, O0_nRate=50,
                    O1_nOption=1, O1_fMin=0.02, O1_fMax=0.05, O1_nRate=30, O2_nOption=13, O2_fMin=0.01, O2_fMax=0.03, O2_nRate=20),
               dict(nIdx=2, code="ItemOpt01", name="생존", O0_nOption=9, O0_fMin=30, O0_fMax=80, O0_nRate=50,
                    O1_nOption=4, O1_fMin=2, O1_fMax=6, O1_nRate=30, O2_nOption=12, O2_fMin=0.01, O2_fMax=0.03, O2_nRate=20)])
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
                    M0_nCnt=3, M1_nMatType=-1, M2_nMatType=-1, M3_nMatType=-1, nGold=200),
               # a hero from its pieces (TooltipItem.SendMakePiece): the hero (resultItem) for so many of its pieces (M0)
               dict(nIdx=2, code="MakeLire0", nResultType=0, resultItem="Lire0", nMatCount=1, M0_nMatType=1, M0_code="Piece0",
                    M0_nCnt=10, M1_nMatType=-1, M2_nMatType=-1, M3_nMatType=-1),
               dict(nIdx=3, code="MakeMari0", nResultType=0, resultItem="Mari0", nMatCount=1, M0_nMatType=1, M0_code="Piece1",
                    M0_nCnt=5, M1_nMatType=-1, M2_nMatType=-1, M3_nMatType=-1),
               # the book's hero's sword (its make info: Book.ClickItem), of iron ores and the knight's sword
               dict(nIdx=4, code="Make1", nResultType=1, resultItem="Sword5", nMatCount=2, M0_nMatType=1, M0_code="Iron0",
                    M0_nCnt=10, M1_nMatType=1, M1_code="Sword1", M1_nCnt=1, M2_nMatType=-1, M3_nMatType=-1, nGold=5000)]
              # an essence's extraction (TooltipItem.SendItemMix): two of it make one of the essence beside it
              + [dict(nIdx=11 + n, code="EssMake%02d" % n, nResultType=1, resultItem="Essence%02d" % (n + 5), nMatCount=1,
                      M0_nMatType=1, M0_code="Essence%02d" % n, M0_nCnt=2, M1_nMatType=-1, M2_nMatType=-1, M3_nMatType=-1)
                 for n in range(5)])
    # dismantle (ItemDismantleTbl): what a piece of gear gives back, each entry by its rate (percent)
    write_csv("ItemDismantleData", cols(("nIdx", "i"), ("Code", "s"))
              + [("D%d_%s" % (i, f), t) for i in range(10) for f, t in (("rewardType", "i"), ("Code", "s"), ("nCnt", "i"), ("nRate", "i"))],
              [dict(nIdx=1, Code="Dismant00", D0_rewardType=1, D0_Code="Iron0", D0_nCnt=2, D0_nRate=100,
                    D1_rewardType=1, D1_Code="UpStone0", D1_nCnt=1, D1_nRate=50)])
    # evolution (UnitEvolution): Lire at its grade's top level becomes Lire1 for two sword essences and gold
    evo = cols(("nIdx", "i"), ("code", "s"))
    for i in range(2):
        evo += cols(("E%d_nActive" % i, "i"), ("E%d_resultUnit" % i, "s"), ("E%d_unit" % i, "s"))
        for j in range(3):
            evo += cols(("E%d_code%d" % (i, j), "s"), ("E%d_nCnt%d" % (i, j), "i"))
        evo += cols(("E%d_nGold" % i, "i"))
    write_bin("_bin_EvolutionData", evo, [dict(nIdx=1, code="EvoLire0", E0_nActive=1, E0_resultUnit="Lire1", E0_code0="Essence01",
                                               E0_nCnt0=2, E0_nGold=1000)])
    # chains (ChainTbl, CUnit.ApplyChain): Lire and Mari together raise each other's attack
    write_bin("_bin_ChainData", cols(("nIdx", "i"), ("Code", "s"), ("aName", "s", L13), ("nHeroCount", "i"), ("HeroCode", "s", 5),
                                     ("eEffect", "i"), ("fAddValue", "f"), ("fMultiValue", "f"), ("fFunc", "i"), ("strFunction", "s")),
              [dict(nIdx=1, Code="Chain0", aName=lang("기사와 마법사", "Knight and mage"), nHeroCount=2, HeroCode=["Lire", "Mari"],
                    eEffect=0, fAddValue=10)])
    # medal grades (UnitMedalExpTbl, _bin_GradeData): the medal exp each level needs
    write_bin("_bin_GradeData", cols(("nLv", "i"), ("aNeedTotalExp", "i"), ("strGrade", "s"), ("strIcon", "s")),
              [dict(nLv=l, aNeedTotalExp=[0, 20, 50, 100, 200][l - 1], strGrade="Medal%d" % l, strIcon="Icon_Medal%d" % l)
               for l in range(1, 6)])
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

# ---- stages: the content locks (Stage.CheckContentsClear: Stage1005 packages, Stage1009 endless dungeon, Stage2009 battle
# arena, Stage3009 wanted, Stage4009 hall of heroes, Stage5009 raids, Stage6009 labyrinth) and the two stages after them,
# each requiring the one before; the world map has ten stage slots an area, so the first area takes them up to Stage3009
# and a second area the rest. wIdx 1000 + 100 * (series - 1) + n, so that 2000-2999 stays the real-time raids' (StageTbl)
# ItemData rows (wIdx 100-109): the quick battle's ticket (CpUI_WorldMap.ProcUseQuickBattle)
def stages_items():
    return [dict(wIdx=100, code="RaidTick0", aName=lang("빠른 전투 티켓", "Quick battle ticket"), itemType=12, nGrade=0, nBook=-1,
                 nOverlap=99, nBuyPrice=10, nSellPrice=1, iconResCode="RaidTick0", desc=lang("빠른 전투에 쓴다", "Used for a quick battle"))]

def tables_stages():
    # ClearMission: the world map's previous area (AM_PrevArea)
    AREAS.append(dict(nIdx=1, Code="Area00001", Name=lang("숲", "Forest"), AreaBG="Area00001", ClearMission="Area00000", nAreaDebuff=2, nClearGiftType=1,
                      strClearGift="ApPotion0", nClearGiftNum=2, StageCode=[], BGM="05_Xenia"))
    prev = "Stage1005"
    for code in ("Stage1009", "Stage2009", "Stage3009", "Stage4009", "Stage5009", "Stage6009", "Stage7000", "Stage7001"):
        n = int(code[5:])
        area = AREAS[0] if len(AREAS[0]["StageCode"]) < 10 else AREAS[1]
        kr, en = ("초원", "Meadow") if area is AREAS[0] else ("숲", "Forest")
        area["StageCode"].append(code)
        nth = len(area["StageCode"]) - (1 if area is AREAS[0] else 0)
        STAGES.append(dict(wIdx=1000 + 100 * (n // 1000 - 1) + n % 1000, Code=code, Name=lang("%s %d" % (kr, nth), "%s %d" % (en, nth)),
                           strReqStage=prev, nCostSP=5, nBattleTicket=1, nStepCnt=1, nLimitLv=3, nDungeonExp=100, nClearProc=1,
                           Mob0_nBaseLv=1, Mob0_aMobCode0="Slime0", Mob0_aMobCode1="Slime0", Mob0_nExp=20 + 5 * nth,
                           nRewardMoney=200 + 50 * nth, nPower=100 * nth + (0 if area is AREAS[0] else 1000), ResCode="Map_0",
                           nMaxlv_Kind=1, Maxlv_Code="ApPotion0", nMaxlv_Count=2))
        prev = code
    # the trial tower's floors (TrialTower.TrialNormalData / TrialHardData): TowerN000 / TowerH000 and the 49 indices after each,
    # out of 2000-2999; aEventRate 0-5 are the entry conditions (TrialTower.TrialEnterCheck)
    for lv, base in (("N", 9000), ("H", 9100)):
        for n in range(50):
            STAGES.append(dict(wIdx=base + n, Code="Tower%s%03d" % (lv, n), Name=lang("시련의 탑 %d층" % (n + 1), "Trial tower floor %d" % (n + 1)),
                               StageType=5, nStepCnt=1, Mob0_nBaseLv=n + 1, Mob0_aMobCode0="Slime0", Mob0_nExp=30 + n,
                               nRewardMoney=300 + 10 * n, nPower=100 * (n + 1), aItemIcon=["ApPotion0"], ResCode="Map_0",
                               aEventRate=[-1] * 6 + [1, 0]))  # no entry conditions (0-5, -1 = none); 6: the reward's count
# ---- the dungeons: battle arena, wanted, endless dungeon, labyrinth, event and defense dungeons
def dungeon_stages():
    mob = dict(nStepCnt=1, Mob0_nBaseLv=1, Mob0_aMobCode0="Slime0", Mob0_nExp=20, nRewardMoney=200, aMobIcon=["Slime0"],
               ResCode="Map_0")
    rows = []
    # the event dungeons (CpUI_EventDungeon.SetEnemyInfoFromStageTbl): EventD<dungeon 1-3><floor 01-03>
    for d in (1, 2, 3):
        for n in range(1, 4):
            rows.append(dict(mob, wIdx=8000 + 10 * d + n, Code="EventD%d%02d" % (d, n),
                             Name=lang("이벤트 던전 %d %d층" % (d, n), "Event dungeon %d, floor %d" % (d, n)),
                             StageType=11, nPower=100 * d * n))
    # the battle arena's stage (BattleArena.SendBattleArena); its enemies are the rival's party
    rows.append(dict(wIdx=8001, Code="StageBa00", Name=lang("배틀 아레나", "Battle arena"), StageType=4, nStepCnt=1, ResCode="Map_0"))
    # the guild war's stage (Guild.StartGuildWar); its enemies are the defender's parties
    rows.append(dict(wIdx=8002, Code="GuildWar0", Name=lang("길드전", "Guild war"), StageType=8, nStepCnt=1, ResCode="Map_0"))
    # the wanted posters' stages (WantedData strStage)
    for n in range(2):
        rows.append(dict(mob, wIdx=8301 + n, Code="Wanted%02d" % n, Name=lang("현상 수배 %d" % (n + 1), "Wanted %d" % (n + 1)),
                         StageType=3, nPower=150 * (n + 1)))
    # the wanted counterattack's stage (Stage.EnterWanted_CounterAttack: a Wanted note's sender fought there)
    rows.append(dict(mob, wIdx=8311, Code="StageWa01", Name=lang("현상 수배 역공", "Wanted counterattack"), StageType=3, nPower=300))
    # the labyrinth's five dungeons, each its six floors (CpUI_Labyrinth: floors 0-5; its area's StageCode, floor n its n-th
    # stage), of its own attribute
    for d, (attr, kr, en) in enumerate(LABYRINTHS):
        for n in range(6):
            rows.append(dict(mob, wIdx=8401 + 10 * d + n, Code="Laby%05d" % (100 * d + n),
                             Name=lang("%s %d층" % (kr, n + 1), "%s, floor %d" % (en, n + 1)),
                             StageType=1, attribute=attr, nPower=100 * (n + 1)))
    # the defense dungeons (DefenseDungeon.DefenseStageTblLoad): DefDg0000...; wIdx 1000 or below show open (CpUI_DefenseDungeon)
    for n in range(2):
        rows.append(dict(mob, wIdx=901 + n, Code="DefDg%04d" % n, Name=lang("방어 던전 %d" % (n + 1), "Defense dungeon %d" % (n + 1)),
                         StageType=12, nPower=100 * (n + 1), Mob0_strMobRegenCode="DefRegen%d" % n))
    return rows

# the labyrinth's dungeons in CpUI_Labyrinth's order (SetDungeonAttr): fire, water, tree, iron, earth; their eAttribute
LABYRINTHS = [(1, "불의 미궁", "Labyrinth of fire"), (4, "물의 미궁", "Labyrinth of water"), (0, "나무의 미궁", "Labyrinth of trees"),
              (3, "철의 미궁", "Labyrinth of iron"), (2, "대지의 미궁", "Labyrinth of earth")]

# the labyrinth's areas: CpUI_Labyrinth reads area position 26 + the dungeon type; the positions before them that no part
# fills hold areas without stages (10: the raid's, RAID_AREA)
def dungeon_areas():
    while len(AREAS) < 26:
        AREAS.append(RAID_AREA if len(AREAS) == RAID_AREA["nIdx"] else
                     dict(nIdx=len(AREAS), Code="AreaPad%02d" % len(AREAS), Name=lang("빈 지역", "Empty area"), StageCode=[]))
    for d, (attr, kr, en) in enumerate(LABYRINTHS):
        AREAS.append(dict(nIdx=26 + d, Code="Area%05d" % (26 + d), Name=lang(kr, en), AreaBG="Area%05d" % (26 + d),
                          StageCode=["Laby%05d" % (100 * d + n) for n in range(6)], BGM="05_Xenia"))

def tables_dungeons(stage):
    # the endless dungeon's floors (EndlessDungeonTbl: the stage table's columns less the clear and icon ones): Edg000000 is
    # wIdx 1 (Stage.EnterEndlessDungeon), the next floor wIdx + 1, every second a boss floor (its win shows the result, whose
    # next floor button, or its countdown, goes on); and its two reward tiers (EndRewData, by rank percent)
    endless = [c for c in stage if c[0] not in ("nClearProc", "fClearProc", "strStageIcon", "nClearPoint", "tLimitTime")]
    write_bin("_bin_EndlessDungeonData", endless, [
        dict(wIdx=n + 1, Code="Edg%06d" % n, Name=lang("무한의 전당 %d층" % (n + 1), "Endless dungeon floor %d" % (n + 1)),
             StageType=10, bossType=n % 2, nCostSP=1, nStepCnt=1, Mob0_nBaseLv=n + 1, Mob0_aMobCode0="Slime0", Mob0_nExp=20, nRewardMoney=100,
             aMobIcon=["Slime0"], ResCode="Map_0") for n in range(4)])
    write_bin("_bin_EndRewData", cols(("nIdx", "i"), ("Code", "s"), ("nRange", "i"),
                                      *[c for i in range(3) for c in (("Reward%d_nType" % i, "i"), ("Reward%d_Code" % i, "s"),
                                                                       ("Reward%d_nValue" % i, "i"))], ("Descript", "s")),
              [dict(nIdx=n + 1, Code="EndRew%02d" % (n + 1), nRange=r, Reward0_nType=3, Reward0_Code="IGold0000", Reward0_nValue=v,
                    Reward1_nType=-1, Reward2_nType=-1, Descript="상위 %d%%" % r)
               for n, (r, v) in enumerate(((10, 1000), (100, 500)))])
    # the arena's 22 grades (eBA_Class: 1 grand ... 22 bronze 3), one a rank (the last the ranks after), world 0; the grade's
    # reward is gold
    grades = [("그랜드", "Grand")] + [(kr + " %d" % n, en + " %d" % n) for kr, en in
              (("챌린저", "Challenger"), ("마스터", "Master"), ("다이아", "Diamond"), ("플래티넘", "Platinum"), ("골드", "Gold"),
               ("실버", "Silver"), ("브론즈", "Bronze")) for n in (1, 2, 3)]
    arena = cols(("nIdx", "i"), ("Code", "s"), ("Name", "s", L13), ("nType", "i"), ("nBase", "i"), ("nLimit", "i"),
                 ("nStart_Rank", "i"), ("nEnd_Rank", "i")) \
        + [("Effect%d_%s" % (i, f), t) for i in range(3) for f, t in (("eEffect", "i"), ("fAddValue", "f"), ("fMultiValue", "f"), ("fFunc", "f"))] \
        + [("Reward%d_%s" % (i, f), t) for i in range(3) for f, t in (("nType", "i"), ("Code", "s"), ("nValue", "i"))] + [("Icon", "s")]
    write_bin("_bin_BArenaData", arena, [
        dict(nIdx=c, Code="BArena%02d" % c, Name=lang(kr, en), nStart_Rank=c, nEnd_Rank=c if c < 22 else 999999,
             Effect0_eEffect=-1, Effect1_eEffect=-1, Effect2_eEffect=-1, Reward0_nType=3, Reward0_Code="IGold0000",
             Reward0_nValue=100 * (23 - c), Reward1_nType=-1, Reward2_nType=-1, Icon="Icon_BArena%02d" % c)
        for c, (kr, en) in enumerate(grades, 1)])
    # the wanted posters: the same two on each day of the week (WantedTbl.GetDataList), open all day (-1); strIcon the item
    # icon of the pieces a poster's reward is (Lire's, Mari's), strDesc their count (CpUI_Wanted: "X 10" and the piece word)
    wanted = [("도적 두목", "Bandit chief"), ("슬라임 왕", "Slime king")]
    write_bin("_bin_WantedData", cols(("nIdx", "i"), ("Code", "s"), ("nDayOfWeek", "i"), ("nGrade", "i"), ("nStartHour", "i"),
                                      ("nStartMinute", "i"), ("nEndHour", "i"), ("nEndMinute", "i"), ("nPower", "i"),
                                      ("strStage", "s"), ("strIcon", "s"), ("strDesc", "s"), ("aName", "s", L13)),
              [dict(nIdx=10 * d + n, Code="Wanted%d%d" % (d, n), nDayOfWeek=d, nGrade=n + 1, nStartHour=-1, nStartMinute=-1,
                    nEndHour=-1, nEndMinute=-1, nPower=150 * (n + 1), strStage="Wanted%02d" % n, strIcon="Piece%d" % n,
                    strDesc=str(5 * (n + 1)), aName=lang(kr, en)) for d in range(7) for n, (kr, en) in enumerate(wanted)])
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

# ---- the real-time raids (StageTbl lists 2000-2999 as theirs, StageType 13): the boss first in the first mob group (the
# first raid's with a slime beside it); a win adds nClearPoint to the user's raid points
def raid_stages():
    raids = [("슬라임 왕", "Slime king", ["Slime0", "Slime1"]), ("거대 슬라임", "Giant slime", ["Slime1"])]
    return [dict(dict(("Mob0_aMobCode%d" % i, m) for i, m in enumerate(mobs)), wIdx=2000 + n, Code="RRaid%04d" % n,
                 Name=lang(kr, en), StageType=13, nStepCnt=1, Mob0_nBaseLv=1, Mob0_nExp=50 + 10 * n, nRewardMoney=1000 + 500 * n,
                 nClearPoint=100 * (n + 1), aMobIcon=mobs, aItemIcon=["ApPotion0"], strStageIcon="RRaid%04d" % n, ResCode="Map_0")
            for n, (kr, en, mobs) in enumerate(raids)]

# ---- the guild raid's stages: the day's (Guild.RecvGuild_RaidEnterRes enters eGuildRand.eStage 1900 + the weekday, Sunday 0),
# StageType 6, one enemy wave each; a fight's damage counts toward the guild's raid points
def guild_raid_stages():
    days = [("일요일", "Sunday"), ("월요일", "Monday"), ("화요일", "Tuesday"), ("수요일", "Wednesday"), ("목요일", "Thursday"),
            ("금요일", "Friday"), ("토요일", "Saturday")]
    return [dict(wIdx=1900 + d, Code="GRaid%04d" % d, Name=lang("%s 길드 레이드" % kr, "%s guild raid" % en), StageType=6, nStepCnt=1,
                 Mob0_nBaseLv=1 + d, Mob0_aMobCode0="Slime1", Mob0_aMobCode1="Slime0", Mob0_nExp=40, nRewardMoney=500,
                 aMobIcon=["Slime1", "Slime0"], ResCode="Map_0") for d, (kr, en) in enumerate(days)]

# ---- the raid of the raid info (StageType 2): area index 10, Area00010, whose first stage it is (Party's EnterRaid state
# enters "Area00010", Stage.EnterRaid its first stage); its one mob is the boss (a raid's enemies stand at one place, the
# last of them shown as the boss: Stage.7)
RAID_AREA = dict(nIdx=10, Code="Area00010", Name=lang("레이드", "Raid"), AreaBG="Area00001", StageCode=["Raid00000"], BGM="05_Xenia")

def party_raid_stages():
    return [dict(wIdx=1950, Code="Raid00000", Name=lang("슬라임 왕의 둥지", "Slime king's nest"), StageType=2, nStepCnt=1,
                 Mob0_nBaseLv=2, Mob0_aMobCode0="Slime1", Mob0_nExp=50, nRewardMoney=800, aMobIcon=["Slime1"], ResCode="Map_0")]

# ---- the hall of heroes' rooms (StageType 9): a hero stone's makeCode names its room's stage, the boss (Mob0_nBossCode 0)
# leading its first mob group at the room's level (nBaseLv)
def hall_stages():
    bosses = [("초원의 보스", "Meadow's boss"), ("깊은 초원의 보스", "Deep meadow's boss")]
    return [dict(wIdx=8501 + n, Code="Hall%04d" % n, Name=lang(kr, en), StageType=9, nStepCnt=1, Mob0_nBaseLv=n + 1,
                 Mob0_aMobCode0="Slime1", Mob0_aMobCode1="Slime0", Mob0_nExp=30 + 10 * n, nRewardMoney=300 + 100 * n,
                 aMobIcon=["Slime1", "Slime0"], ResCode="Map_0") for n, (kr, en) in enumerate(bosses)]

# ---- the guild store's wares (StoreTbl gives Guild its rows of estore 11): gem priced, for a member with the guild honour
# (nGuildPoint) asked
GUILD_STORE = [
    dict(nIdx=50 + n, Code="GdStore%02d" % n, Name=lang("AP 물약 %d개" % c, "%d AP potions" % c), estore=11, emoney=2,
         fCost=5 * c, itemType=1, GachaCode="ApPotion0", fValue=c, nGuildPoint=50 * c, IconCode="ApPotion0",
         Desc=lang("AP를 회복한다", "Restores AP")) for n, c in enumerate((1, 3))]

# ---- the guild skills (Guild.GuildSkillLoad: GuildS000-GuildS014, those of nContents -1 left out): what raising one costs
GUILD_SKILLS = [
    (dict(nIdx=100 + n, code="GuildS%03d" % n, nContents=0, nSkillUpGold=1000, fSkillUpGoldAdjust=250, icon="GuildS%03d" % n,
          desc="-1"), kr, en) for n, (kr, en) in enumerate([("길드 공격력", "Guild attack"), ("길드 체력", "Guild health")])]

def tables_raidguild():
    # ---- guild levels (GuildExpTbl, indexed by the level): level l spans (l - 1) * 1000 to l * 1000 guild exp
    write_bin("_bin_GuildExpData", cols(("nLv", "i"), ("nGuildExp", "i"), ("nPrevGuildExp", "i"), ("nGuildMemberExp", "i"),
                                        ("nPrevGuildMemberExp", "i")),
              [dict(nLv=l, nGuildExp=l * 1000, nPrevGuildExp=max(l - 1, 0) * 1000, nGuildMemberExp=l * 100,
                    nPrevGuildMemberExp=max(l - 1, 0) * 100) for l in range(6)])
    # ---- the guild war's rewards of last week's ranking (GWarRewTbl, rows 1-5 its reward tab lists): the first three places,
    # then the top half and the rest; gems
    write_bin("_bin_GWarRewData", cols(("nIdx", "i"), ("Code", "s"), ("nRange", "i"),
                                       *[c for i in range(3) for c in (("Reward%d_nType" % i, "i"), ("Reward%d_Code" % i, "s"),
                                                                        ("Reward%d_nValue" % i, "i"))], ("Descript", "s")),
              [dict(nIdx=n, Code="GWarRew%02d" % n, nRange=r, Reward0_nType=5, Reward0_Code="IGem00000", Reward0_nValue=v,
                    Reward1_nType=-1, Reward2_nType=-1, Descript=d)
               for n, r, v, d in ((1, 1, 100, "1위"), (2, 2, 80, "2위"), (3, 3, 60, "3위"), (4, 50, 40, "상위 50%"), (5, 100, 20, "상위 100%"))])
    # ---- the rank rewards of the real-time raid, the party raid and the kingdom war (RealRaidRewTbl, RaidRewTbl, KwRewTbl):
    # the 15 tiers the battle info screen's reward tab lists (keys 1-15), AP potions falling with the tier
    rew = cols(("nIdx", "i"), ("Code", "s"), ("nRange", "i"))
    for i in range(3):
        rew += cols(("Reward%d_nType" % i, "i"), ("Reward%d_Code" % i, "s"), ("Reward%d_nValue" % i, "i"))
    rew += cols(("Descript", "s"))
    def tiers(prefix):
        return [dict(nIdx=t, Code="%s%02d" % (prefix, t), nRange=t * 5, Reward0_nType=1, Reward0_Code="ApPotion0",
                     Reward0_nValue=16 - t, Reward1_nType=-1, Reward2_nType=-1, Descript="상위 %d%%" % (t * 5)) for t in range(1, 16)]
    # the last tier takes the rest of the ranked (100%), the user among them at its start, with no points
    def rest(rows):
        rows[-1].update(nRange=100, Descript="상위 100%")
        return rows
    write_bin("_bin_RealRaidRewData", rew, rest(tiers("RRRew")))
    write_bin("_bin_RaidRewData", rew, rest(tiers("RaidRew")))
    kw = rest(tiers("KwRew"))
    write_csv("KwRewData", rew, kw)
    # ---- the kingdom war's areas (KwarTbl): a main and a sub area, their daily hours
    write_csv("KwarData", cols(("nIdx", "i"), ("AreaCode", "s"), ("nDailyCode", "i"), ("nStart_Hour", "i"), ("nStart_Minute", "i"),
                               ("nEnd_Hour", "i"), ("nEnd_Minute", "i")),
              [dict(nIdx=1, AreaCode="KwArea00", nDailyCode=0, nStart_Hour=12, nEnd_Hour=13),
               dict(nIdx=2, AreaCode="KwArea01", nDailyCode=1, nStart_Hour=20, nEnd_Hour=21)])
# ---- the storebook part: the book's item, card, pet and soul stone tabs, the hall of heroes' stones
def book_items():
    # ItemData rows (wIdx 110-119) the book lists: gear of grade 5 and up, cards of grade 0 (book numbers to 500 hero cards,
    # above monster cards), soul stones (nSubType: their grade group); a card's and a soul stone's grades (0 to 5) are
    # consecutive rows (wIdx 130-153), which the book's grade buttons step (Book.ClickUpGrade_Card, _SoulStone: wIdx + 1)
    grades = lambda row: [row] + [dict(row, wIdx=row["wIdx"] + g, code="%sG%d" % (row["code"], g), nGrade=g, nBook=-1,
                                       iconResCode="%sG%d" % (row["code"], g)) for g in range(1, 6)]
    return [
        dict(wIdx=110, code="Sword5", aName=lang("영웅의 검", "Hero's sword"), itemType=0, nGrade=5, nBook=1, nOverlap=1,
             eEquipType=1, nValueMin=40, nValueMax=40, nSellPrice=200, iconResCode="Sword5", desc=lang("영웅이 드는 검", "A hero's sword")),
        dict(wIdx=111, code="Armor5", aName=lang("영웅의 갑옷", "Hero's armor"), itemType=1, nGrade=5, nBook=2, nOverlap=1,
             eEquipType=1, nValueMin=30, nValueMax=30, nSellPrice=200, iconResCode="Armor5", desc=lang("영웅이 입는 갑옷", "A hero's armor")),
    ] + grades(dict(wIdx=130, code="BkCard0", aName=lang("리르의 카드", "Card of Lire"), itemType=13, nBook=1, nOverlap=1,
             Effect0_eEffect=1, Effect0_fAddValue=5, iconResCode="BkCard0", desc=lang("리르의 힘", "Lire's strength"))) \
      + grades(dict(wIdx=136, code="BkCard1", aName=lang("슬라임의 카드", "Card of the slime"), itemType=13, nBook=501, nOverlap=1,
             Effect0_eEffect=1, Effect0_fAddValue=3, iconResCode="BkCard1", desc=lang("슬라임의 힘", "A slime's strength"))) \
      + grades(dict(wIdx=142, code="BkSoul0", aName=lang("용기의 소울스톤", "Soul stone of courage"), itemType=25, nSubType=0, nBook=1,
             nOverlap=1, Effect0_eEffect=1, Effect0_fAddValue=6, iconResCode="BkSoul0", desc=lang("공격력이 오른다", "Raises attack"))) \
      + grades(dict(wIdx=148, code="BkSoul1", aName=lang("인내의 소울스톤", "Soul stone of patience"), itemType=25, nSubType=1, nBook=2,
             nOverlap=1, iconResCode="BkSoul1", desc=lang("방어력이 오른다", "Raises defence"))) + [
        # the hall of heroes' hero stones (wIdx 120-129): each summons its stage's boss (makeCode)
        dict(wIdx=120, code="HeroStone0", aName=lang("초원의 소환석", "Meadow summon stone"), itemType=6, makeCode="Hall0000",
             nBook=-1, nOverlap=99, iconResCode="HeroStone0", desc=lang("초원의 보스를 소환한다", "Summons the meadow's boss")),
        dict(wIdx=121, code="HeroStone1", aName=lang("깊은 초원의 소환석", "Deep meadow summon stone"), itemType=6,
             makeCode="Hall0001", nBook=-1, nOverlap=99, iconResCode="HeroStone1",
             desc=lang("깊은 초원의 보스를 소환한다", "Summons the deep meadow's boss")),
    ]

def book_units(base):
    # CharData rows of the book's pet tab (unitDataType 3, grade Normal), bought for hero coins, and their grades as
    # consecutive rows (Normal to Legend, which the book's grade buttons step: Book.ClickUpGrade, wIdx + 1), the Rare (grade
    # 2) two on; and their CharStrData rows
    pets = [(301, 301, "Pet0", "고양이", "Cat", "재빠른 고양이", "A quick cat"), (307, 302, "Pet1", "부엉이", "Owl", "지혜로운 부엉이", "A wise owl")]
    grades = [(w + g, nBook if g == 0 else -1, c if g == 0 else c + "R" if g == 2 else "%sG%d" % (c, g), g, kr, en, dkr, den)
              for w, nBook, c, kr, en, dkr, den in pets for g in range(6)]
    return ([dict(base, wIdx=w, Code=c, Name=kr, unitDataType=3, classType=0, grade=g,
                  nBook=nBook, nHeroBuy=5, IconCode=c, ResCode=c) for w, nBook, c, g, kr, en, dkr, den in grades],
            [dict(wIdx=w, Code=c, aName=lang(kr, en), aDescription=lang(dkr, den)) for w, nBook, c, g, kr, en, dkr, den in grades])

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
             GachaCode="ApPotion0", fValue=1, IconCode="ApPotion0", strKWCode="STR_STOREHELP_PO00",
             Desc=lang("AP를 회복한다", "Restores AP")),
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
             GachaCode="ApPotion0", fValue=5, IconCode="ApPotion0", Desc=lang("AP를 회복한다", "Restores AP"))] + [
        # the quest screen's level-up packages (Store.BuyLvUpPackage buys rows 139 and 661, each once), gem priced, on no tab
        dict(nIdx=139, Code="LvStore00", Name=lang("레벨업 패키지 1", "Level-up package 1"), estore=13, emoney=2, fCost=50,
             itemType=1, GachaCode="ApPotion0", fValue=10, IconCode="LvStore00", Desc=lang("AP 물약 10개", "10 AP potions")),
        dict(nIdx=661, Code="LvStore01", Name=lang("레벨업 패키지 2", "Level-up package 2"), estore=13, emoney=2, fCost=50,
             itemType=1, GachaCode="UpStone0", fValue=10, IconCode="LvStore01", Desc=lang("강화석 10개", "10 upgrade stones"))] + GUILD_STORE)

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
        dict(nIdx=3, Code="RbItem1", Name="장비", aType=[1], aCode=["Sword0"], aCnt=[1], aRate=[100]),
        # the select boxes' choices (a box's rows past its choices: no code, count -1, which the list hides)
        dict(nIdx=4, Code="RbSelect0", Name="선택 보석", aType=[1, 1, 0] + [1] * 17, aCode=["UpStone0", "ApPotion0", "Mari1"],
             aCnt=[5, 3, 1] + [-1] * 17),
        dict(nIdx=5, Code="RbSelect1", Name="선택 상자", aType=[1, 0] + [1] * 18, aCode=["Iron0", "Lire1"], aCnt=[10, 1] + [-1] * 18)])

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
    # (Mission_0, five steps a page, two pages, stage clears each), their pages (MissionClear_0), and the guild's (Mission_1,
    # MissionClear_1); each pays an AP potion
    rows = []
    for slot, etype, idx, kr, en in ((12, 13, 100, "기사 임무", "Knight mission"), (14, 15, 120, "길드 임무", "Guild mission")):
        for n in range(10):
            rows.append(dict(nIdx=idx + n, Code="Mission%d_%d" % (etype - 13, n), Name=lang("%s %d" % (kr, n + 1), "%s %d" % (en, n + 1)),
                             eType=etype, nType_Slot=slot, nType_lv=n, ePurpose=2, nTargetValue=n + 1, eNaviType=1,
                             Reward0_nType=1, Reward0_Code="ApPotion0", Reward0_nCnt=1,
                             Purpose=lang("스테이지 %d회 클리어" % (n + 1), "Clear %d stages" % (n + 1)),
                             aTip=lang("스테이지를 클리어하세요", "Clear stages")))
        for page in range(2):
            rows.append(dict(nIdx=idx + 10 + page, Code="MissionC%d_%d" % (etype - 13, page),
                             Name=lang("%s %d장" % (kr, page + 1), "%s page %d" % (en, page + 1)),
                             eType=etype + 1, nType_Slot=slot + 1, nType_lv=page, ePurpose=30, nTargetValue=5, eNaviType=1,
                             Reward0_nType=1, Reward0_Code="ApPotion0", Reward0_nCnt=2,
                             Purpose=lang("임무 5개 완료", "Finish 5 missions")))
    return rows


def main():
    os.makedirs(OUT, exist_ok=True)
    check_strings()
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
                fAtkSpeed=1, fStrong=900, fHitRate=90, fDodgeRate=5, fCriticalRate=5, nBook=-1, fCharScale=1,
                nUpgradeCost=100, nUpgradeExp=10)
    # fStrong: the Tenacity that a hit's roll of 1..1000 must exceed to flinch a unit
    # (CUnit.ProcActResult_Struck_KnockBack_AirBorne): one hit in ten flinches. The slimes are weak monsters (CharStrData):
    # slow to kill and light of hand, so that they land hits between flinches and a party of alice's heroes beats two of
    # them in each of a stage's steps
    WEAK_MOB = dict(fStr=1, fStrInc=0, fDex=0, fDexInc=0, fAD=1, fADInc=1)
    # the book units' higher grades (below): first row, code, name, description, unitDataType, classType, strBaseCode,
    # strExtractCode, the grades; each a CharData and a CharStrData row
    GRADED = ((1, "Lire", "리르", "Lire", "검을 든 기사", "A knight with a sword", 0, 1, "Lire", "Essence01", (2, 3, 4)),
              (7, "Mari", "마리", "Mari", "불꽃 마법사", "A fire mage", 0, 3, "Mari", "Essence06", (2, 3, 4, 5)),
              (101, "Slime", "슬라임", "Slime", "약한 몬스터", "A weak monster", 1, 0, "FSlime00", "Essence00", (2, 3, 4, 5)))
    units = [
        dict(base, wIdx=1, Code="Lire0", Name="리르", unitDataType=0, classType=1, gender=1, strBaseCode="Lire",
             strEnchantMaterial="Piece0", EvolutionCode="EvoLire0", strChainCode=["Chain0"], strExtractCode="Essence01",
             strPartyBaseCode="Lire", nBook=1, Skill0="Lire0_Skill1", CoolTime0=5000, IconCode="Lire0", ResCode="Lire0"),
        dict(base, wIdx=7, Code="Mari0", Name="마리", unitDataType=0, classType=3, gender=1, strBaseCode="Mari",
             strEnchantMaterial="Piece1", strChainCode=["Chain0"], strExtractCode="Essence06",
             strPartyBaseCode="Mari", nBook=2, fAtkDist=5, Skill0="Mari0_Skill2", CoolTime0=8000, IconCode="Mari0", ResCode="Mari0"),
        # strBaseCode: a slime that the extraction's slime pick takes (Party.SelectSlime)
        dict(base, wIdx=101, Code="Slime0", Name="슬라임", unitDataType=1, classType=0, fHealth=1500, nBook=101, **WEAK_MOB,
             strBaseCode="FSlime00", strExtractCode="Essence00", IconCode="Slime0", ResCode="Slime0"),
        # a book unit's grades (Normal to Legend) are consecutive rows, which the book's grade buttons step (Book.ClickUpGrade:
        # wIdx + 1), and it reads a hero's price at its Rare row (wIdx + 2): Lire 1-6 (Lire5: inventory_units), Mari 7-12,
        # the slime 101-106
        dict(base, wIdx=2, Code="Lire1", Name="리르", grade=1, unitDataType=0, classType=1, gender=1, strBaseCode="Lire",
             strPartyBaseCode="Lire", strExtractCode="Essence01", IconCode="Lire1", ResCode="Lire1"),
        dict(base, wIdx=8, Code="Mari1", Name="마리", grade=1, unitDataType=0, classType=3, gender=1, strBaseCode="Mari",
             strPartyBaseCode="Mari", strExtractCode="Essence06", IconCode="Mari1", ResCode="Mari1"),
        dict(base, wIdx=102, Code="Slime1", Name="슬라임", grade=1, unitDataType=1, classType=0, fHealth=2250, **WEAK_MOB,
             strBaseCode="FSlime00", strExtractCode="Essence00", IconCode="Slime1", ResCode="Slime1"),
    ] + [dict(base, wIdx=w + g, Code="%s%d" % (c, g), Name=kr, grade=g, unitDataType=t, classType=k, gender=1 if t == 0 else 0,
              strBaseCode=b, strExtractCode=e, nHeroBuy=(300 if t == 0 else -1) if g == 2 else 0,
              IconCode="%s%d" % (c, g), ResCode="%s%d" % (c, g), **(WEAK_MOB if t == 1 else dict(strPartyBaseCode=b)))
         for w, c, kr, en, dkr, den, t, k, b, e, aGrade in GRADED for g in aGrade] + [
        # the tutorial's fixed team (Stage.ProcCreateTutorialTeam)
        dict(base, wIdx=201, Code="TUElesis1", Name="엘리시스", unitDataType=0, classType=1, gender=1, strBaseCode="Elesis",
             strPartyBaseCode="Elesis", IconCode="TUElesis1", ResCode="TUElesis1"),
        dict(base, wIdx=202, Code="TULire001", Name="리르", unitDataType=0, classType=1, gender=1, strBaseCode="Lire",
             strPartyBaseCode="Lire", Skill0="Lire0_Skill1", CoolTime0=5000, IconCode="TULire001", ResCode="TULire001"),
        dict(base, wIdx=203, Code="TUArme001", Name="아르메", unitDataType=0, classType=3, gender=1, strBaseCode="Arme",
             strPartyBaseCode="Arme", fAtkDist=5, Skill0="Mari0_Skill2", CoolTime0=8000, IconCode="TUArme001", ResCode="TUArme001"),
        # the story battle's enemy (Tuto00001): a skill (0) and a special (6) that Tutorial.TutorialStoryUpdate casts, its lines;
        # its health (about 50000 at level 2, 80000 at level 4) keeps the first wave up to step 7's kill, the second through
        # steps 8-14 (the special at step 9) until step 14's kill
        dict(base, wIdx=204, Code="TUMob0001", Name="고블린", unitDataType=1, classType=0, fHealth=20000, fHealthInc=15000, fStrong=300, Skill0="Lire0_Skill1",
             CoolTime0=5000, Skill6="Mari0_Skill2", CoolTime6=8000, IconCode="Slime0", ResCode="Slime0",
             StageFirstLine0="STORY_TUMob0001_0", StageFirstCool0=3000, StageFirstLine1="STORY_TUMob0001_1", StageFirstCool1=3000),
    ]
    write_csv("CharData", unit, units + book_units(base)[0] + inventory_units(base))
    unitstr = cols(("wIdx", "i"), ("Code", "s"), ("aName", "s", L13), ("aBattleStart", "s", L13), ("aStartEvent", "s", L13),
                   ("aStartTarget", "s", L13), ("aDescription", "s", L13), ("aGetWay", "s", L13), ("aExploreStart", "s", L13))
    write_csv("CharStrData", unitstr, [
        dict(wIdx=1, Code="Lire0", aName=lang("리르", "Lire"), aDescription=lang("검을 든 기사", "A knight with a sword")),
        dict(wIdx=7, Code="Mari0", aName=lang("마리", "Mari"), aDescription=lang("불꽃 마법사", "A fire mage")),
        dict(wIdx=101, Code="Slime0", aName=lang("슬라임", "Slime"), aDescription=lang("약한 몬스터", "A weak monster")),
        dict(wIdx=2, Code="Lire1", aName=lang("리르", "Lire"), aDescription=lang("검을 든 기사", "A knight with a sword")),
        dict(wIdx=8, Code="Mari1", aName=lang("마리", "Mari"), aDescription=lang("불꽃 마법사", "A fire mage")),
        dict(wIdx=6, Code="Lire5", aName=lang("전설의 리르", "Legendary Lire"), aDescription=lang("전설이 된 기사", "The knight of legend")),
        dict(wIdx=102, Code="Slime1", aName=lang("슬라임", "Slime"), aDescription=lang("약한 몬스터", "A weak monster")),
        dict(wIdx=201, Code="TUElesis1", aName=lang("엘리시스", "Elesis"), aDescription=lang("붉은 기사", "The red knight")),
        dict(wIdx=202, Code="TULire001", aName=lang("리르", "Lire"), aDescription=lang("검을 든 기사", "A knight with a sword")),
        dict(wIdx=203, Code="TUArme001", aName=lang("아르메", "Arme"), aDescription=lang("보라색 마법사", "The violet mage")),
        dict(wIdx=204, Code="TUMob0001", aName=lang("고블린", "Goblin"), aDescription=lang("마을을 노리는 몬스터", "A monster after the village")),
    ] + [dict(wIdx=w + g, Code="%s%d" % (c, g), aName=lang(kr, en), aDescription=lang(dkr, den))
         for w, c, kr, en, dkr, den, t, k, b, e, aGrade in GRADED for g in aGrade] + book_units(base)[1])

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
        # the two attack skills hit the caster's other side (targeting 2: eSkillTarget.Enemy), not the caster
        dict(nIdx=1, code="Lire0_Skill1", Name="베기", targeting=2, fSkillSize=1, fSkillDist=1.5, fCooltime=5000, Act0_fAddValue=30,
             nSkillUpLvAdjust=1, nSkillUpGold=100, fSkillUpGoldAdjust=10,
             Act0_fMultiValue=1.5, Passive0_eEffect=-1, Passive1_eEffect=-1, Passive2_eEffect=-1,
             icon="Lire0_Skill1", desc="-1"),
        dict(nIdx=2, code="Mari0_Skill2", Name="화염구", targeting=2, fSkillSize=2, fSkillDist=5, fCooltime=8000, Act0_fAddValue=50,
             nSkillUpLvAdjust=1, nSkillUpGold=100, fSkillUpGoldAdjust=10,
             Act0_fMultiValue=2, Passive0_eEffect=-1, Passive1_eEffect=-1, Passive2_eEffect=-1,
             icon="Mari0_Skill2", desc="-1"),
        # the continue's revival (Stage.RecvContinueStageRes casts it on each ally): a fallen ally back at full health
        dict(nIdx=3, code="StageRe01", Name="부활", Act0_eEffect=2, Act0_fMultiValue=1,
             Passive0_eEffect=-1, Passive1_eEffect=-1, Passive2_eEffect=-1, icon="StageRe01", desc="-1"),
    ] + [dict(sk, Name=kr) for sk, kr, en in GUILD_SKILLS])
    skillstr = cols(("nIdx", "i"), ("code", "s"), ("aName", "s", L13), ("aLine", "s", L13), ("aDesc", "s", L13))
    write_csv("SkillStrData", skillstr, [
        dict(nIdx=1, code="Lire0_Skill1", aName=lang("베기", "Slash"), aDesc=lang("앞의 적을 벤다", "Slashes the enemy in front")),
        dict(nIdx=2, code="Mari0_Skill2", aName=lang("화염구", "Fireball"), aDesc=lang("불꽃을 던진다", "Throws a ball of fire")),
    ] + [dict(nIdx=sk["nIdx"], code=sk["code"], aName=lang(kr, en), aDesc=lang(kr, en)) for sk, kr, en in GUILD_SKILLS])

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
        # the money rows a reward of its type shows by row (CpUI_RewardSlot, CpUI_Reward: gold 1, hero coin 2, gem 3), by the
        # codes the gift box reads (Gift.Set_GiftMsg); they stack so that a reward slot shows its count
        dict(wIdx=1, code="IGold0000", aName=lang("골드", "Gold"), itemType=11, nGrade=0, nBook=-1, nOverlap=999999999,
             iconResCode="Icon_IGold0000", desc=lang("골드", "Gold")),
        dict(wIdx=2, code="IHCoin000", aName=lang("영웅 코인", "Hero coin"), itemType=11, nGrade=0, nBook=-1, nOverlap=999999999,
             iconResCode="Icon_IHCoin000", desc=lang("영웅 코인", "Hero coin")),
        dict(wIdx=3, code="IGem00000", aName=lang("젬", "Gem"), itemType=11, nGrade=0, nBook=-1, nOverlap=999999999,
             iconResCode="Icon_IGem00000", desc=lang("젬", "Gem")),
        # the design of the book's hero's sword (recipe Make1): the book's make info looks for it among the rows from 1 to
        # the first gap (CpUI_ItemMake_Popup.Update_ItemInfo_Book)
        dict(wIdx=4, code="Design5", aName=lang("영웅의 검 설계도", "Hero's sword design"), itemType=4, nBook=-1, nOverlap=99,
             makeCode="Make1", nSellPrice=50, iconResCode="Design5", desc=lang("영웅의 검을 만든다", "Makes a hero's sword")),
        dict(wIdx=5, code="Sword0", aName=lang("나무 검", "Wooden sword"), itemType=0, nGrade=0, nCost=10, nBook=-1,
             UpgradeCode="EqUp0", nUpgradeExp=20, dismantleCode="Dismant00",
             nOverlap=1, nBuyPrice=100, nSellPrice=10, iconResCode="Sword0", desc=lang("연습용 검", "A practice sword")),
        # a potion restores its nFuncValue of AP (SP) (TooltipItem.ProcUseItem, Net_UseApPotion)
        dict(wIdx=6, code="ApPotion0", aName=lang("AP 물약", "AP potion"), itemType=10, nGrade=0, nBook=-1, nFuncValue=5,
             nOverlap=99, nBuyPrice=20, nSellPrice=2, iconResCode="ApPotion0", desc=lang("AP를 회복한다", "Restores AP")),
        dict(wIdx=8, code="SpPotion0", aName=lang("SP 물약", "SP potion"), itemType=9, nGrade=0, nBook=-1, nFuncValue=10,
             nOverlap=99, nBuyPrice=20, nSellPrice=2, iconResCode="SpPotion0", desc=lang("SP를 회복한다", "Restores SP")),
        # the VIP exp item (TooltipItem.SendUseVipExp): a stack used whole, a VIP exp each (the count STR_NVIP26 shows)
        dict(wIdx=7, code="VipExp0", aName=lang("VIP 경험치", "VIP exp"), itemType=26, nGrade=0, nBook=-1,
             nOverlap=99, nSellPrice=1, iconResCode="VipExp0", desc=lang("VIP 경험치를 올린다", "Raises the VIP exp")),
    ] + inventory_items() + stages_items() + book_items())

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
                   Mob0_aMobCode0="Slime0", Mob0_nExp=10, nRewardMoney=100, nPower=50, ResCode="Map_Tut0")]
    for n in range(6):
        stages.append(dict(wIdx=1000 + n, Code="Stage%d" % (1000 + n), Name=lang("초원 %d" % (n + 1), "Meadow %d" % (n + 1)),
                           strReqStage="StageTut0" if n == 0 else "Stage%d" % (999 + n), nCostSP=5, nBattleTicket=1, nStepCnt=3,
                           nLimitLv=3, nDungeonExp=100, nClearProc=1,  # clear condition: every ally survives
                           Mob0_nBaseLv=n + 1, Mob0_aMobCode0="Slime0", Mob0_aMobCode1="Slime0", Mob0_nExp=20 + 5 * n,
                           nRewardMoney=200 + 50 * n, nPower=100 * (n + 1), ResCode="Map_0",
                           nMaxlv_Kind=1, Maxlv_Code="ApPotion0", nMaxlv_Count=2))
    STAGES.extend(stages)
    STAGES.extend(dungeon_stages())
    STAGES.extend(raid_stages())
    STAGES.extend(guild_raid_stages())
    STAGES.extend(party_raid_stages())
    STAGES.extend(hall_stages())

    # ---- areas (AreaTbl.Load): the first area's stages, codes of nine letters
    area = cols(("nIdx", "i"), ("Code", "s"), ("Name", "s", L13), ("areaType", "i"), ("ClearMission", "s"), ("NextArea", "s"),
                ("nAreaDebuff", "i"), ("nClearGiftType", "i"), ("strClearGift", "s"), ("nClearGiftNum", "i"), ("AreaBG", "s"),
                ("StageCode", "s", 15), ("BGM", "s"))
    # NextArea: the world map's next area (AM_NextArea; "-1" the last); nAreaDebuff: eAreaDebuffType; the clear gift
    # (eRewardType 1: an item) for all of its stages' stars
    AREAS.append(dict(nIdx=0, Code="Area00000", Name=lang("초원", "Meadow"), AreaBG="Area00000", NextArea="Area00001",
                      nAreaDebuff=0, nClearGiftType=1, strClearGift="UpStone0", nClearGiftNum=3,
                      StageCode=["StageTut0"] + ["Stage%d" % (1000 + n) for n in range(6)], BGM="05_Xenia"))

    # ---- experience (UserExpTbl, UnitExpTbl); the client reads the row above the user's level, so no exp reaches the last
    # row's total: the level below it is the top
    write_bin("_bin_UserExpData", cols(("nLv", "i"), ("nPrevNeedTotalExp", "i"), ("nNeedTotalExp", "i"), ("nSp", "i"),
                                       ("nAp", "i"), ("nFriend", "i")),
              [dict(nLv=l, nPrevNeedTotalExp=(l - 1) * 100, nNeedTotalExp=l * 100 if l < 30 else 2 ** 31 - 1, nSp=30 + l, nAp=10,
                    nFriend=20) for l in range(1, 31)])
    # a level's row: the exp the level needs in all (aNeedTotalExp, CUnitInfo.SetLevel) and the level before it needs
    # (aPrevNeedTotalExp, which the exp gauges read from the next level's row), by grade
    write_bin("_bin_CharExpData", cols(("nLv", "i"), ("aPrevNeedTotalExp", "i", 6), ("aNeedTotalExp", "i", 6)),
              [dict(nLv=l, aPrevNeedTotalExp=[max(0, l - 2) * 50] * 6, aNeedTotalExp=[(l - 1) * 50] * 6) for l in range(1, 81)])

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
    dungeon_areas()
    write_bin("_bin_AreaStageData", area, AREAS)
    tables_inventory()

    # ---- tables the start path loads but no job reads yet: no rows
    # ---- attendance (AttendanceTbl.Load): the regular calendar's 28 days (ids 1-28), gold each day
    att = cols(("nIdx", "i"), ("Code", "s"), ("Name", "s", L13), ("AttendanceType", "b"), ("rewardType", "i"),
               ("RewardCode", "s"), ("nRewardValue", "i"), ("Icon", "s"), ("Desc", "s", L13))
    write_bin("_bin_AttendanceData", att, [
        dict(nIdx=d, Code="Att%02d" % d, Name=lang("%d일" % d, "Day %d" % d), rewardType=3, RewardCode="IGold0000",
             nRewardValue=100 * d, Icon="Icon_IGold0000", Desc=lang("골드", "Gold")) for d in range(1, 29)])

    # ---- VIP grades (VipTbl.Load): grade 1 is VIP 0, the users' first; VIP 1 at 5 VIP exp (alice's five VIP exp items), VIP 2 at 10
    vip = cols(("wIdx", "h"), ("Code", "s"), ("aName", "s", L13), ("nVipExp", "i"))
    for i in range(3):
        vip += cols(("Gift%d_nKind" % i, "i"), ("Gift%d_Code" % i, "s"), ("Gift%d_nCount" % i, "i"))
    for i in range(3):
        vip += cols(("Benefit%d_nKind" % i, "i"), ("Benefit%d_nType" % i, "i"), ("Benefit%d_fValue" % i, "f"))
    vip += cols(("aBuff", "s", 3), ("DescCode", "s"))
    write_bin("_bin_VIPData", vip, [
        dict(wIdx=1, Code="VIP00", aName=lang("VIP 0", "VIP 0"), nVipExp=0, Gift0_nKind=-1, Gift1_nKind=-1,
             Gift2_nKind=-1, Benefit0_nKind=-1, Benefit1_nKind=-1, Benefit2_nKind=-1, DescCode="STR_NVIP_DESC0")] + [
        dict(wIdx=n + 1, Code="VIP%02d" % n, aName=lang("VIP %d" % n, "VIP %d" % n), nVipExp=5 * n, Gift0_nKind=1,
             Gift0_Code="ApPotion0", Gift0_nCount=1, Gift1_nKind=-1, Gift2_nKind=-1, Benefit0_nKind=-1, Benefit1_nKind=-1,
             Benefit2_nKind=-1, DescCode="STR_NVIP_DESC1") for n in (1, 2)])

    # ---- slang (SlangTbl): the words a text may not hold, as patterns; every check skips row 0 and matches a row's strID
    # (account ID, guild, comment board) or its strWord of the language (chat, profile comment)
    write_bin("_bin_SlangData", cols(("wIdx", "u2"), ("strID", "s"), ("strWord", "s", L13)),
              [dict(wIdx=0), dict(wIdx=1, strID="idiot", strWord=lang("바보", "idiot")),
               dict(wIdx=2, strID="stupid", strWord=lang("멍청이", "stupid"))])

    tables_dungeons(stage)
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

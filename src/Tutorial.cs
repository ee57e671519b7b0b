/*
 * Runs the game's guided tutorials. Progress is kept as bit flags in User.data.nTutorialInfo for
 * the saved quarter (User.data.nTutorialQuater), plus a separate nTutorial_IgnoreQuater mask that
 * does not depend on the quarter. StartTutorial records a step's bit, loads its dialogue from
 * TutorialTbl into the shared m_data, and shows the first screen through CpUI_QuestMent. Each
 * later ProcTutorial call finishes typing, advances a line, shows a touch prompt, or closes the
 * dialogue and runs its end command through ProcEndCmd. CheckTutorial answers whether a step
 * counts as done, and the Init methods mark whole groups done once their first step is.
 * TutorialStoryUpdate paces a scripted story battle with a chain of countdown timers; all state is
 * static, so only one dialogue's data is held at a time.
 */
using UnityEngine;




public class Tutorial

{
    public static string STR_START = "_TS";
    /// <summary>
    /// Set once the touch prompt for the current m_data has been shown. ProcTutorial checks it so
    /// the prompt is not shown twice and the following call closes the dialogue instead.
    /// </summary>
    public static bool m_bTouch = false;
    /// <summary>
    /// Dialogue data of the running tutorial; when it is null, ProcTutorial does nothing.
    /// ProcEndCmd sets it back to null just before running the end command.
    /// </summary>
    private static CTutorialData m_data = null;
    private static int m_nStep = -1;
    /// <summary>
    /// Argument buffer passed to CpCmd.ProcessCmd. ProcEndCmd writes only slot 0; the other four
    /// slots keep whatever they hold.
    /// </summary>
    private static int[] m_aCmdValue = new int[5];

    /// <summary>
    /// Bit value of the last tutorial started. Together with m_nQuater it stops StartTutorial from
    /// restarting the same step, and IsTutorialIng compares against it.
    /// </summary>
    public static long m_eTutorial = 0;
    /// <summary>
    /// Quarter of the last tutorial started through StartTutorial(int, long). The ignore-quarter
    /// overload of StartTutorial leaves it unchanged.
    /// </summary>
    public static int m_nQuater = 0;

    /// <summary>
    /// Code of the last stage passed to StartStageTutorial; it is used to refuse starting the same
    /// stage's story twice in a row.
    /// </summary>
    public static string m_strStage = string.Empty;

    /// <summary>
    /// When set, SendTutorial keeps quarter progress local instead of sending it, and
    /// TutorialStoryUpdate runs the story script.
    /// </summary>
    public static bool m_bStoryTutorial = false;
    /// <summary>
    /// Pauses TutorialStoryUpdate's script. StartTutorial sets it, and UpdateStopDelay clears it in
    /// the same update.
    /// </summary>
    public static bool m_bStop = false;
    public static int m_nStoryStep = 0;
    /// <summary>
    /// Seconds left before a just-started story step freezes time. It is loaded from m_fStepTime
    /// when a step starts and counted down by UpdateStopDelay.
    /// </summary>
    public static float m_fStopDelay = 0f;
    /// <summary>
    /// Per-step countdowns of the story script, in seconds. Timer N counts only while story step N
    /// is done, step N+1 is not, and timer N-1 has been parked at 100; anything at or above 99
    /// counts as finished. When timer N goes below zero, step N+1 starts. TutorialStoryStart resets
    /// all of these to the same values.
    /// </summary>
    public static float m_fStoryNexTime_1 = 1.5f;
    public static float m_fStoryNexTime_2 = 3f;
    public static float m_fStoryNexTime_3 = 3f;
    public static float m_fStoryNexTime_4 = 2f;
    public static float m_fStoryNexTime_5 = 1f;
    public static float m_fStoryNexTime_6 = 0.5f;
    public static float m_fStoryNexTime_7 = 0.5f;
    public static float m_fStoryNexTime_8 = 5f;
    public static float m_fStoryNexTime_9 = 8.25f;
    public static float m_fStoryNexTime_10 = 1f;
    public static float m_fStoryNexTime_11 = 3f;
    public static float m_fStoryNexTime_12 = 1f;
    public static float m_fStoryNexTime_13 = 4f;
    public static float m_fStoryNexTime_14 = 0.5f;
    /// <summary>
    /// Countdowns inside story step 9 for the first enemy special cast (0.5 s) and the second one
    /// (8 s). Each is parked at 100 after it fires, so each fires once.
    /// </summary>
    public static float m_fSpecalSkill1 = 0.5f;
    public static float m_fSpecalSkill2 = 8f;
    /// <summary>
    /// Set to -1 while story step 3 is current. A negative value makes TutorialStoryUpdate call the
    /// camera's Fov on every update until step 4.
    /// </summary>
    public static float m_fPassiveSkill = 1f;
    /// <summary>
    /// Unit and skill indexes written when some story steps start (0/0, 0/6 and 1/1); they stay -1
    /// until then.
    /// </summary>
    public static int m_nUnitIdx = -1;
    public static int m_nSkillIdx = -1;
    /// <summary>
    /// Delay copied into m_fStopDelay each time a story step starts.
    /// </summary>
    public static float m_fStepTime = 0.5f;

    /// <summary>
    /// Pending lose popup. When it is set and the type is not CNT, TutorialStoryUpdate shows
    /// CpUI_Tutorial_Lose as soon as no CpUI_QuestMent is open, then clears both fields. CNT means
    /// no type.
    /// </summary>
    public static bool m_bLoseTutorial = false;
    public static eLoseType m_eLoseType = eLoseType.CNT;

    public static bool bFrostlandTutorial = false;
    public static float FrostlandTimer = 0f;

    public static void Init()
    {
        // Dispatches on the saved quarter. Quarters without a case here, such as TQ_2, are left
        // untouched.
        switch (User.data.nTutorialQuater)
        {
            case (int)eTutoQuater.TQ_0:
                Init_Tutorial_0();
                break;
            case (int)eTutoQuater.TQ_1:
                Init_Tutorial_1();
                break;
            case (int)eTutoQuater.TQ_3:
                Init_Tutorial_3();
                break;
        }
    }

    public static void Init_Tutorial_0()
    {
        // Each block marks the rest of a group done once its first step is, so a group that was
        // started is never resumed part way. Only local flags change; nothing is sent.
        if (CheckTutorial(eTutorial_0.Enter_Stage_0_0))
        {
            User.data.nTutorialInfo |= (long)eTutorial_0.Enter_Stage_0_1;
            User.data.nTutorialInfo |= (long)eTutorial_0.Enter_Stage_0_2;
            User.data.nTutorialInfo |= (long)eTutorial_0.Enter_Stage_0_3;
        }
        if (CheckTutorial(eTutorial_0.Skill_Upgrade_0))
        {
            User.data.nTutorialInfo |= (long)eTutorial_0.Skill_Upgrade_1;
            User.data.nTutorialInfo |= (long)eTutorial_0.Skill_Upgrade_2;
            User.data.nTutorialInfo |= (long)eTutorial_0.Skill_Upgrade_3;
            User.data.nTutorialInfo |= (long)eTutorial_0.Skill_Upgrade_4;
            User.data.nTutorialInfo |= (long)eTutorial_0.Skill_Upgrade_5;
        }
        if (CheckTutorial(eTutorial_0.Enter_Stage_1_0))
        {
            User.data.nTutorialInfo |= (long)eTutorial_0.Enter_Stage_1_1;
            User.data.nTutorialInfo |= (long)eTutorial_0.Enter_Stage_1_2;
        }

        if (CheckTutorial(eTutorial_0.Equip_Item_0))
        {
            User.data.nTutorialInfo |= (long)eTutorial_0.Equip_Item_1;
            User.data.nTutorialInfo |= (long)eTutorial_0.Equip_Item_2;
            User.data.nTutorialInfo |= (long)eTutorial_0.Equip_Item_3;
            User.data.nTutorialInfo |= (long)eTutorial_0.Equip_Item_4;
            User.data.nTutorialInfo |= (long)eTutorial_0.Equip_Item_5;
            User.data.nTutorialInfo |= (long)eTutorial_0.Equip_Item_6;
            User.data.nTutorialInfo |= (long)eTutorial_0.Equip_Item_7;
            User.data.nTutorialInfo |= (long)eTutorial_0.Equip_Item_8;
            User.data.nTutorialInfo |= (long)eTutorial_0.Equip_Item_9;
            User.data.nTutorialInfo |= (long)eTutorial_0.Equip_Item_10;
            User.data.nTutorialInfo |= (long)eTutorial_0.Equip_Item_11;
        }
        if (CheckTutorial(eTutorial_0.Gacha_Unit_0))
        {
            User.data.nTutorialInfo |= (long)eTutorial_0.Gacha_Unit_1;
            User.data.nTutorialInfo |= (long)eTutorial_0.Gacha_Unit_2;
            User.data.nTutorialInfo |= (long)eTutorial_0.Gacha_Unit_3;
        }
        if (CheckTutorial(eTutorial_0.Edit_Party_0))
        {
            User.data.nTutorialInfo |= (long)eTutorial_0.Edit_Party_1;
            User.data.nTutorialInfo |= (long)eTutorial_0.Edit_Party_2;
            User.data.nTutorialInfo |= (long)eTutorial_0.Edit_Party_3;
            User.data.nTutorialInfo |= (long)eTutorial_0.Edit_Party_4;
            User.data.nTutorialInfo |= (long)eTutorial_0.Edit_Party_5;
        }
        if (CheckTutorial(eTutorial_0.Upgrade_Unit_0))
        {
            User.data.nTutorialInfo |= (long)eTutorial_0.Upgrade_Unit_1;
            User.data.nTutorialInfo |= (long)eTutorial_0.Upgrade_Unit_2;
            User.data.nTutorialInfo |= (long)eTutorial_0.Upgrade_Unit_3;
            User.data.nTutorialInfo |= (long)eTutorial_0.Upgrade_Unit_4;
            User.data.nTutorialInfo |= (long)eTutorial_0.Upgrade_Unit_5;
            User.data.nTutorialInfo |= (long)eTutorial_0.Upgrade_Unit_6;
            User.data.nTutorialInfo |= (long)eTutorial_0.Upgrade_Unit_7;
            User.data.nTutorialInfo |= (long)eTutorial_0.Upgrade_Unit_8;
            User.data.nTutorialInfo |= (long)eTutorial_0.Upgrade_Unit_9;
        }
        if(CheckTutorial(eTutorial_0.Extract_Essence_0))
        {
            User.data.nTutorialInfo |= (long)eTutorial_0.Extract_Essence_1;
            User.data.nTutorialInfo |= (long)eTutorial_0.Extract_Essence_2;
            User.data.nTutorialInfo |= (long)eTutorial_0.Extract_Essence_3;
            User.data.nTutorialInfo |= (long)eTutorial_0.Extract_Essence_4;
            User.data.nTutorialInfo |= (long)eTutorial_0.Extract_Essence_5;
            User.data.nTutorialInfo |= (long)eTutorial_0.Extract_Essence_6;
        }
        if(CheckTutorial(eTutorial_0.Quest_Reward_0))
        {
            User.data.nTutorialInfo |= (long)eTutorial_0.Quest_Reward_1;
            User.data.nTutorialInfo |= (long)eTutorial_0.Quest_Reward_2;
            User.data.nTutorialInfo |= (long)eTutorial_0.Quest_Reward_3;
        }
        if(CheckTutorial(eTutorial_0.Lose_Tutorial0))
        {
            User.data.nTutorialInfo |= (long)eTutorial_0.Lose_Tutorial1;
        }
        if(CheckTutorial(eTutorial_0.Beginner_Package0))
        {
            User.data.nTutorialInfo |= (long)eTutorial_0.Beginner_Package1;
            User.data.nTutorialInfo |= (long)eTutorial_0.Beginner_Package2;
        }
        // Clearing the endless dungeon content moves the user to quarter 1. The info is reset
        // first, so the quarter 0 bits set above are dropped. Endless_Dungeon_1 to 8 are then
        // marked while Endless_Dungeon_0 stays unset, and Check_EventAfterTutorial reads that
        // unset bit to show the lobby icon once.
        if(Stage.CheckContentsClear(eStageType.EndlessDungeon))
        {
            User.data.nTutorialQuater = (int)eTutoQuater.TQ_1;
            User.data.nTutorialInfo = 0;
            User.data.nTutorialInfo |= (long)eTutorial_1.Endless_Dungeon_1;
            User.data.nTutorialInfo |= (long)eTutorial_1.Endless_Dungeon_2;
            User.data.nTutorialInfo |= (long)eTutorial_1.Endless_Dungeon_3;
            User.data.nTutorialInfo |= (long)eTutorial_1.Endless_Dungeon_4;
            User.data.nTutorialInfo |= (long)eTutorial_1.Endless_Dungeon_5;
            User.data.nTutorialInfo |= (long)eTutorial_1.Endless_Dungeon_6;
            User.data.nTutorialInfo |= (long)eTutorial_1.Endless_Dungeon_7;
            User.data.nTutorialInfo |= (long)eTutorial_1.Endless_Dungeon_8;
        }
    }

    public static void Init_Tutorial_1()
    {
        // Same pattern for quarter 1, except that some groups count as started if any of their
        // steps is set.
        if (CheckTutorial(eTutorial_1.Endless_Dungeon_0))
        {
            User.data.nTutorialInfo |= (long)eTutorial_1.Endless_Dungeon_1;
            User.data.nTutorialInfo |= (long)eTutorial_1.Endless_Dungeon_2;
            User.data.nTutorialInfo |= (long)eTutorial_1.Endless_Dungeon_3;
            User.data.nTutorialInfo |= (long)eTutorial_1.Endless_Dungeon_4;
            User.data.nTutorialInfo |= (long)eTutorial_1.Endless_Dungeon_5;
            User.data.nTutorialInfo |= (long)eTutorial_1.Endless_Dungeon_6;
            User.data.nTutorialInfo |= (long)eTutorial_1.Endless_Dungeon_7;
            User.data.nTutorialInfo |= (long)eTutorial_1.Endless_Dungeon_8;
        }
        if (CheckTutorial(eTutorial_1.Move_World_0))
        {
            User.data.nTutorialInfo |= (long)eTutorial_1.Move_World_1;
            User.data.nTutorialInfo |= (long)eTutorial_1.Move_World_2;
            User.data.nTutorialInfo |= (long)eTutorial_1.Move_World_3;
            User.data.nTutorialInfo |= (long)eTutorial_1.Move_World_4;
        }
        // Step 0 is only tested and never set. The item upgrade group is also marked once stage
        // code "Stage2002" is cleared, so a user who cleared that stage gets steps 1 to 8 without
        // the tutorial.
        if (CheckTutorial(eTutorial_1.Upgrade_Item_0) ||
            CheckTutorial(eTutorial_1.Upgrade_Item_1) ||
            CheckTutorial(eTutorial_1.Upgrade_Item_2) ||
            CheckTutorial(eTutorial_1.Upgrade_Item_3) ||
            CheckTutorial(eTutorial_1.Upgrade_Item_4) ||
            CheckTutorial(eTutorial_1.Upgrade_Item_5) ||
            CheckTutorial(eTutorial_1.Upgrade_Item_6) ||
            Stage.CheckStageClear("Stage2002"))
        {
            User.data.nTutorialInfo |= (long)eTutorial_1.Upgrade_Item_1;
            User.data.nTutorialInfo |= (long)eTutorial_1.Upgrade_Item_2;
            User.data.nTutorialInfo |= (long)eTutorial_1.Upgrade_Item_3;
            User.data.nTutorialInfo |= (long)eTutorial_1.Upgrade_Item_4;
            User.data.nTutorialInfo |= (long)eTutorial_1.Upgrade_Item_5;
            User.data.nTutorialInfo |= (long)eTutorial_1.Upgrade_Item_6;
            User.data.nTutorialInfo |= (long)eTutorial_1.Upgrade_Item_7;
            User.data.nTutorialInfo |= (long)eTutorial_1.Upgrade_Item_8;
        }
        // Any of Item_Make 0 to 4 marks steps 1 to 12 of the item making group.
        if (CheckTutorial(eTutorial_1.Item_Make_0) ||
            CheckTutorial(eTutorial_1.Item_Make_1) ||
            CheckTutorial(eTutorial_1.Item_Make_2) ||
            CheckTutorial(eTutorial_1.Item_Make_3) ||
            CheckTutorial(eTutorial_1.Item_Make_4))
        {
            User.data.nTutorialInfo |= (long)eTutorial_1.Item_Make_1;
            User.data.nTutorialInfo |= (long)eTutorial_1.Item_Make_2;
            User.data.nTutorialInfo |= (long)eTutorial_1.Item_Make_3;
            User.data.nTutorialInfo |= (long)eTutorial_1.Item_Make_4;
            User.data.nTutorialInfo |= (long)eTutorial_1.Item_Make_5;
            User.data.nTutorialInfo |= (long)eTutorial_1.Item_Make_6;
            User.data.nTutorialInfo |= (long)eTutorial_1.Item_Make_7;
            User.data.nTutorialInfo |= (long)eTutorial_1.Item_Make_8;
            User.data.nTutorialInfo |= (long)eTutorial_1.Item_Make_9;
            User.data.nTutorialInfo |= (long)eTutorial_1.Item_Make_10;
            User.data.nTutorialInfo |= (long)eTutorial_1.Item_Make_11;
            User.data.nTutorialInfo |= (long)eTutorial_1.Item_Make_12;
        }
        // Any Random_Boss step marks Random_Boss_0_1 and steps 1 to 12.
        if (CheckTutorial(eTutorial_1.Random_Boss_0) ||
            CheckTutorial(eTutorial_1.Random_Boss_0) ||
            CheckTutorial(eTutorial_1.Random_Boss_1) ||
            CheckTutorial(eTutorial_1.Random_Boss_2) ||
            CheckTutorial(eTutorial_1.Random_Boss_3) ||
            CheckTutorial(eTutorial_1.Random_Boss_4) ||
            CheckTutorial(eTutorial_1.Random_Boss_5) ||
            CheckTutorial(eTutorial_1.Random_Boss_6))
        {
            User.data.nTutorialInfo |= (long)eTutorial_1.Random_Boss_0_1;
            User.data.nTutorialInfo |= (long)eTutorial_1.Random_Boss_1;
            User.data.nTutorialInfo |= (long)eTutorial_1.Random_Boss_2;
            User.data.nTutorialInfo |= (long)eTutorial_1.Random_Boss_3;
            User.data.nTutorialInfo |= (long)eTutorial_1.Random_Boss_4;
            User.data.nTutorialInfo |= (long)eTutorial_1.Random_Boss_5;
            User.data.nTutorialInfo |= (long)eTutorial_1.Random_Boss_6;
            User.data.nTutorialInfo |= (long)eTutorial_1.Random_Boss_7;
            User.data.nTutorialInfo |= (long)eTutorial_1.Random_Boss_8;
            User.data.nTutorialInfo |= (long)eTutorial_1.Random_Boss_9;
            User.data.nTutorialInfo |= (long)eTutorial_1.Random_Boss_10;
            User.data.nTutorialInfo |= (long)eTutorial_1.Random_Boss_11;
            User.data.nTutorialInfo |= (long)eTutorial_1.Random_Boss_12;
        }
        // Battle arena counts as started if step 0 or step 1 is set.
        if (CheckTutorial(eTutorial_1.Battle_Arena_0) ||
            CheckTutorial(eTutorial_1.Battle_Arena_1))
        {
            User.data.nTutorialInfo |= (long)eTutorial_1.Battle_Arena_1;
            User.data.nTutorialInfo |= (long)eTutorial_1.Battle_Arena_2;
        }

        if (CheckTutorial(eTutorial_1.Wanted_Area_0))
        {
            User.data.nTutorialInfo |= (long)eTutorial_1.Wanted_Area_1;
            User.data.nTutorialInfo |= (long)eTutorial_1.Wanted_Area_2;
        }

        if (CheckTutorial(eTutorial_1.Battle_Raid_0))
        {
            User.data.nTutorialInfo |= (long)eTutorial_1.Battle_Raid_1;
        }
        // Finishing the labyrinth step moves the user to quarter 3; the quarter 1 bits are cleared
        // from the info.
        if (CheckTutorial(eTutorial_1.Labyyinth_Dungeon_0))
        {
            User.data.nTutorialInfo |= (long)eTutorial_1.Labyyinth_Dungeon_1;
            User.data.nTutorialQuater = (int)eTutoQuater.TQ_3;
            User.data.nTutorialInfo = 0;
        }
    }
    public static void Init_Tutorial_2()
    {
        // Marks story steps 2 to 15 done once step 1 is, using the explicit quarter overload.
        // TutorialStoryUpdate then finds every "next step" already done, and none of its branches
        // fire.
        if (CheckTutorial((int)eTutoQuater.TQ_2, (long)eTutorial_2.TutorialStory_1))
        {
            User.data.nTutorialInfo |= (long)eTutorial_2.TutorialStory_2;
            User.data.nTutorialInfo |= (long)eTutorial_2.TutorialStory_3;
            User.data.nTutorialInfo |= (long)eTutorial_2.TutorialStory_4;
            User.data.nTutorialInfo |= (long)eTutorial_2.TutorialStory_5;
            User.data.nTutorialInfo |= (long)eTutorial_2.TutorialStory_6;
            User.data.nTutorialInfo |= (long)eTutorial_2.TutorialStory_7;
            User.data.nTutorialInfo |= (long)eTutorial_2.TutorialStory_8;
            User.data.nTutorialInfo |= (long)eTutorial_2.TutorialStory_9;
            User.data.nTutorialInfo |= (long)eTutorial_2.TutorialStory_10;
            User.data.nTutorialInfo |= (long)eTutorial_2.TutorialStory_11;
            User.data.nTutorialInfo |= (long)eTutorial_2.TutorialStory_12;
            User.data.nTutorialInfo |= (long)eTutorial_2.TutorialStory_13;
            User.data.nTutorialInfo |= (long)eTutorial_2.TutorialStory_14;
            User.data.nTutorialInfo |= (long)eTutorial_2.TutorialStory_15;
        }
    }

    public static void Init_Tutorial_3()
    {
        // The check passes when the user is in quarter 3 with the bit set, or in a later quarter.
        // Tutorial_Frosiland1 is set again along with steps 2 to 4.
        if (CheckTutorial((int)eTutoQuater.TQ_3, (long)eTutorial_3.Tutorial_Frosiland1))
        {
            User.data.nTutorialInfo |= (long)eTutorial_3.Tutorial_Frosiland1;
            User.data.nTutorialInfo |= (long)eTutorial_3.Tutorial_Frosiland2;
            User.data.nTutorialInfo |= (long)eTutorial_3.Tutorial_Frosiland3;
            User.data.nTutorialInfo |= (long)eTutorial_3.Tutorial_Frosiland4;
        }
    }

    /// <summary>
    /// Performs exactly one action per call, tested in this order. If the current line is still
    /// typing, Skip_Typing completes it and the call ends. Otherwise a following line that is not
    /// "-1" is shown, so "-1" ends the line list. Next, if the data has a touch direction and the
    /// prompt is not up, the prompt is shown. Failing all of these, the dialogue closes and
    /// ProcEndCmd runs. The method always returns true.
    /// </summary>
    public static bool ProcTutorial()
    {
        // m_nStep is -1 while a chapter title is up, so there is no line whose typing could be
        // skipped.
        if (m_data != null && m_nStep >= 0)
        {
            if (CpUI_QuestMent.Skip_Typing(T_KW.Get(m_data.aLineInfo[m_nStep].line)))
                return true;
        }

        if (m_data != null && m_nStep + 1 < m_data.aLineInfo.Length &&
            m_data.aLineInfo[m_nStep + 1].line != "-1")
        {
            m_nStep++;

            CpUI_QuestMent.Show(true, m_data.aLineInfo[m_nStep]);
        }
        else if (m_data != null && m_data.nDir != -1 && m_bTouch == false)
        {
            // Highlight area: x and y come from the data, and a width or height of -1 becomes a
            // default of 50.
            Vector4 vSelectArea;
            vSelectArea.x = m_data.nX;
            vSelectArea.y = m_data.nY;
            vSelectArea.z = (m_data.nWidth == -1) ? 50 : m_data.nWidth;// Vector4의 z, aWidth(둥근부분의 크기)는 도우미메세지의 크기이다.
            vSelectArea.w = (m_data.nHeight == -1) ? 50 : m_data.nHeight;

            CpUI_QuestMent.Show_Touch(m_data.nDir, vSelectArea, m_data.nMsgBox, m_data.cmd, m_data.nCmdVal);

            if(m_data.HelpMsg != "-1")
            {
                CpUI_QuestMent.Show_HelpMsg(T_KW.Get(m_data.HelpMsg));
            }
            m_bTouch = true;
        }
        else if (m_data == null)
        {
            return true;
        }
        else
        {
            // Reached on the call after the touch prompt, or when the lines have run out and nDir
            // is -1.
            CpUI_QuestMent.Close();
            ProcEndCmd();
        }

        return true;
    }

    /// <summary>
    /// Starts a story dialogue from StoryTbl rather than TutorialTbl. It returns false for an empty
    /// code, for "-1", or for the same code as the previous call. No progress bit is set or sent;
    /// the code is only marked as seen in PlayerPrefs.
    /// </summary>
    public static bool StartStageTutorial(string strCode)
    {
        if ( strCode.Length <= 0 || strCode == "-1")
            return false;

        if(m_strStage == strCode)
            return false;

        m_strStage = strCode;

        m_data = new CTutorialData();
        if (m_data == null)
        {
            CpDebug.Log("홍길동에게 문의하세요.");
            return false;
        }

        // If the code has no StoryTbl row, CopyToStoryData returns early and m_data stays as
        // freshly constructed.
        CopyToStoryData(strCode);

        // A data value of nToLobby 1 raises RewardSys.m_bLobbyEvent.
        if (m_data.nToLobby == 1)
            RewardSys.m_bLobbyEvent = true;

        m_nStep = 0;
        m_bTouch = false;

        // Stores "1" under the stage code joined with the player's PlayerPrefs ID.
        PlayerPrefs.SetString(strCode + User.PlayerPrefsID, "1");

        if(m_data.EventTitle != "-1")
            CpUI_QuestMent.Show_Chapter(true, m_data.EventTitle, m_data.EventDesc);
        else if(m_data.aLineInfo[m_nStep].line != "-1")
            CpUI_QuestMent.Show(true, m_data.aLineInfo[m_nStep], false, false);
        
        return true;
    }

    public static void CopyToStoryData(string strCode)
    {
        // Resets the touch fields, then copies the code, index, lines and nToLobby from the story
        // row. Because nDir is -1, ProcTutorial closes after the last line without a touch step.
        // The loop runs over m_data.aLineInfo's length, so the row must hold at least that many
        // lines.
        CStoryData tbl = StoryTbl.GetData(strCode);
        if(tbl == null)
        { 
            CpDebug.Log("홍길동에게 문의하세요.");
            return;
        }

        m_data.nDir = -1;
        m_data.nIdx = -1;
        m_data.nWidth = 0;
        m_data.nHeight = 0;
        m_data.nX = 0;
        m_data.nY = 0;
        m_data.HelpMsg = string.Empty;
        m_data.EventTitle = "-1";
        m_data.EventDesc = "-1";

        m_data.Code = tbl.Code;
        m_data.nIdx = tbl.nIdx;
        for(int i =0; i< m_data.aLineInfo.Length; i++)
        {
            m_data.aLineInfo[i] = tbl.aLineInfo[i];
        }
        m_data.nToLobby = tbl.nToLobby;
    }

    public static void CheckChangeQuater(int nQuater)
    {
        // Clears nTutorialInfo when nQuater differs from the saved quarter. It does not change the
        // quarter itself; SendTutorial does that right after calling it.
        if (User.data.nTutorialQuater == nQuater)
            return;

        User.data.nTutorialInfo = 0;
    }

    public static void SendTutorial(long tutorial)
    {
        // Adds the bit to the ignore-quarter mask and sends the whole mask, not just the new bit,
        // with byTutorialClear 0. Example: a mask of 0b0101 plus bit 0b0010 sends 0b0111.
        User.data.nTutorial_IgnoreQuater |= tutorial;

        NETWORK.Protocol.TUTORIAL_IGNORE_QUATER_REQ_C_TO_S send = new NETWORK.Protocol.TUTORIAL_IGNORE_QUATER_REQ_C_TO_S(true);
        send.tutorialInfo = User.data.nTutorial_IgnoreQuater;
        send.byTutorialClear = 0;

        NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.USER, (byte)NETWORK.Protocol.USER.TUTORIAL_IGNORE_QUATER_REQ, send);
        CpDebug.Log("SendTutorial Ignore");
    }

    public static void SendTutorial(int nQuater, long tutorial)
    {
        // 쿼터가 달라지면 값을 초기화 한다.
        CheckChangeQuater(nQuater);

        User.data.nTutorialQuater = nQuater;
        User.data.nTutorialInfo |= tutorial;

        // Quarter TQ_2 and story mode only update local data. Every other call sends the full info
        // mask together with the saved quarter.
        if (nQuater == (int)eTutoQuater.TQ_2 || m_bStoryTutorial)
            return;

        NETWORK.Protocol.TUTORIAL_REQ_C_TO_S send = new NETWORK.Protocol.TUTORIAL_REQ_C_TO_S(true);
        send.tutorialInfo = User.data.nTutorialInfo;
        send.byTutorialClear = 0;
             send.nQuater = User.data.nTutorialQuater;

        NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.USER, (byte)NETWORK.Protocol.USER.TUTORIAL_REQ,  send);
        CpDebug.Log("SendTutorial");
    }

    public static void Cheat_SendTutorial(int nQuater, long tutorial)
    {
        // Sets the quarter and the bit without the quarter-change reset and without the TQ_2 or
        // story mode check, so it always sends. It then logs the resulting quarter and mask.
        User.data.nTutorialQuater = nQuater;
        User.data.nTutorialInfo |= tutorial;

        NETWORK.Protocol.TUTORIAL_REQ_C_TO_S send = new NETWORK.Protocol.TUTORIAL_REQ_C_TO_S(true);
        send.tutorialInfo = User.data.nTutorialInfo;
        send.byTutorialClear = 0;
        send.nQuater = User.data.nTutorialQuater;

        NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.USER, (byte)NETWORK.Protocol.USER.TUTORIAL_REQ, send);
        CpDebug.Log("Cheat Tutorial - " + User.data.nTutorialQuater + " : " + User.data.nTutorialInfo);
    }

    public static bool IsTutorialIng(eTutorial_0 tutorial)
    {
        // The typed wrappers bind each enum to its quarter before comparing.
        return IsTutorialIng((int)eTutoQuater.TQ_0, (long)tutorial);
    }

    public static bool IsTutorialIng(eTutorial_1 tutorial)
    {
        return IsTutorialIng((int)eTutoQuater.TQ_1, (long)tutorial);
    }

    public static bool IsTutorialIng(eTutorial_2 tutorial)
    {
        return IsTutorialIng((int)eTutoQuater.TQ_2, (long)tutorial);
    }

    public static bool IsTutorialIng(eTutorial_3 tutorial)
    {
        return IsTutorialIng((int)eTutoQuater.TQ_3, (long)tutorial);
    }

    public static bool IsTutorialIng(int nQuater, long tutorial)
    {
        // True only when the last tutorial started has this quarter and this bit. It does not
        // check whether that tutorial's dialogue is still open.
        bool bIng = false;

        if (m_nQuater == nQuater &&
            m_eTutorial == tutorial)
        {
            bIng = true;
        }

        return bIng;
    }

    public static bool StartTutorial(eTutorial_0 tutorial)
    {
        // The typed start wrappers refuse any quarter the user has already passed.
        if(User.data.nTutorialQuater > (int)eTutoQuater.TQ_0)
            return false;

        return StartTutorial((int)eTutoQuater.TQ_0, (long)tutorial);
    }

    public static bool StartTutorial(eTutorial_1 tutorial)
    {
        if (User.data.nTutorialQuater > (int)eTutoQuater.TQ_1)
            return false;

        return StartTutorial((int)eTutoQuater.TQ_1, (long)tutorial);
    }

    public static bool StartTutorial(eTutorial_2 tutorial)
    {
        // There is no passed-quarter check for TQ_2, so the core method's own test decides.
        return StartTutorial((int)eTutoQuater.TQ_2, (long)tutorial);
    }

    public static bool StartTutorial(eTutorial_3 tutorial)
    {
        if (User.data.nTutorialQuater > (int)eTutoQuater.TQ_3)
            return false;

        return StartTutorial((int)eTutoQuater.TQ_3, (long)tutorial);
    }

    public static bool StartTutorial(eTutorial_IgnoreQuter tutorial)
    {
        // Starts a tutorial tracked in the ignore-quarter mask. If the bit is already set, it
        // returns true without showing anything. It returns false for a negative value, a repeat
        // of the current tutorial, or a missing table row. Otherwise it mirrors StartTutorial(int,
        // long), but reads TutorialTbl with 4 as the first argument and records the bit through
        // SendTutorial(long).
        long lTutorial = (long)tutorial;
        if (lTutorial < 0)
            return false;

        // 쿼터와 관계없이 이미 완료한 튜토리얼은 실행하지 않는다.
        if ((User.data.nTutorial_IgnoreQuater & lTutorial) != 0)
            return true;

        if (m_eTutorial == lTutorial)
            return false;

        m_eTutorial = lTutorial;

        // m_eTutorial is set before loading, so after a missing row the next call with the same
        // value also returns false at the repeat check.
        m_data = TutorialTbl.GetData(4, m_eTutorial);
        if (m_data == null)
        {
            CpDebug.Log("홍길동에게 문의하세요.");
            return false;
        }

        m_nStep = 0;
        m_bTouch = false;
        // m_bStop pauses TutorialStoryUpdate until UpdateStopDelay clears it.
        m_bStop = true;

        // The bit is recorded before anything is shown, so the step counts as done even if its
        // dialogue is never finished.
        SendTutorial(lTutorial);

        if (m_data.EventTitle != "-1")
        {
            CpUI_QuestMent.Show_Chapter(true, m_data.EventTitle, m_data.EventDesc);
            m_nStep--;
            return true;
        }

        // A first line of "-1" means there is no dialogue to show first, and the touch prompt goes
        // up at once. If nDir is also -1, nothing is shown here.
        if (m_data.aLineInfo[m_nStep].line == "-1")
        {
            if (m_data.nDir != -1)
            {
                Vector4 vSelectArea;
                vSelectArea.x = m_data.nX;
                vSelectArea.y = m_data.nY;
                vSelectArea.z = (m_data.nWidth == -1) ? 50 : m_data.nWidth;
                vSelectArea.w = (m_data.nHeight == -1) ? 50 : m_data.nHeight;

                CpUI_QuestMent.Show(true, m_data.aLineInfo[m_nStep]);
                CpUI_QuestMent.Show_Touch(m_data.nDir, vSelectArea, m_data.nMsgBox, m_data.cmd, m_data.nCmdVal);

                if (m_data.HelpMsg != "-1")
                {
                    CpUI_QuestMent.Show_HelpMsg(T_KW.Get(m_data.HelpMsg));
                }

                m_bTouch = true;
            }
        }
        else
        {
            CpUI_QuestMent.Show(true, m_data.aLineInfo[m_nStep]);
        }

        return true;
    }

    /// <summary>
    /// Core start for quarter tutorials. Example: with a saved quarter of 1, a call for (0, bit)
    /// returns true without starting if that bit is set in the quarter 1 info. A call with the same
    /// quarter and bit as the last start returns false, so repeated calls start a step only once.
    /// On success it loads TutorialTbl data, records the bit and shows the first screen.
    /// </summary>
    public static bool StartTutorial(int nQuater, long lTutorial)
    {
        // A saved quarter of 4 blocks every quarter tutorial.
        if (User.data.nTutorialQuater == 4)
            return false;

        if (lTutorial < 0 || nQuater < 0)
            return false;

        // 현재 이전의 쿼터가 아닌 최신 쿼터 데이터의 값들과 비교하여 이미 완료한 튜토리얼은 실행하지 않는다.
        if(User.data.nTutorialQuater > nQuater &&
            (User.data.nTutorialInfo & lTutorial) > 0)
        {
            return true;
        }

        // 이전 튜토리얼과 다르면 시작한다.
        if (m_eTutorial == lTutorial && m_nQuater == nQuater)
            return false;

        m_nQuater = nQuater;
        m_eTutorial = lTutorial;

        // As in the ignore-quarter overload, the current tutorial is set before loading, so a
        // missing row is not retried with the same values.
        m_data = TutorialTbl.GetData(m_nQuater, m_eTutorial);
        if (m_data == null)
        {
            CpDebug.Log("홍길동에게 문의하세요.");
            return false;
        }

        m_nStep = 0;
        m_bTouch = false;
        m_bStop = true;

        // For TQ_2 this only sets the local bit, and TutorialStoryUpdate reads that bit to move
        // its script on.
        SendTutorial(nQuater, lTutorial);

        if(m_data.EventTitle != "-1")
        {
            CpUI_QuestMent.Show_Chapter(true, m_data.EventTitle, m_data.EventDesc);
            m_nStep--;
            return true;
        }

        if (m_data.aLineInfo[m_nStep].line == "-1")
        {
            if (m_data.nDir != -1)
            {
                Vector4 vSelectArea;
                vSelectArea.x = m_data.nX;
                vSelectArea.y = m_data.nY;
                vSelectArea.z = (m_data.nWidth == -1) ? 50 : m_data.nWidth;//// Vector4의 z, aWidth(둥근부분의 크기)는 도우미메세지의 크기이다.
                vSelectArea.w = (m_data.nHeight == -1) ? 50 : m_data.nHeight; ;

                CpUI_QuestMent.Show(true, m_data.aLineInfo[m_nStep]);
                CpUI_QuestMent.Show_Touch(m_data.nDir, vSelectArea, m_data.nMsgBox, m_data.cmd, m_data.nCmdVal);

                if (m_data.HelpMsg != "-1")
                {
                    CpUI_QuestMent.Show_HelpMsg(T_KW.Get(m_data.HelpMsg));
                }
                
                m_bTouch = true;
            }
        }
        else
        {
            CpUI_QuestMent.Show(true, m_data.aLineInfo[m_nStep]);
        }

        return true;
    }

    /// <summary>
    /// Runs the same steps as the parameterless ProcTutorial; the argument is only written to the
    /// debug log.
    /// </summary>
    public static bool ProcTutorial(long tutorial)
    {
        CpDebug.Log(tutorial);

        if (m_data != null && m_nStep >= 0)
        {
            if (CpUI_QuestMent.Skip_Typing(T_KW.Get(m_data.aLineInfo[m_nStep].line)))
                return true;
        }

        if (m_data != null && m_nStep + 1 < m_data.aLineInfo.Length &&
            m_data.aLineInfo[m_nStep + 1].line != "-1" )
        {
            m_nStep++;

            CpUI_QuestMent.Show(true, m_data.aLineInfo[m_nStep]);
        }
        else if (m_data != null && m_data.nDir != -1 && m_bTouch == false)
        {
            Vector4 vSelectArea;
            vSelectArea.x = m_data.nX;
            vSelectArea.y = m_data.nY;
            vSelectArea.z = (m_data.nWidth == -1) ? 50 : m_data.nWidth;//// Vector4의 z, aWidth(둥근부분의 크기)는 도우미메세지의 크기이다.
            vSelectArea.w = (m_data.nHeight == -1) ? 50 : m_data.nHeight;

            CpUI_QuestMent.Show_Touch(m_data.nDir, vSelectArea, m_data.nMsgBox, m_data.cmd, m_data.nCmdVal);

            if (m_data.HelpMsg != "-1")
            {
                CpUI_QuestMent.Show_HelpMsg(T_KW.Get(m_data.HelpMsg));
            }
            m_bTouch = true;
        }
        else if( m_data == null)
        {
            return true;
        }
        else
        {
            CpUI_QuestMent.Close();
            ProcEndCmd();
        }
        
        return true;
    }

    public static void ProcEndCmd()
    {
        // Runs the data's end command. If cmd does not parse to a command (CNT), the method
        // returns and m_data is kept. Otherwise the value goes into slot 0, and m_data is cleared
        // before ProcessCmd runs, so a tutorial started by the command itself keeps the data it
        // loads.
        eCmd eCmd = CpCmd.GetCmdFromString(m_data.cmd);
        if (eCmd == eCmd.CNT)
            return;

        m_aCmdValue[0] = m_data.nCmdVal;

        m_data = null;
        CpCmd.ProcessCmd(eCmd, m_aCmdValue, string.Empty, null, true);
    }

    public static void RecvTutorial(ref NETWORK.Protocol.TUTORIAL_RES_S_TO_C recv)
    {
        // Overwrites the local info and the clear flag with the server's reply; the quarter is not
        // taken from this reply.
        User.data.nTutorialInfo = recv.nTutorialInfo;
        User.data.byTutorialClear = recv.byTutorialClear;
    }

    public static void RecvTutorial_IgnoreQuater(ref NETWORK.Protocol.TUTORIAL_IGNORE_QUATER_RES_S_TO_C recv)
    {
        // Shares byTutorialClear with RecvTutorial, so whichever reply arrives last decides that
        // flag.
        User.data.nTutorial_IgnoreQuater = recv.nTutorialInfo;
        User.data.byTutorialClear = recv.byTutorialClear;
    }

    public static bool CheckTutorial(eTutorial_0 tutorial)
    {
        // The typed wrappers bind each enum to its quarter before the bit test.
        return CheckTutorial((int)eTutoQuater.TQ_0, (long)tutorial);
    }

    public static bool CheckTutorial(eTutorial_1 tutorial)
    {
        return CheckTutorial((int)eTutoQuater.TQ_1, (long)tutorial);
    }

    public static bool CheckTutorial(eTutorial_2 tutorial)
    {
        return CheckTutorial((int)eTutoQuater.TQ_2, (long)tutorial);
    }

    public static bool CheckTutorial(eTutorial_3 tutorial)
    {
        return CheckTutorial((int)eTutoQuater.TQ_3, (long)tutorial);
    }

    public static bool CheckTutorial(eTutorial_IgnoreQuter tutorial)
    {
        // Cheat.m_bTutorialSkip makes every check report the step as done.
        if (Cheat.m_bTutorialSkip)
            return true;

        if ((User.data.nTutorial_IgnoreQuater & (long)tutorial) != 0)
            return true;

        return false;
    }

    public static bool CheckTutorial(int nQuater, long tutorial)
    {
        // Example: with a saved quarter of 1, any quarter 0 step is done, a quarter 1 step depends
        // on its bit, and quarter 2 and 3 steps are not done.
        if (Cheat.m_bTutorialSkip)
            return true;

        if (nQuater < User.data.nTutorialQuater)
            return true;

        if ((nQuater == User.data.nTutorialQuater) &&
            (User.data.nTutorialInfo & tutorial) != 0 )
            return true;

        return false;
    }

    public static void Check_EventAfterTutorial()
    {
        // 무한의 탑 튜토리얼 전과 클리어 후에 파랑 몹 알림
        if (!CheckTutorial(eTutorial_1.Endless_Dungeon_0))
        {
            // 튜토리얼 진행 후에 몹 알림이 한번도 없었을 경우
            if (!PlayerPrefs.HasKey("ED_" + User.PlayerPrefsID) || PlayerPrefs.GetString("ED_" + User.PlayerPrefsID) != "1")
            {
                // 클리어 체크
                if (Stage.CheckContentsClear(eStageType.EndlessDungeon))
                {
                    // btn표시
                    CpUI_LobbyEx.Open_EnableIcon(CpUI_LobbyEx.eOpenIcon.EndlessDungeon);
                    PlayerPrefs.SetString("ED_" + User.PlayerPrefsID,"1");
                }
            }
        }
    }

    public static void EnterAfterTutorial()
    {
        // 튜토리얼 후 출현
        if (CheckTutorial(eTutorial_0.Skill_Upgrade_0) && !CheckTutorial(eTutorial_0.Skill_Upgrade_1))
        {
            StartTutorial(eTutorial_0.Skill_Upgrade_1);
        }
        if (CheckTutorial(eTutorial_0.Equip_Item_0) && !CheckTutorial(eTutorial_0.Equip_Item_1))
        {
            StartTutorial(eTutorial_0.Equip_Item_1);
        }
        // Edit_Party_2 is tested before the block below starts Edit_Party_1. In a call that starts
        // step 1, step 2 therefore waits for a later call.
        if (CheckTutorial(eTutorial_0.Edit_Party_1) && CheckTutorial(eTutorial_0.Edit_Party_0) && !CheckTutorial(eTutorial_0.Edit_Party_2))
        {
            StartTutorial(eTutorial_0.Edit_Party_2);
        }
        if (CheckTutorial(eTutorial_0.Edit_Party_0) && CheckTutorial(eTutorial_0.Gacha_Unit_3) && !CheckTutorial(eTutorial_0.Edit_Party_1))
        {
            StartTutorial(eTutorial_0.Edit_Party_1);
        }
        if (!CheckTutorial(eTutorial_0.Upgrade_Unit_1) && CheckTutorial(eTutorial_0.Upgrade_Unit_0))
        {
            StartTutorial(eTutorial_0.Upgrade_Unit_1);
        }
        if (!CheckTutorial(eTutorial_0.Extract_Essence_1) && CheckTutorial(eTutorial_0.Extract_Essence_0))
        {
            StartTutorial(eTutorial_0.Extract_Essence_1);
        }
        if (!CheckTutorial(eTutorial_0.Beginner_Package1) && CheckTutorial(eTutorial_0.Beginner_Package0))
        {
            StartTutorial(eTutorial_0.Beginner_Package1);
        }

        if (!CheckTutorial(eTutorial_1.Item_Make_1) && CheckTutorial(eTutorial_1.Item_Make_0))
        {
            StartTutorial(eTutorial_1.Item_Make_1);
        }
    }

    public static void Tutorial_Exception(eTutorial_0 num)
    {
        // Marks the later steps of a group done locally, without sending, when its first step is
        // passed in. Other values change nothing.
        if (num == eTutorial_0.Skill_Upgrade_0)
        {
            User.data.nTutorialInfo |= (long)eTutorial_0.Skill_Upgrade_1;
            User.data.nTutorialInfo |= (long)eTutorial_0.Skill_Upgrade_2;
            User.data.nTutorialInfo |= (long)eTutorial_0.Skill_Upgrade_3;
            User.data.nTutorialInfo |= (long)eTutorial_0.Skill_Upgrade_4;
            User.data.nTutorialInfo |= (long)eTutorial_0.Skill_Upgrade_5;
        }
        if (num == eTutorial_0.Equip_Item_0)
        {
            User.data.nTutorialInfo |= (long)eTutorial_0.Equip_Item_1;
            User.data.nTutorialInfo |= (long)eTutorial_0.Equip_Item_2;
            User.data.nTutorialInfo |= (long)eTutorial_0.Equip_Item_3;
            User.data.nTutorialInfo |= (long)eTutorial_0.Equip_Item_4;
            User.data.nTutorialInfo |= (long)eTutorial_0.Equip_Item_5;
            User.data.nTutorialInfo |= (long)eTutorial_0.Equip_Item_6;
            User.data.nTutorialInfo |= (long)eTutorial_0.Equip_Item_7;
            User.data.nTutorialInfo |= (long)eTutorial_0.Equip_Item_8;
            User.data.nTutorialInfo |= (long)eTutorial_0.Equip_Item_9;
            User.data.nTutorialInfo |= (long)eTutorial_0.Equip_Item_10;
            User.data.nTutorialInfo |= (long)eTutorial_0.Equip_Item_11;
        }
        if (num == eTutorial_0.Upgrade_Unit_0)
        {
            User.data.nTutorialInfo |= (long)eTutorial_0.Upgrade_Unit_1;
            User.data.nTutorialInfo |= (long)eTutorial_0.Upgrade_Unit_2;
            User.data.nTutorialInfo |= (long)eTutorial_0.Upgrade_Unit_3;
            User.data.nTutorialInfo |= (long)eTutorial_0.Upgrade_Unit_4;
            User.data.nTutorialInfo |= (long)eTutorial_0.Upgrade_Unit_5;
            User.data.nTutorialInfo |= (long)eTutorial_0.Upgrade_Unit_6;
            User.data.nTutorialInfo |= (long)eTutorial_0.Upgrade_Unit_7;
            User.data.nTutorialInfo |= (long)eTutorial_0.Upgrade_Unit_8;
            User.data.nTutorialInfo |= (long)eTutorial_0.Upgrade_Unit_9;
        }
        if (num == eTutorial_0.Extract_Essence_0)
        {
            User.data.nTutorialInfo |= (long)eTutorial_0.Extract_Essence_1;
            User.data.nTutorialInfo |= (long)eTutorial_0.Extract_Essence_2;
            User.data.nTutorialInfo |= (long)eTutorial_0.Extract_Essence_3;
            User.data.nTutorialInfo |= (long)eTutorial_0.Extract_Essence_4;
            User.data.nTutorialInfo |= (long)eTutorial_0.Extract_Essence_5;
            User.data.nTutorialInfo |= (long)eTutorial_0.Extract_Essence_6;
        }
    }

    public static void Tutorial_Exception(eTutorial_1 num)
    {
        // Marks Upgrade_Item_2 to 8; step 1 is not set here.
        if (num == eTutorial_1.Upgrade_Item_0)
        {
            User.data.nTutorialInfo |= (long)eTutorial_1.Upgrade_Item_2;
            User.data.nTutorialInfo |= (long)eTutorial_1.Upgrade_Item_3;
            User.data.nTutorialInfo |= (long)eTutorial_1.Upgrade_Item_4;
            User.data.nTutorialInfo |= (long)eTutorial_1.Upgrade_Item_5;
            User.data.nTutorialInfo |= (long)eTutorial_1.Upgrade_Item_6;
            User.data.nTutorialInfo |= (long)eTutorial_1.Upgrade_Item_7;
            User.data.nTutorialInfo |= (long)eTutorial_1.Upgrade_Item_8;
        }
    }
    ////스토리를 스테이지와 연결하여 실행하는 방식
    public static void TutorialStoryStart()
    {
        // Sets up the scripted story battle and does nothing if stage "Tuto00001" is missing. The
        // timers are reset to the same values as their field initializers, so a repeat run is
        // paced like the first.
        CStageData tbl = StageTbl.GetData("Tuto00001");
        if (tbl == null) return;

        m_bStop = false;
        m_nStoryStep = 0;
        m_fStopDelay = 0f;
        m_fStoryNexTime_1 = 1.5f;
        m_fStoryNexTime_2 = 3f;
        m_fStoryNexTime_3 = 3f;
        m_fStoryNexTime_4 = 2f;
        m_fStoryNexTime_5 = 1f;
        m_fStoryNexTime_6 = 0.5f;
        m_fStoryNexTime_7 = 0.5f;
        m_fStoryNexTime_8 = 5f;
        m_fStoryNexTime_9 = 8.25f;
        m_fStoryNexTime_10 = 1f;
        m_fStoryNexTime_11 = 3f;
        m_fStoryNexTime_12 = 1f;
        m_fStoryNexTime_13 = 4f;
        m_fStoryNexTime_14 = 0.5f;
        m_fSpecalSkill1 = 0.5f;
        m_fSpecalSkill2 = 8f;
        m_fPassiveSkill = 1f;
        m_nUnitIdx = -1;
        m_nSkillIdx = -1;
        m_fStepTime = 0.5f;

        // Builds a fresh stage from the table row and sets that row's StageType to Tutorial. It
        // then resets the mob index, clears all units and switches to the battle scene.
        Stage.m_Stage = new CStage();
        Stage.m_Stage.tbl = tbl;
        Stage.m_Stage.code = tbl.Code;
        Stage.m_Stage.tbl.StageType = eStageType.Tutorial;

        Stage.m_nMobIdx = 0;
        UnitMgr.ClearAll();

        SceneMgr.ChangeScene(eScene.Battle, eUI.Battle, false);
    }

    // 다음 단계로 넘어가기 전 지연 시간이 지나면 단계를 종료하고 게임을 멈춘다.
    private static void UpdateStopDelay(ref float fNextTime)
    {
        // Clears the stop that StartTutorial set earlier in the same update, so the script keeps
        // running while the delay counts down.
        m_bStop = false;
        m_fStopDelay -= Time.deltaTime;
        if (m_fStopDelay < 0f)
        {
            // Parking the timer at 100 (at or above 99) tells the next timer that its predecessor
            // has finished. Time is frozen only when the dialogue UI exists. Time.deltaTime is
            // then 0, so no story timer moves until timeScale is nonzero again.
            fNextTime = 100f;
            if (CpUI_QuestMent.m_This != null)
                Time.timeScale = 0f;
        }
    }

    public static void TutorialStoryUpdate()
    {
        // Each call moves the story script on by one update. It first counts down the timer of the
        // current step; then, for any step whose timer is negative, it starts the next story
        // tutorial and runs the stop delay. Example: timer 1 starts at 1.5. Once it is negative,
        // step 2 starts, m_fStopDelay becomes 0.5 and the same call clears the stop. About 0.5 s
        // later timer 1 is parked at 100, which lets timer 2 (3 s) start counting.
        if (m_bLoseTutorial && m_eLoseType != eLoseType.CNT && CpUI_QuestMent.m_This == null)
        {
            CpUI_Tutorial_Lose.Show(true, m_eLoseType);
            m_bLoseTutorial = false;
            m_eLoseType = eLoseType.CNT;
        }

        // The lose popup is handled before this return, so it can appear outside story mode as
        // well.
        if (!m_bStoryTutorial || m_bStop || Stage.m_Stage == null)
            return;

        // Filled by Stage.CheckUnitCondition; only the return value is used here.
        bool bUnitCondition = false;

        // 단계별 대기 시간 감소
        if (CheckTutorial(eTutorial_2.TutorialStory_1) && !CheckTutorial(eTutorial_2.TutorialStory_2))
            m_fStoryNexTime_1 -= Time.deltaTime;
        // Each timer counts only while the previous one is parked and its own step is the current
        // one, so the timers run one after another.
        if (m_fStoryNexTime_1 >= 99f && CheckTutorial(eTutorial_2.TutorialStory_2) && !CheckTutorial(eTutorial_2.TutorialStory_3))
            m_fStoryNexTime_2 -= Time.deltaTime;
        if (m_fStoryNexTime_2 >= 99f && CheckTutorial(eTutorial_2.TutorialStory_3) && !CheckTutorial(eTutorial_2.TutorialStory_4))
        {
            m_fPassiveSkill = -1f;
            m_fStoryNexTime_3 -= Time.deltaTime;
        }
        if (m_fStoryNexTime_3 >= 99f && CheckTutorial(eTutorial_2.TutorialStory_4) && !CheckTutorial(eTutorial_2.TutorialStory_5))
            m_fStoryNexTime_4 -= Time.deltaTime;
        if (m_fStoryNexTime_4 >= 99f && CheckTutorial(eTutorial_2.TutorialStory_5) && !CheckTutorial(eTutorial_2.TutorialStory_6))
            m_fStoryNexTime_5 -= Time.deltaTime;
        if (m_fStoryNexTime_5 >= 99f && CheckTutorial(eTutorial_2.TutorialStory_6) && !CheckTutorial(eTutorial_2.TutorialStory_7))
            m_fStoryNexTime_6 -= Time.deltaTime;
        // Step 7's timer drops by a full 1 per call while the unit condition holds, not by frame
        // time, so from 0.5 it goes negative on the first call that meets the condition.
        if (m_fStoryNexTime_6 >= 99f && CheckTutorial(eTutorial_2.TutorialStory_7) && !CheckTutorial(eTutorial_2.TutorialStory_8) && Stage.CheckUnitCondition(ref bUnitCondition))
            m_fStoryNexTime_7--;
        if (m_fStoryNexTime_7 >= 99f && CheckTutorial(eTutorial_2.TutorialStory_8) && !CheckTutorial(eTutorial_2.TutorialStory_9))
            m_fStoryNexTime_8 -= Time.deltaTime;
        if (m_fStoryNexTime_8 >= 99f && CheckTutorial(eTutorial_2.TutorialStory_9) && !CheckTutorial(eTutorial_2.TutorialStory_10))
        {
            m_fSpecalSkill1 -= Time.deltaTime;
            m_fSpecalSkill2 -= Time.deltaTime;
            m_fStoryNexTime_9 -= Time.deltaTime;
        }
        if (m_fStoryNexTime_9 >= 99f && CheckTutorial(eTutorial_2.TutorialStory_10) && !CheckTutorial(eTutorial_2.TutorialStory_11))
            m_fStoryNexTime_10 -= Time.deltaTime;
        if (m_fStoryNexTime_10 >= 99f && CheckTutorial(eTutorial_2.TutorialStory_11) && !CheckTutorial(eTutorial_2.TutorialStory_12))
            m_fStoryNexTime_11 -= Time.deltaTime;
        if (m_fStoryNexTime_11 >= 99f && CheckTutorial(eTutorial_2.TutorialStory_12) && !CheckTutorial(eTutorial_2.TutorialStory_13))
            m_fStoryNexTime_12 -= Time.deltaTime;
        if (m_fStoryNexTime_12 >= 99f && CheckTutorial(eTutorial_2.TutorialStory_13) && !CheckTutorial(eTutorial_2.TutorialStory_14))
            m_fStoryNexTime_13 -= Time.deltaTime;
        // Step 14 has no countdown; its timer goes straight to -1 once the unit condition holds.
        if (m_fStoryNexTime_13 >= 99f && CheckTutorial(eTutorial_2.TutorialStory_14) && !CheckTutorial(eTutorial_2.TutorialStory_15) && Stage.CheckUnitCondition(ref bUnitCondition))
            m_fStoryNexTime_14 = -1f;

        // 1단계
        if (m_fStoryNexTime_1 < 0f && CheckTutorial(eTutorial_2.TutorialStory_1) && !CheckTutorial(eTutorial_2.TutorialStory_2))
        {
            m_nUnitIdx = 0;
            m_nSkillIdx = 0;
            // The delay is set before StartTutorial, so the UpdateStopDelay call just below, in
            // this same update, sees the fresh value.
            m_fStopDelay = m_fStepTime;
            StartTutorial(eTutorial_2.TutorialStory_2);
        }
        if (m_fStoryNexTime_1 < 0f && CheckTutorial(eTutorial_2.TutorialStory_1) && CheckTutorial(eTutorial_2.TutorialStory_2))
            UpdateStopDelay(ref m_fStoryNexTime_1);

        // 2단계
        if (m_fStoryNexTime_2 < 0f && CheckTutorial(eTutorial_2.TutorialStory_2) && !CheckTutorial(eTutorial_2.TutorialStory_3))
        {
            // As step 3 starts, enemy slot 1 begins casting skill 0 and gets a highlight.
            CUnit enemy = UnitMgr.GetEnemyAt(1);
            if (enemy != null)
            {
                enemy.ProcStartSkillCasting(0);
                Stage.ProcHighlight(eHighlight.Start, enemy, eHighlightType.Solo, 0);
            }
            m_fStopDelay = m_fStepTime;
            StartTutorial(eTutorial_2.TutorialStory_3);
        }
        if (m_fStoryNexTime_2 < 0f && CheckTutorial(eTutorial_2.TutorialStory_3))
            UpdateStopDelay(ref m_fStoryNexTime_2);

        // 3단계
        if (m_fPassiveSkill < 0f && CheckTutorial(eTutorial_2.TutorialStory_3) && !CheckTutorial(eTutorial_2.TutorialStory_4))
            Stage.m_ActorCamera.ctrl.Fov(5f, 10f);
        if (m_fStoryNexTime_3 < 0f && CheckTutorial(eTutorial_2.TutorialStory_3) && !CheckTutorial(eTutorial_2.TutorialStory_4))
        {
            m_fStopDelay = m_fStepTime;
            StartTutorial(eTutorial_2.TutorialStory_4);
        }
        // Works like UpdateStopDelay, and also calls Fov(10, 10) when the delay ends.
        if (m_fStoryNexTime_3 < 0f && CheckTutorial(eTutorial_2.TutorialStory_4))
        {
            m_bStop = false;
            m_fStopDelay -= Time.deltaTime;
            if (m_fStopDelay < 0f)
            {
                Stage.m_ActorCamera.ctrl.Fov(10f, 10f);
                m_fStoryNexTime_3 = 100f;
                if (CpUI_QuestMent.m_This != null)
                    Time.timeScale = 0f;
            }
        }

        // 4단계
        if (m_fStoryNexTime_4 < 0f && CheckTutorial(eTutorial_2.TutorialStory_4) && !CheckTutorial(eTutorial_2.TutorialStory_5))
        {
            // Step 5 records unit 0 and skill 6.
            m_nUnitIdx = 0;
            m_nSkillIdx = 6;
            m_fStopDelay = m_fStepTime;
            StartTutorial(eTutorial_2.TutorialStory_5);
        }
        if (m_fStoryNexTime_4 < 0f && CheckTutorial(eTutorial_2.TutorialStory_5))
            UpdateStopDelay(ref m_fStoryNexTime_4);

        // 5단계
        if (m_fStoryNexTime_5 < 0f && CheckTutorial(eTutorial_2.TutorialStory_5) && !CheckTutorial(eTutorial_2.TutorialStory_6))
        {
            m_fStopDelay = m_fStepTime;
            StartTutorial(eTutorial_2.TutorialStory_6);
        }
        if (m_fStoryNexTime_5 < 0f && CheckTutorial(eTutorial_2.TutorialStory_6))
            UpdateStopDelay(ref m_fStoryNexTime_5);

        // 6단계
        if (m_fStoryNexTime_6 < 0f && CheckTutorial(eTutorial_2.TutorialStory_6) && !CheckTutorial(eTutorial_2.TutorialStory_7))
        {
            m_fStopDelay = m_fStepTime;
            StartTutorial(eTutorial_2.TutorialStory_7);
        }
        if (m_fStoryNexTime_6 < 0f && CheckTutorial(eTutorial_2.TutorialStory_7))
            UpdateStopDelay(ref m_fStoryNexTime_6);

        // 7단계
        if (m_fStoryNexTime_7 < 0f && CheckTutorial(eTutorial_2.TutorialStory_7) && !CheckTutorial(eTutorial_2.TutorialStory_8))
        {
            m_fStopDelay = m_fStepTime;
            StartTutorial(eTutorial_2.TutorialStory_8);
        }
        if (m_fStoryNexTime_7 < 0f && CheckTutorial(eTutorial_2.TutorialStory_8))
            UpdateStopDelay(ref m_fStoryNexTime_7);

        // 8단계
        if (m_fStoryNexTime_8 < 0f && CheckTutorial(eTutorial_2.TutorialStory_8) && !CheckTutorial(eTutorial_2.TutorialStory_9))
        {
            m_fStopDelay = m_fStepTime;
            StartTutorial(eTutorial_2.TutorialStory_9);
        }
        if (m_fStoryNexTime_8 < 0f && CheckTutorial(eTutorial_2.TutorialStory_9))
            UpdateStopDelay(ref m_fStoryNexTime_8);

        // 9단계 - 적 필살기
        if (m_fSpecalSkill1 < 0f && CheckTutorial(eTutorial_2.TutorialStory_9) && !CheckTutorial(eTutorial_2.TutorialStory_10))
        {
            // The enemy casts skill 6 with a 0.5 s casting time, a special gauge of 1500 and a
            // highlight. The timer is parked only when the enemy exists, so a missing enemy is
            // retried on every update.
            CUnit enemy = UnitMgr.GetEnemyAt(1);
            if (enemy != null)
            {
                enemy.Skill[6].tbl.fCastingTime = 0.5f;
                enemy.Info.data.nSpecial = 1500;
                enemy.ProcStartSkillCasting(6);
                Stage.ProcHighlight(eHighlight.Start, enemy, eHighlightType.Solo, 6);
                m_fSpecalSkill1 = 100f;
            }
        }
        if (m_fSpecalSkill2 < 0f && CheckTutorial(eTutorial_2.TutorialStory_9) && !CheckTutorial(eTutorial_2.TutorialStory_10))
        {
            // The second cast uses a 2 s casting time and no highlight.
            CUnit enemy = UnitMgr.GetEnemyAt(1);
            if (enemy != null)
            {
                enemy.Skill[6].tbl.fCastingTime = 2f;
                enemy.Info.data.nSpecial = 1500;
                enemy.ProcStartSkillCasting(6);
                m_fSpecalSkill2 = 100f;
            }
        }
        if (m_fStoryNexTime_9 < 0f && CheckTutorial(eTutorial_2.TutorialStory_9) && !CheckTutorial(eTutorial_2.TutorialStory_10))
        {
            // Step 10 records unit 1 and skill 1.
            m_nUnitIdx = 1;
            m_nSkillIdx = 1;
            m_fStopDelay = m_fStepTime;
            StartTutorial(eTutorial_2.TutorialStory_10);
        }
        if (m_fStoryNexTime_9 < 0f && CheckTutorial(eTutorial_2.TutorialStory_10))
            UpdateStopDelay(ref m_fStoryNexTime_9);

        // 10단계
        if (m_fStoryNexTime_10 < 0f && CheckTutorial(eTutorial_2.TutorialStory_10) && !CheckTutorial(eTutorial_2.TutorialStory_11))
        {
            m_fStopDelay = m_fStepTime;
            StartTutorial(eTutorial_2.TutorialStory_11);
        }
        if (m_fStoryNexTime_10 < 0f && CheckTutorial(eTutorial_2.TutorialStory_11))
            UpdateStopDelay(ref m_fStoryNexTime_10);

        // 11단계 - 아군 필살기 게이지 충전
        if (m_fStoryNexTime_11 < 0f && CheckTutorial(eTutorial_2.TutorialStory_11) && !CheckTutorial(eTutorial_2.TutorialStory_12))
        {
            // The three allies' special gauges are filled only if all three slots are occupied;
            // the step starts either way.
            if (UnitMgr.GetAllyAt(0) != null && UnitMgr.GetAllyAt(1) != null && UnitMgr.GetAllyAt(2) != null)
            {
                for (int i = 0; i < 3; i++)
                {
                    UnitMgr.GetAllyAt(i).Info.data.nSpecial = 1500;
                    Stage.UpdateSpecialGage(UnitMgr.GetAllyAt(i));
                }
            }
            m_fStopDelay = m_fStepTime;
            StartTutorial(eTutorial_2.TutorialStory_12);
        }
        if (m_fStoryNexTime_11 < 0f && CheckTutorial(eTutorial_2.TutorialStory_12))
            UpdateStopDelay(ref m_fStoryNexTime_11);

        // 12단계
        if (m_fStoryNexTime_12 < 0f && CheckTutorial(eTutorial_2.TutorialStory_12) && !CheckTutorial(eTutorial_2.TutorialStory_13))
        {
            m_fStopDelay = m_fStepTime;
            StartTutorial(eTutorial_2.TutorialStory_13);
        }
        if (m_fStoryNexTime_12 < 0f && CheckTutorial(eTutorial_2.TutorialStory_13))
            UpdateStopDelay(ref m_fStoryNexTime_12);

        // 13단계
        if (m_fStoryNexTime_13 < 0f && CheckTutorial(eTutorial_2.TutorialStory_13) && !CheckTutorial(eTutorial_2.TutorialStory_14))
        {
            m_fStopDelay = m_fStepTime;
            StartTutorial(eTutorial_2.TutorialStory_14);
        }
        if (m_fStoryNexTime_13 < 0f && CheckTutorial(eTutorial_2.TutorialStory_14))
            UpdateStopDelay(ref m_fStoryNexTime_13);

        // 14단계
        if (m_fStoryNexTime_14 < 0f && CheckTutorial(eTutorial_2.TutorialStory_14) && !CheckTutorial(eTutorial_2.TutorialStory_15))
        {
            // The last step has no stop delay, and its timer is not parked.
            StartTutorial(eTutorial_2.TutorialStory_15);
        }
    }

    public static void FrostLandTutorial(int nStep)
    {
        // Step 0 starts Frosiland2. Step 1 starts Frosiland3 only while the world map UI is open,
        // and changes the Frostland button's texture. Other values do nothing.
        switch (nStep)
        {
            case 0:
                StartTutorial(eTutorial_3.Tutorial_Frosiland2);
                break;
            case 1:
                if (CpUI_WorldMap.m_This == null)
                    return;

                StartTutorial(eTutorial_3.Tutorial_Frosiland3);
                CpTweenCmd.Texture(CpUI_WorldMap.m_This.m_utFrostlandBtn.gameObject, "UITexture_Icon_Etc", "Btn_worldmap_ship00", 0f, false, eShader.Alpha);
                break;
        }
    }

    public static int TutorialLongtoInt(int Quater, long tutorial)
    {
        // Returns i when tutorial equals 2^i, with i below the quarter's count (63, 40, 15 or 5).
        // Example: quarter 1 and 32 give 5. A value that is not a single bit, or lies past the
        // count, or comes with another quarter returns 0, the same as 2^0.
        int nCount = 0;
        if (Quater == 0)
            nCount = 63;
        else if (Quater == 1)
            nCount = 40;
        else if (Quater == 2)
            nCount = 15;
        else if (Quater == 3)
            nCount = 5;

        for (int i = 0; i < nCount; i++)
        {
            if (tutorial == (long)System.Math.Pow(2d, i))
                return i;
        }

        return 0;
    }

    public static string TutorialInttoString(int Quater, long tutorial)
    {
        // Builds a readable name by mapping the bit index to a group prefix through index ranges.
        // Example: quarter 0 and 2^27 give index 27; 27 falls in the Gacha_Unit_ range, so the
        // result is "Gacha_Unit_0_27".
        int nIdx = TutorialLongtoInt(Quater, tutorial);
        string strName = null;

        if (Quater == 0)
        {
            if (nIdx <= 3) strName = "Enter_Stage_";
            else if (nIdx == 4) strName = "Use_Battle_Skill_";
            else if (nIdx <= 10) strName = "Skill_Upgrade_";
            else if (nIdx <= 13) strName = "Enter_Stage_";
            else if (nIdx <= 25) strName = "Equip_Item_";
            else if (nIdx == 26) strName = "Use_AutoButton_";
            else if (nIdx <= 30) strName = "Gacha_Unit_";
            else if (nIdx <= 36) strName = "Edit_Party_";
            else if (nIdx <= 46) strName = "Upgrade_Unit_";
            else if (nIdx <= 53) strName = "Extract_Essence_";
            else if (nIdx <= 57) strName = "Quest_Reward_";
            else if (nIdx <= 59) strName = "Lose_Tutorial0_";
            else if (nIdx <= 62) strName = "Beginner_Package_";
        }
        else if (Quater == 1)
        {
            if (nIdx == 0) strName = "Promote_Grade_";
            else if (nIdx <= 8) strName = "Endless_Dungeon_";
            else if (nIdx <= 12) strName = "Move_World_";
            else if (nIdx == 13) strName = "Stage_Clear_";
            else if (nIdx <= 20) strName = "Upgrade_Item_";
            else if (nIdx <= 25) strName = "Item_Make_";
            else if (nIdx == 26) strName = "Stage_Clear_";
            else if (nIdx <= 33) strName = "Random_Boss_";
            else if (nIdx <= 35) strName = "Battle_Arena_";
            else if (nIdx <= 37) strName = "Wanted_Area_";
            else if (nIdx == 38) strName = "Battle_Riad_";
            else if (nIdx == 39) strName = "Labyrinth_Dungeon_";
        }
        else if (Quater == 2)
        {
            strName = "TutorialStory_";
        }
        else if (Quater == 3)
        {
            strName = "Tutorial_Frosilland_";
        }

        // No prefix fits, for example for a quarter of 4 or above, so the result is empty.
        if (strName == null)
            return string.Empty;

        // The format string inserts Quater and then nIdx; with Quater 1 and bit 2^5 the result is
        // "Endless_Dungeon_1_5".
        return string.Format(strName + "{0}_{1}", Quater, nIdx);
    }
}

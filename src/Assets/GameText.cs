/*
 * Loads a language-specific text table from Resources into langMap, an integer-keyed map, and
 * serves lookups that add a category prefix to a caller's local id. Init and initDatabase both run
 * CountryDetect, which makes sure the DISPLAY_LANGUAGE preference exists, then langPath and
 * intTextList. intTextList parses "id#text" lines, lets later duplicates overwrite earlier ones,
 * then initialises SciValueFormat and fires the stored callback. Most getters use the map indexer,
 * so a missing key throws KeyNotFoundException. GetRoomName, GetProjectName and GetShopItemName
 * return null instead.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using AssemblyCSharp;

public class GameText
{
    /// <summary>
    /// Set only by initDatabase. intTextList invokes it after the map has loaded.
    /// </summary>
    private GameText.FinishAction callback;


    /// <summary>
    /// Filled by intTextList. Keys are the full ids from the text file, such as prefix plus local
    /// id.
    /// </summary>
    public Dictionary<int, string> langMap = new Dictionary<int, string>();

    /// <summary>
    /// Each prefix is an offset added to the caller's local id. For example, GetFloor(5) reads key
    /// 1005.
    /// </summary>
    private int FLOOR_PREFIX = 1000;

    private int BUILDING_PREFIX = 2000;

    private int BUTTON_PREFIX = 3000;

    private int MESSAGE_PREFIX = 4000;

    private int OTHER_PREFIX = 5000;

    private int ITEM_PREFIX = 6000;

    /// <summary>
    /// Has no initializer, so it is 0, and GetResType(type) reads key type itself.
    /// </summary>
    private int RESTYPE_PREFIX;

    private int MISSION_PREFIX = 10000;

    private int FLOORBOXTYPE_PREFIX = 20000;

    private int ACTION_PREFIX = 30000;

    private int ACTOR_MESSAGE_PREFIX = 50000;

    private int ACTOR_PREFIX = 60000;

    private int ATTRIBUTES_PREFIX = 70000;

    private int JOB_TYPE_PREFIX = 110000;

    private int EMPLOYEE_NAME_PREFIX = 130000;

    private int POSITION_NAME_PREFIX = 145000;

    private int POSITION_BUFF_PREFIX = 146000;

    private int CUSTOMER_NAME_PREFIX = 149000;

    private int CONSTRUCTION_TOOL_PREFIX = 210000;

    private int ACCESSORY_PREFIX = 250000;

    private int RARITY_PREFIX = 400000;

    private int BOXRARITY_PREFIX = 410000;

    private int ROOM_TYPE_PREFIX = 500000;

    private int RICH_NAME_PREFIX = 480000;

    private int ELECTION_NAME_PREFIX = 510000;

    private int WHITE_HOUSE_NAME_PREFIX = 520000;

    private int MAP_HOUSE_NAME_PREFIX = 530000;

    private int ROOM_NAME_PREFIX = 600000;

    private int PROJECT_NAME_PREFIX = 700000;

    private int DECO_NAME_PREFIX = 750000;

    private int DECO_EFFECT_PREFIX = 760000;

    private int MAINUNLOCK_NAME_PREFIX = 160000;

    /// <summary>
    /// Same value as BUILDING_PREFIX, so GetAbilityName(n) and GetBuilding(n) read the same entry.
    /// </summary>
    private int ABILITY_NAME_PREFIX = 2000;

    private int INVENTORY_NAME_PREFIX = 90000;

    private int HOTELNAME_PREFIX = 98000;

    private int FLOOR_BUFF_EFFECT_PREFIX = 300000;

    /// <summary>
    /// Used with grade * 10 + variant by GetMonthlyComment.
    /// </summary>
    private int MONTHLY_COMMENT_PREFIX = 7100000;

    private int NEWS_RAND_WORD = 7200000;

    /// <summary>
    /// Base for GetCustRandWord, which adds 10000 plus an event-and-mood offset.
    /// </summary>
    private int CUST_RAND_WORD = 8500000;

    private int SKILL_DES = 141000;

    /// <summary>
    /// These colour codes replace the &lt;GREEN&gt; and &lt;ORANGE&gt; tokens in GetColorizeString.
    /// </summary>
    private string ConstGreenCode = "#63F529";

    private string ConstOrangeCode = "#FFCD00";

    private static Dictionary<string, int> ho;

    public string Dummy = string.Empty;

    public string[] MainUnlockName = new string[6];

    private int ENEMYNAME_PREFIX = 202000;

    public GameText()
    {
    }

    /// <summary>
    /// Created eagerly, so getInstance never returns null. Init later swaps in whichever object it
    /// is called on.
    /// </summary>
    private static GameText instance = new GameText();

    public static GameText getInstance()
    {
        return GameText.instance;
    }

    /// <summary>
    /// Makes this object the shared instance before loading. Exceptions from loading propagate to
    /// the caller, unlike in initDatabase.
    /// </summary>
    public void Init()
    {
        GameText.instance = this;
        GameText.CountryDetect();
        this.langPath();
        this.intTextList();
    }

    /// <summary>
    /// The action must be stored before loading because intTextList calls it at its very end. If
    /// anything throws first, the exception is only logged and the action is never called. Unlike
    /// Init, this does not replace the shared instance.
    /// </summary>
    public void initDatabase(MonoBehaviour mono, GameText.FinishAction action)
    {

        this.callback = action;
        try
        {
            GameText.CountryDetect();
            this.langPath();
            this.intTextList();
        }
        catch (Exception ex)
        {
            UnityEngine.Debug.LogError(ex.ToString());
        }
    }

    public static string GetLanguage()
    {
        return GameText.CountryDetect();
    }

    /// <summary>
    /// On first run the language is chosen and saved. Traditional or Simplified Chinese systems get
    /// "Chinese". Japanese and every other system get "English". After that the saved value is
    /// returned, defaulting to "English", so any other language name can only come from code
    /// elsewhere writing the preference.
    /// </summary>
    public static string CountryDetect()
    {
        if (!PlayerPrefs.HasKey("DISPLAY_LANGUAGE"))
        {
            if (Application.systemLanguage == SystemLanguage.ChineseTraditional || Application.systemLanguage == SystemLanguage.ChineseSimplified)
            {
                PlayerPrefs.SetString("DISPLAY_LANGUAGE", "Chinese");
                return "Chinese";
            }
            if (Application.systemLanguage == SystemLanguage.Japanese)
            {
                PlayerPrefs.SetString("DISPLAY_LANGUAGE", "English");
                return "English";
            }
            PlayerPrefs.SetString("DISPLAY_LANGUAGE", "English");
        }
        return PlayerPrefs.GetString("DISPLAY_LANGUAGE", "English");
    }

    /// <summary>
    /// Maps the saved language name to a Resources path. A missing preference reads as an empty
    /// string, and it and any unknown name fall back to the same path as "Chinese".
    /// </summary>
    private string langPath()
    {
        string language = PlayerPrefs.GetString("DISPLAY_LANGUAGE");
        switch (language)
        {
            case "Chinese":
                {
                    return "TextAsset/TextDatabase";
                }
            case "English":
                {
                    return "TextAsset/TextDatabase_EN";
                }
            case "Japanese":
                {
                    return "TextAsset/TextDatabase_JP";
                }
            case "German":
                {
                    return "TextAsset/TextDatabase_DE";
                }
            case "Italian":
                {
                    return "TextAsset/TextDatabase_IT";
                }
            case "French":
                {
                    return "TextAsset/TextDatabase_FR";
                }
            case "Spanish":
                {
                    return "TextAsset/TextDatabase_SP";
                }
            case "Korean":
                {
                    return "TextAsset/TextDatabase_KR";
                }
            case "Thai":
                {
                    return "TextAsset/TextDatabase_TI";
                }
            case "Chinese_Simp":
                {
                    return "TextAsset/TextDatabase_SC";
                }
            case "Portuguese":
                {
                    return "TextAsset/TextDatabase_PG";
                }
            case "Russian":
                {
                    return "TextAsset/TextDatabase_RS";
                }
        }
        return "TextAsset/TextDatabase";
    }

    /// <summary>
    /// Splits on '\n' only, so a trailing '\r' from CRLF files stays at the end of the text field.
    /// Lines starting with '#' are skipped. Other lines are split on '#': fields[0] is the numeric
    /// id, fields[1] is the text, and anything after a second '#' is dropped. Example: "1005#Lobby"
    /// sets langMap[1005] to "Lobby". A non-numeric id, or a line without '#', throws inside the
    /// try; the exception is logged and only that line is skipped.
    /// </summary>
    private void intTextList()
    {
        TextAsset textAsset = Resources.Load(this.langPath()) as TextAsset;
        string text = textAsset.text;
        string[] lines = text.Split(new char[]
        { '\n'});
        string existingText = string.Empty;
        for (int i = 0; i < lines.Length; i++)
        {
            string line = lines[i];
            if (!line.StartsWith("#"))
            {
                string[] fields = line.Split(new char[]
                {'#'});
                if (!(fields[0] == string.Empty) && !(fields[0].Trim() == string.Empty))
                {
                    try
                    {
                        // When the id already exists its text is overwritten, so the last line
                        // with a given id wins.
                        if (this.langMap.TryGetValue(int.Parse(fields[0]), out existingText))
                        {
                            this.langMap[int.Parse(fields[0])] = fields[1];
                        }
                        else
                        {
                            this.langMap.Add(int.Parse(fields[0]), fields[1]);
                        }
                    }
                    catch (Exception ex)
                    {
                        UnityEngine.Debug.LogError("error = " + fields[0] + " " + ex.ToString());
                    }
                }
            }
        }
        // Runs only after every line has been read, and before the callback, so the callback sees
        // both the map and the sci value map ready.
        SciValueFormat.InitSciValueMap();
        if (this.callback != null)
        {
            this.callback();
        }
    }

    /// <summary>
    /// Turns each [NEWLINE] token into a CRLF line break.
    /// </summary>
    public string GetStringNewLineFormat(string _msg)
    {
        return _msg.Replace("[NEWLINE]", "\r\n");
    }

    /// <summary>
    /// Same as above, but [NEWLINE] becomes a single space.
    /// </summary>
    public string GetStringNewLineFormat_NULL(string _msg)
    {
        return _msg.Replace("[NEWLINE]", " ");
    }

    /// <summary>
    /// Cuts to at most _length characters and appends "..." only if something was cut. For example,
    /// ("Hotel", 3) gives "Hot...", while ("Hotel", 10) returns "Hotel" unchanged.
    /// </summary>
    public string SubStringLength(string _str, int _length)
    {
        string text = _str.Substring(0, Mathf.Min(_length, _str.Length));
        return string.Format("{0}{1}", text, (_str.Length <= text.Length) ? string.Empty : "...");
    }

    /// <summary>
    /// Flattens line breaks to spaces and removes the "(L)" and "(XMas)" markers, in that order.
    /// </summary>
    public string GetMelsatixBuilding(string _msg)
    {
        string text;
        text = _msg.Replace("[NEWLINE]", " ");
        text = text.Replace("(L)", string.Empty);
        text = text.Replace("(XMas)", string.Empty);
        return text;
    }

    public string GetResType(int type)
    {
        return this.langMap[this.RESTYPE_PREFIX + type];
    }

    public string GetFloor(int type)
    {
        return this.langMap[this.FLOOR_PREFIX + type];
    }

    public string GetBuilding(int type)
    {
        return this.langMap[this.BUILDING_PREFIX + type];
    }

    public string GetItem(int type)
    {
        return this.langMap[this.ITEM_PREFIX + type];
    }

    public string GetButton(int type)
    {
        return this.langMap[this.BUTTON_PREFIX + type];
    }

    public string GetMessage(int type)
    {
        return this.langMap[this.MESSAGE_PREFIX + type];
    }

    public string GetOther(int type)
    {
        return this.langMap[this.OTHER_PREFIX + type];
    }

    public string GetMission(int type)
    {
        return this.langMap[this.MISSION_PREFIX + type];
    }

    public string GetFloorBoxType(int type)
    {
        return this.langMap[this.FLOORBOXTYPE_PREFIX + type];
    }

    public string GetActionType(int type)
    {
        return this.langMap[this.ACTION_PREFIX + type];
    }

    public string GetActorMessage(int type)
    {
        return this.langMap[this.ACTOR_MESSAGE_PREFIX + type];
    }

    public string GetActor(int type)
    {
        return this.langMap[this.ACTOR_PREFIX + type];
    }

    public string GetAttributes(int type)
    {
        return this.langMap[this.ATTRIBUTES_PREFIX + type];
    }

    public string GetBoxRarity(int rarity)
    {
        return this.langMap[this.BOXRARITY_PREFIX + rarity];
    }

    public string GetRarity(int rarity)
    {
        return this.langMap[this.RARITY_PREFIX + rarity];
    }

    public string GetJobTypeName(int type)
    {
        return this.langMap[this.JOB_TYPE_PREFIX + type];
    }

    public string GetEmployeeName(int eid)
    {
        return this.langMap[this.EMPLOYEE_NAME_PREFIX + eid];
    }

    public string GetRoomType(int type)
    {
        return this.langMap[this.ROOM_TYPE_PREFIX + type];
    }

    /// <summary>
    /// Checks the key first, so an unknown building gives null rather than an exception.
    /// </summary>
    public string GetRoomName(int buildingId)
    {
        if (this.langMap.ContainsKey(this.ROOM_NAME_PREFIX + buildingId))
        {
            return this.langMap[this.ROOM_NAME_PREFIX + buildingId];
        }
        return null;
    }

    public string GetProjectName(int projectId)
    {
        if (this.langMap.ContainsKey(this.PROJECT_NAME_PREFIX + projectId))
        {
            return this.langMap[this.PROJECT_NAME_PREFIX + projectId];
        }
        return null;
    }

    /// <summary>
    /// Uses the project range with key 700000 + room * 10 + item. Room 12, item 3 reads key 700123,
    /// the same key GetProjectName(123) reads.
    /// </summary>
    public string GetShopItemName(int shopBelongRoomID, int itemId)
    {
        if (this.langMap.ContainsKey(this.PROJECT_NAME_PREFIX + shopBelongRoomID * 10 + itemId))
        {
            return this.langMap[this.PROJECT_NAME_PREFIX + shopBelongRoomID * 10 + itemId];
        }
        return null;
    }

    public string GetPositionName(int positionId)
    {
        return this.langMap[this.POSITION_NAME_PREFIX + positionId];
    }

    /// <summary>
    /// index is a full key with no prefix added. The &lt;ORANGE&gt; and &lt;GREEN&gt; tokens in
    /// that entry are replaced by the hex codes.
    /// </summary>
    public string GetColorizeString(int index)
    {
        return this.langMap[index].Replace("<ORANGE>", this.ConstOrangeCode).Replace("<GREEN>", this.ConstGreenCode);
    }

    public string GetCustomerName(int custId)
    {
        return this.langMap[this.CUSTOMER_NAME_PREFIX + custId];
    }

    /// <summary>
    /// Replaces &lt;NUM&gt; in the buff text with effectValue formatted by FormatUtils.FormatDPS.
    /// </summary>
    public string GetPositionBuff(int positionId, double effectValue)
    {
        return this.langMap[this.POSITION_BUFF_PREFIX + positionId].Replace("<NUM>", FormatUtils.FormatDPS(effectValue));
    }

    public string GetRichRankName(int rankId)
    {
        return this.langMap[this.RICH_NAME_PREFIX + rankId];
    }

    public string GetMainUnlockName(int eid)
    {
        return this.langMap[this.MAINUNLOCK_NAME_PREFIX + eid];
    }

    public string GetAbilityName(int eid)
    {
        return this.langMap[this.ABILITY_NAME_PREFIX + eid];
    }

    public string GetFloorBuffEffect(int eid)
    {
        return this.langMap[this.FLOOR_BUFF_EFFECT_PREFIX + eid];
    }

    public string GetInventoryName(int pid)
    {
        return this.langMap[this.INVENTORY_NAME_PREFIX + pid];
    }

    public string GetDecoName(int eid)
    {
        return this.langMap[this.DECO_NAME_PREFIX + eid];
    }

    public string GetDecoEffect(int eid)
    {
        return this.langMap[this.DECO_EFFECT_PREFIX + eid];
    }

    public string GetAccessoryName(int eid)
    {
        return this.langMap[this.ACCESSORY_PREFIX + eid];
    }

    public string GetElectionyName(int eid)
    {
        return this.langMap[this.ELECTION_NAME_PREFIX + eid];
    }

    /// <summary>
    /// Shifts the id by +1 then -1000 before adding the prefix. For example, eid 1004 becomes 5 and
    /// reads key 210005.
    /// </summary>
    public string GetConstructionToolName(int eid)
    {
        eid++;
        eid -= 1000;
        Debug.Log("eid = " + eid);
        return this.langMap[this.CONSTRUCTION_TOOL_PREFIX + eid];
    }

    /// <summary>
    /// Event type 0 is treated as 1. The key is 8500000 + 10000 + type * 100, plus 1 to 4 when
    /// happy or 51 to 53 when not, since Random.Range with ints excludes the max. For type 2, happy
    /// reads 8510201 to 8510204 and unhappy reads 8510251 to 8510253.
    /// </summary>
    public string GetCustRandWord(int _eventType, bool _happy)
    {
        if (_eventType == 0)
        {
            _eventType = 1;
        }
        _eventType *= 100;
        _eventType += 10000;
        if (_happy)
        {
            _eventType += UnityEngine.Random.Range(1, 5);
        }
        else
        {
            _eventType += 50;
            _eventType += UnityEngine.Random.Range(1, 4);
        }
        return this.langMap[this.CUST_RAND_WORD + _eventType];
    }

    /// <summary>
    /// The grade is divided by 3 and truncated; for example, an enum value of 7 gives 2. The
    /// variant is 1 or 2, so value 7 reads key 7100021 or 7100022.
    /// </summary>
    public string GetMonthlyComment(RankGradeEnum _rge)
    {
        int grade = (int)_rge;
        grade = (int)((float)grade / 3f);
        int variant = UnityEngine.Random.Range(1, 3);
        return this.langMap[this.MONTHLY_COMMENT_PREFIX + grade * 10 + variant];
    }

    /// <summary>
    /// Replaces &lt;NUM&gt; in the skill description at SKILL_DES + id with the given word.
    /// </summary>
    public string GetSkillDes(int id, string replaceWord)
    {
        return this.langMap[SKILL_DES + id].Replace("<NUM>", replaceWord);
    }

    /// <summary>
    /// Picks one of keys 7200001 to 7200007, because the upper bound 8 is excluded.
    /// </summary>
    public string GetNewsRandWord()
    {
        return this.langMap[this.NEWS_RAND_WORD + UnityEngine.Random.Range(1, 8)];
    }

    public string GetWhiteHouseName(int id)
    {
        return this.langMap[this.WHITE_HOUSE_NAME_PREFIX + id];
    }

    public string GetMapHouseName(int id)
    {
        return this.langMap[this.MAP_HOUSE_NAME_PREFIX + id];
    }

    public string GetHotelName(int hotelId)
    {
        return this.langMap[this.HOTELNAME_PREFIX + hotelId];
    }

    public string GetEnemyName(int EnemyId)
    {
        return this.langMap[this.ENEMYNAME_PREFIX + EnemyId];
    }

    /// <summary>
    /// The members take consecutive values starting at 201001, so the last one is 201006.
    /// </summary>
    public enum Dialog { Dialog_BattleNotOpen = 201001, Battle_AdviceMultiReward, Battle_EarnedMultiReward, Dialog_VersionUpdate, Dialog_VersionUpdateContent_01, Dialog_VersionUpdateContent_02 }

    public enum UserSetting { BonusTimeLeft = 1000, BonusStartTime = 1010, LastOpenESHDay = 1020, End = 3 }

    /// <summary>
    /// Signature of the callback fired when intTextList finishes.
    /// </summary>
    public delegate void FinishAction();
}

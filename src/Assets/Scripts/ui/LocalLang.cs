/// <summary>
/// Exposes the game's user-facing text as static, read-only string properties. Each property passes
/// a fixed key to LangMgr.GetMsgContent and returns whatever that call gives back. Nothing is
/// cached, so every read does a fresh lookup, and a string copied into a local or a label keeps the
/// text from the read that produced it. The top-level members and the nested structs only group
/// keys by screen or feature: no instance of any of these structs holds data, and the single field,
/// myLang, is a shared static. The key literal, not the property name, decides which text comes
/// back, so renaming a property leaves lookups alone, while editing a literal changes which table
/// entry is shown.
/// </summary>
public struct LocalLang
{
    /// <summary>
    /// One value for the whole process, starting at MyLang.CN, and any code can reassign it because
    /// it is public and not readonly. None of the getters in this struct read it: each passes only
    /// its key literal to LangMgr.
    /// </summary>
    public static MyLang myLang = MyLang.CN;

    /// <summary>
    /// A typical member: a get-only static property with no backing field and no setter, so callers
    /// can read it but never assign it. Two reads make two GetMsgContent calls. Code that reads it
    /// inside a per-frame loop repeats the lookup every frame, unless it stores the result once.
    /// </summary>
    public static string ROBOT_INSTRUCTION
    {
        get { return LangMgr.GetMsgContent("ROBOT_INSTRUCTION"); }
    }
    public static string ROBOT_ADD_NUM
    {
        get { return LangMgr.GetMsgContent("ROBOT_ADD_NUM"); }
    }
    /// <summary>
    /// The literal is ROBOT_BONES_LACK, with an S that the property name lacks. The table needs an
    /// entry under that spelling. Changing the literal to match the property name would ask for a
    /// different entry.
    /// </summary>
    public static string ROBOT_BONE_LACK
    {
        get { return LangMgr.GetMsgContent("ROBOT_BONES_LACK"); }
    }
    public static string ROBOT_BONE_ENERGY
    {
        get { return LangMgr.GetMsgContent("ROBOT_BONE_ENERGY"); }
    }
    public static string ROBOT_TITLE
    {
        get { return LangMgr.GetMsgContent("ROBOT_TITLE"); }
    }
    /// <summary>
    /// The key is the property name exactly. A search of the text table for ROBOT_SHUOMING leads
    /// straight back to this member.
    /// </summary>
    public static string ROBOT_SHUOMING
    {
        get { return LangMgr.GetMsgContent("ROBOT_SHUOMING"); }
    }
    public static string ROBOT_ENERGY_VALUE
    {
        get { return LangMgr.GetMsgContent("ROBOT_ENERGY_VALUE"); }
    }
    public static string ROBOT_SUPPLY
    {
        get { return LangMgr.GetMsgContent("ROBOT_SUPPLY"); }
    }
    /// <summary>
    /// The literal keeps the mixed case of the property name, an upper-case prefix with a
    /// lower-case Feed, and is passed on exactly as written. ROBOT_Hour below does the same.
    /// </summary>
    public static string ROBOT_AUTO_Feed
    {
        get { return LangMgr.GetMsgContent("ROBOT_AUTO_Feed"); }
    }
    public static string ROBOT_TIMING_FEED
    {
        get { return LangMgr.GetMsgContent("ROBOT_TIMING_FEED"); }
    }
    /// <summary>
    /// The bare key OK is separate from UITxtConst.BTNOK, Battle.Battle_Ok and
    /// CHILDREN_ACTIVITY.BTN_OK. Each of those passes its own literal, so the four can carry
    /// different text, and editing one entry changes only the members that name that key.
    /// </summary>
    public static string OK
    {
        get { return LangMgr.GetMsgContent("OK"); }
    }
    public static string ROBOT_STOP
    {
        get { return LangMgr.GetMsgContent("ROBOT_STOP"); }
    }
    public static string ROBOT_INS
    {
        get { return LangMgr.GetMsgContent("ROBOT_INS"); }
    }
    public static string ROBOT_USE_INS
    {
        get { return LangMgr.GetMsgContent("ROBOT_USE_INS"); }
    }
    /// <summary>
    /// Key ROBOT_Hour is unrelated to UITxtConst.HOUR, which reads the entry HOUR. The two can
    /// diverge in the table even though the names look alike.
    /// </summary>
    public static string ROBOT_Hour
    {
        get { return LangMgr.GetMsgContent("ROBOT_Hour"); }
    }
    /// <summary>
    /// The literal says only which message to fetch. Any time value shown with this label is
    /// supplied by the caller, because nothing here formats or computes a time.
    /// </summary>
    public static string ROBOT_DEAD_TIME
    {
        get { return LangMgr.GetMsgContent("ROBOT_DEAD_TIME"); }
    }
    /// <summary>
    /// The FAMILY_ block starts here. In this block each property passes its own name as the key,
    /// so a missing or wrong text can be traced from the table key to the property of the same
    /// name.
    /// </summary>
    public static string FAMILY_CREATE
    {
        get { return LangMgr.GetMsgContent("FAMILY_CREATE"); }
    }
    public static string FAMILY_ENTER
    {
        get { return LangMgr.GetMsgContent("FAMILY_ENTER"); }
    }
    public static string FAMILY_NAME_INFO
    {
        get { return LangMgr.GetMsgContent("FAMILY_NAME_INFO"); }
    }
    public static string FAMILY_INPUT_NAME_TAG
    {
        get { return LangMgr.GetMsgContent("FAMILY_INPUT_NAME_TAG"); }
    }
    public static string FAMILY_JOININ
    {
        get { return LangMgr.GetMsgContent("FAMILY_JOININ"); }
    }
    public static string FAMILY_CLUB
    {
        get { return LangMgr.GetMsgContent("FAMILY_CLUB"); }
    }
    public static string FAMILY_CREATE_CONDITION_TAG
    {
        get { return LangMgr.GetMsgContent("FAMILY_CREATE_CONDITION_TAG"); }
    }
    /// <summary>
    /// FAMILY_CREATE_CONDITION and FAMILY_CREATE_CONDITION_TAG above are two keys. The _TAG suffix
    /// makes a separate entry, so updating one text leaves the other unchanged.
    /// </summary>
    public static string FAMILY_CREATE_CONDITION
    {
        get { return LangMgr.GetMsgContent("FAMILY_CREATE_CONDITION"); }
    }
    public static string GET_MORE
    {
        get { return LangMgr.GetMsgContent("GET_MORE"); }
    }
    /// <summary>
    /// The literal FAMILY_My keeps the lower-case tail of the property name. It differs from
    /// FAMILY_MY_SELF further down, which reads another entry.
    /// </summary>
    public static string FAMILY_My
    {
        get { return LangMgr.GetMsgContent("FAMILY_My"); }
    }
    public static string MODIFY
    {
        get { return LangMgr.GetMsgContent("MODIFY"); }
    }
    public static string PUBLISH
    {
        get { return LangMgr.GetMsgContent("PUBLISH"); }
    }
    /// <summary>
    /// The key is passed as spelled here, DECLARTION, so the table entry must use that spelling.
    /// FAMILY_DECLARATION further down is a different key, spelled DECLARATION, and reads its own
    /// entry.
    /// </summary>
    public static string FAMILY_NO_DECLARTION
    {
        get { return LangMgr.GetMsgContent("FAMILY_NO_DECLARTION"); }
    }
    public static string FAMILY_NO_BULLETIN
    {
        get { return LangMgr.GetMsgContent("FAMILY_NO_BULLETIN"); }
    }
    /// <summary>
    /// Modify success and failure texts come as two pairs, DEL and BUL, each with a _SUC and a
    /// _FAILED key. This struct never picks between them: a caller reads the member that fits the
    /// outcome it observed.
    /// </summary>
    public static string FAMILY_DEL_MODIFY_SUC
    {
        get { return LangMgr.GetMsgContent("FAMILY_DEL_MODIFY_SUC"); }
    }
    public static string FAMILY_BUL_MODIFY_SUC
    {
        get { return LangMgr.GetMsgContent("FAMILY_BUL_MODIFY_SUC"); }
    }
    public static string FAMILY_DEL_MODIFY_FAILED
    {
        get { return LangMgr.GetMsgContent("FAMILY_DEL_MODIFY_FAILED"); }
    }
    public static string FAMILY_BUL_MODIFY_FAILED
    {
        get { return LangMgr.GetMsgContent("FAMILY_BUL_MODIFY_FAILED"); }
    }
    public static string SEND_MSG
    {
        get { return LangMgr.GetMsgContent("SEND_MSG"); }
    }
    /// <summary>
    /// The donation result follows the same success and failure split as the modify keys above.
    /// FAMILY_JUANXIAN_FAILED is the failure partner of this key.
    /// </summary>
    public static string FAMILY_JUANXIAN_SUC
    {
        get { return LangMgr.GetMsgContent("FAMILY_JUANXIAN_SUC"); }
    }
    public static string FAMILY_JUANXIAN_FAILED
    {
        get { return LangMgr.GetMsgContent("FAMILY_JUANXIAN_FAILED"); }
    }
    public static string FAMILY_SELF_JUANXIAN
    {
        get { return LangMgr.GetMsgContent("FAMILY_SELF_JUANXIAN"); }
    }
    public static string FAMILY_BONE_JUANXIAN
    {
        get { return LangMgr.GetMsgContent("FAMILY_BONE_JUANXIAN"); }
    }
    public static string FAMILY_JUANXIAN_INS
    {
        get { return LangMgr.GetMsgContent("FAMILY_JUANXIAN_INS"); }
    }
    /// <summary>
    /// Prompt label for an input field. Only text comes back: no count is checked or parsed here,
    /// so any range or zero check stays with the caller, which reads FAMILY_JUANXIAN_ZERO below if
    /// it needs a message for that case.
    /// </summary>
    public static string FAMILY_INPUT_BONENUM_TAG
    {
        get { return LangMgr.GetMsgContent("FAMILY_INPUT_BONENUM_TAG"); }
    }
    public static string FAMILY_JUANXIAN_TAG
    {
        get { return LangMgr.GetMsgContent("FAMILY_JUANXIAN_TAG"); }
    }
    public static string FAMILY_JUANXIAN_ZERO
    {
        get { return LangMgr.GetMsgContent("FAMILY_JUANXIAN_ZERO"); }
    }
    /// <summary>
    /// Three update instruction keys sit side by side: general, storage and shop. Each is a
    /// separate entry, so the storage and shop texts do not inherit wording from this general one.
    /// </summary>
    public static string FAMILY_UPDATE_INS
    {
        get { return LangMgr.GetMsgContent("FAMILY_UPDATE_INS"); }
    }
    public static string FAMILY_STORAGE_UPDATE_INS
    {
        get { return LangMgr.GetMsgContent("FAMILY_STORAGE_UPDATE_INS"); }
    }
    public static string FAMILY_SHOP_UPDATE_INS
    {
        get { return LangMgr.GetMsgContent("FAMILY_SHOP_UPDATE_INS"); }
    }
    /// <summary>
    /// Two apply messages, FAMILY_APPLY_LVL and FAMILY_APPLY_ALREADY, are kept distinct, which lets
    /// the table carry different wording for each.
    /// </summary>
    public static string FAMILY_APPLY_LVL
    {
        get { return LangMgr.GetMsgContent("FAMILY_APPLY_LVL"); }
    }
    public static string FAMILY_APPLY_ALREADY
    {
        get { return LangMgr.GetMsgContent("FAMILY_APPLY_ALREADY"); }
    }
    /// <summary>
    /// Level-up result pair. As with the other _SUC and _FAILED keys in this block, the caller
    /// decides which one applies.
    /// </summary>
    public static string FAMILY_UPLVL_SUC
    {
        get { return LangMgr.GetMsgContent("FAMILY_UPLVL_SUC"); }
    }
    public static string FAMILY_UPLVL_FAILED
    {
        get { return LangMgr.GetMsgContent("FAMILY_UPLVL_FAILED"); }
    }
    /// <summary>
    /// Create-family validation messages: an empty name, a money limit and a bone limit each read
    /// their own key. No value is compared here, so the thresholds themselves are not in this
    /// struct.
    /// </summary>
    public static string FAMILY_CREATE_NAME_NOT_NULL
    {
        get { return LangMgr.GetMsgContent("FAMILY_CREATE_NAME_NOT_NULL"); }
    }
    public static string FAMILY_CREATE_MONEY_LIMIT
    {
        get { return LangMgr.GetMsgContent("FAMILY_CREATE_MONEY_LIMIT"); }
    }
    public static string FAMILY_CREATE_BONE_LIMIT
    {
        get { return LangMgr.GetMsgContent("FAMILY_CREATE_BONE_LIMIT"); }
    }
    public static string FAMILY_STORAGE
    {
        get { return LangMgr.GetMsgContent("FAMILY_STORAGE"); }
    }
    public static string FAMILY_SHOP
    {
        get { return LangMgr.GetMsgContent("FAMILY_SHOP"); }
    }
    public static string FAMILY_DISMISS
    {
        get { return LangMgr.GetMsgContent("FAMILY_DISMISS"); }
    }
    public static string FAMILY_GONGGAO
    {
        get { return LangMgr.GetMsgContent("FAMILY_GONGGAO"); }
    }
    /// <summary>
    /// FAMILY_POST_MGR and FAMILY_POSTMRG further down are two keys that differ by an underscore
    /// and letter order. Each fetches its own entry, so editing one leaves the other as it was.
    /// </summary>
    public static string FAMILY_POST_MGR
    {
        get { return LangMgr.GetMsgContent("FAMILY_POST_MGR"); }
    }
    public static string FAMILY_PIC_MGR
    {
        get { return LangMgr.GetMsgContent("FAMILY_PIC_MGR"); }
    }
    public static string FAMILY_UPLVL_TAG
    {
        get { return LangMgr.GetMsgContent("FAMILY_UPLVL_TAG"); }
    }
    /// <summary>
    /// Spelled DECLARATION, unlike FAMILY_NO_DECLARTION above. The two literals name two table
    /// entries.
    /// </summary>
    public static string FAMILY_DECLARATION
    {
        get { return LangMgr.GetMsgContent("FAMILY_DECLARATION"); }
    }
    /// <summary>
    /// Transfer-related keys share the ZHUANGRANG and ZR stems: this one, FAMILY_ZR_ID,
    /// FAMILY_ZR_INS, FAMILY_ZR_SUC and FAMILY_ZR_FALIED. They are five independent entries, with
    /// no shared prefix lookup.
    /// </summary>
    public static string FAMILY_ZHUANGRANG
    {
        get { return LangMgr.GetMsgContent("FAMILY_ZHUANGRANG"); }
    }
    public static string FAMILY_ZR_ID
    {
        get { return LangMgr.GetMsgContent("FAMILY_ZR_ID"); }
    }
    public static string FAMILY_MGR
    {
        get { return LangMgr.GetMsgContent("FAMILY_MGR"); }
    }
    /// <summary>
    /// Generic keys without a FAMILY_ prefix, such as UPD_LVL, SHOP and LVL_TOP, can be read from
    /// any screen. A change to their entries shows up wherever they are used, not only in the
    /// family views.
    /// </summary>
    public static string UPD_LVL
    {
        get { return LangMgr.GetMsgContent("UPD_LVL"); }
    }
    public static string SHOP
    {
        get { return LangMgr.GetMsgContent("SHOP"); }
    }
    public static string LVL_TOP
    {
        get { return LangMgr.GetMsgContent("LVL_TOP"); }
    }
    public static string FAMILY_SHOP_NOT_OPEN
    {
        get { return LangMgr.GetMsgContent("FAMILY_SHOP_NOT_OPEN"); }
    }
    public static string FAMILY_MONEY_LIMIT
    {
        get { return LangMgr.GetMsgContent("FAMILY_MONEY_LIMIT"); }
    }
    public static string FAMILY_LVL_LIMIT
    {
        get { return LangMgr.GetMsgContent("FAMILY_LVL_LIMIT"); }
    }
    /// <summary>
    /// LVS_NEW_CONTENT and NEW_EVENT are generic keys placed among the family members. Their
    /// position in the struct has no effect on lookup.
    /// </summary>
    public static string LVS_NEW_CONTENT
    {
        get { return LangMgr.GetMsgContent("LVS_NEW_CONTENT"); }
    }
    public static string NEW_EVENT
    {
        get { return LangMgr.GetMsgContent("NEW_EVENT"); }
    }
    public static string FAMILY_LEAVE
    {
        get { return LangMgr.GetMsgContent("FAMILY_LEAVE"); }
    }
    public static string FAMILY_ZR_INS
    {
        get { return LangMgr.GetMsgContent("FAMILY_ZR_INS"); }
    }
    public static string FAMILY_NOT_HAVE_MEM
    {
        get { return LangMgr.GetMsgContent("FAMILY_NOT_HAVE_MEM"); }
    }
    /// <summary>
    /// The key is spelled EXITS, as in the property name, so the table entry needs that exact
    /// spelling to be found.
    /// </summary>
    public static string FAMILY_NAME_EXITS
    {
        get { return LangMgr.GetMsgContent("FAMILY_NAME_EXITS"); }
    }
    /// <summary>
    /// CONTROL_FAILED is a general failure key and not family-specific. It is separate from every
    /// _FAILED key in this block.
    /// </summary>
    public static string CONTROL_FAILED
    {
        get { return LangMgr.GetMsgContent("CONTROL_FAILED"); }
    }
    public static string FAMILY_ZR_SUC
    {
        get { return LangMgr.GetMsgContent("FAMILY_ZR_SUC"); }
    }
    /// <summary>
    /// The key FAMILY_ZR_FALIED is spelled as the property is, FALIED, which differs from the
    /// _FAILED spelling used by the other failure keys. A table entry under FAMILY_ZR_FAILED would
    /// not be reached by this member.
    /// </summary>
    public static string FAMILY_ZR_FALIED
    {
        get { return LangMgr.GetMsgContent("FAMILY_ZR_FALIED"); }
    }
    public static string FAMILY_JUAN_TISHI
    {
        get { return LangMgr.GetMsgContent("FAMILY_JUAN_TISHI"); }
    }
    public static string FAMILY_LEAVE_DOGS
    {
        get { return LangMgr.GetMsgContent("FAMILY_LEAVE_DOGS"); }
    }
    public static string FAMILY_LEADER_LEAVE
    {
        get { return LangMgr.GetMsgContent("FAMILY_LEADER_LEAVE"); }
    }
    /// <summary>
    /// FAMILY_SHESHI_MGR and FAMILY_DEVMRG further down are separate keys, as are FAMILY_MEMBER_MGR
    /// and FAMILY_MEMMRG. Each pair can show different text, because nothing here links them.
    /// </summary>
    public static string FAMILY_SHESHI_MGR
    {
        get { return LangMgr.GetMsgContent("FAMILY_SHESHI_MGR"); }
    }
    public static string FAMILY_MEMBER_MGR
    {
        get { return LangMgr.GetMsgContent("FAMILY_MEMBER_MGR"); }
    }
    public static string FAMILY_CHENGHAO
    {
        get { return LangMgr.GetMsgContent("FAMILY_CHENGHAO"); }
    }
    public static string FAMILY_EXIT
    {
        get { return LangMgr.GetMsgContent("FAMILY_EXIT"); }
    }
    /// <summary>
    /// FAMILY_UPDOWN_POST, FAMILY_UP_POST and FAMILY_DOWN_POST form three entries rather than one
    /// text with a direction filled in. A caller picks the member for the direction it needs.
    /// </summary>
    public static string FAMILY_UPDOWN_POST
    {
        get { return LangMgr.GetMsgContent("FAMILY_UPDOWN_POST"); }
    }
    public static string FAMILY_UP_POST
    {
        get { return LangMgr.GetMsgContent("FAMILY_UP_POST"); }
    }
    public static string FAMILY_DOWN_POST
    {
        get { return LangMgr.GetMsgContent("FAMILY_DOWN_POST"); }
    }
    public static string FAMILY_APPLY_IN
    {
        get { return LangMgr.GetMsgContent("FAMILY_APPLY_IN"); }
    }
    public static string FAMILY_DEL_MEMBER
    {
        get { return LangMgr.GetMsgContent("FAMILY_DEL_MEMBER"); }
    }
    /// <summary>
    /// AGREE is a bare key. It is distinct from CommConst.STR_ACCEPT and UITxtConst.BTNACCEPT, so
    /// the three can read differently.
    /// </summary>
    public static string AGREE
    {
        get { return LangMgr.GetMsgContent("AGREE"); }
    }
    public static string FAMILY_DEL
    {
        get { return LangMgr.GetMsgContent("FAMILY_DEL"); }
    }
    /// <summary>
    /// The _1 suffix makes this a fourth, separate key next to FAMILY_DOWN_POST. It is not an index
    /// into a list: nothing here turns 1 into a position.
    /// </summary>
    public static string FAMILY_DOWN_POST_1
    {
        get { return LangMgr.GetMsgContent("FAMILY_DOWN_POST_1"); }
    }
    /// <summary>
    /// Three choose-one prompts, general, member and apply, each fetch their own entry. The caller
    /// chooses one by which list had no selection.
    /// </summary>
    public static string FAMILY_CHOOSE_ONE
    {
        get { return LangMgr.GetMsgContent("FAMILY_CHOOSE_ONE"); }
    }
    public static string FAMILY_CHOOSE_ONE_MEM
    {
        get { return LangMgr.GetMsgContent("FAMILY_CHOOSE_ONE_MEM"); }
    }
    public static string FAMILY_CHOOSE_ONE_APPLY
    {
        get { return LangMgr.GetMsgContent("FAMILY_CHOOSE_ONE_APPLY"); }
    }
    /// <summary>
    /// The literal FAMILY_NO_AUTHORY is spelled AUTHORY, and so is FAMILY_AUTHORY further down.
    /// Both table keys need that spelling.
    /// </summary>
    public static string FAMILY_NO_AUTHORY
    {
        get { return LangMgr.GetMsgContent("FAMILY_NO_AUTHORY"); }
    }
    /// <summary>
    /// The message text only. No member count is read or checked in this struct.
    /// </summary>
    public static string FAMILY_NO_DELETE_ALL_MEMBER
    {
        get { return LangMgr.GetMsgContent("FAMILY_NO_DELETE_ALL_MEMBER"); }
    }
    public static string FAMILY_DISMISS_INS
    {
        get { return LangMgr.GetMsgContent("FAMILY_DISMISS_INS"); }
    }
    public static string FAMILY_DISMISS_SUC
    {
        get { return LangMgr.GetMsgContent("FAMILY_DISMISS_SUC"); }
    }
    /// <summary>
    /// FAMILY_LEADER_OWN and FAMILY_IS_LEADER are two leader-related keys, each an independent
    /// entry.
    /// </summary>
    public static string FAMILY_LEADER_OWN
    {
        get { return LangMgr.GetMsgContent("FAMILY_LEADER_OWN"); }
    }
    public static string FAMILY_IS_LEADER
    {
        get { return LangMgr.GetMsgContent("FAMILY_IS_LEADER"); }
    }
    /// <summary>
    /// GET_OUT and PUT_IN are short generic keys. Any screen reading them shares their text, so a
    /// change applies to every such use.
    /// </summary>
    public static string GET_OUT
    {
        get { return LangMgr.GetMsgContent("GET_OUT"); }
    }
    public static string PUT_IN
    {
        get { return LangMgr.GetMsgContent("PUT_IN"); }
    }
    /// <summary>
    /// Storage and carry texts follow: STORAGE_CAP, CARRY_NUM, CARRY_OVERFLOW, CARRY_DOGS and
    /// CARRY_STORAGE_NUM. Only labels and messages come back; no capacity arithmetic is done here.
    /// </summary>
    public static string STORAGE_CAP
    {
        get { return LangMgr.GetMsgContent("STORAGE_CAP"); }
    }
    public static string CARRY_NUM
    {
        get { return LangMgr.GetMsgContent("CARRY_NUM"); }
    }
    public static string CARRY_OVERFLOW
    {
        get { return LangMgr.GetMsgContent("CARRY_OVERFLOW"); }
    }
    public static string CARRY_DOGS
    {
        get { return LangMgr.GetMsgContent("CARRY_DOGS"); }
    }
    public static string CARRY_STORAGE_NUM
    {
        get { return LangMgr.GetMsgContent("CARRY_STORAGE_NUM"); }
    }
    public static string FAMILY_RECRUIT
    {
        get { return LangMgr.GetMsgContent("FAMILY_RECRUIT"); }
    }
    /// <summary>
    /// Post titles come as six separate members: leader, FU_LEADER, 1_MEM, 2_MEM, 3_MEM and O_MEM.
    /// There is no array or indexed accessor, so code that turns a numeric post into a title must
    /// branch to the right member itself. Adding another post needs both a new property and a new
    /// table entry.
    /// </summary>
    public static string FAMILY_POST_LEADER
    {
        get { return LangMgr.GetMsgContent("FAMILY_POST_LEADER"); }
    }
    public static string FAMILY_POST_FU_LEADER
    {
        get { return LangMgr.GetMsgContent("FAMILY_POST_FU_LEADER"); }
    }
    public static string FAMILY_POST_1_MEM
    {
        get { return LangMgr.GetMsgContent("FAMILY_POST_1_MEM"); }
    }
    public static string FAMILY_POST_2_MEM
    {
        get { return LangMgr.GetMsgContent("FAMILY_POST_2_MEM"); }
    }
    public static string FAMILY_POST_3_MEM
    {
        get { return LangMgr.GetMsgContent("FAMILY_POST_3_MEM"); }
    }
    public static string FAMILY_POST_O_MEM
    {
        get { return LangMgr.GetMsgContent("FAMILY_POST_O_MEM"); }
    }
    /// <summary>
    /// FAMILY_NOT_OPEN is a family-wide key. FAMILY_SHOP_NOT_OPEN further up covers the shop alone,
    /// and the two read separate entries.
    /// </summary>
    public static string FAMILY_NOT_OPEN
    {
        get { return LangMgr.GetMsgContent("FAMILY_NOT_OPEN"); }
    }
    public static string FAMILY_POST
    {
        get { return LangMgr.GetMsgContent("FAMILY_POST"); }
    }
    /// <summary>
    /// Part of a set of permission labels: POSTMRG, MEMMRG, MEMLOOK, DEVMRG, UPDATE, AUTHORY and
    /// CARRY. Their keys run together without underscores between the words, unlike most keys in
    /// this block, so a table entry must match that compact form.
    /// </summary>
    public static string FAMILY_POSTMRG
    {
        get { return LangMgr.GetMsgContent("FAMILY_POSTMRG"); }
    }
    public static string FAMILY_MEMMRG
    {
        get { return LangMgr.GetMsgContent("FAMILY_MEMMRG"); }
    }
    public static string FAMILY_MEMLOOK
    {
        get { return LangMgr.GetMsgContent("FAMILY_MEMLOOK"); }
    }
    public static string FAMILY_DEVMRG
    {
        get { return LangMgr.GetMsgContent("FAMILY_DEVMRG"); }
    }
    public static string FAMILY_UPDATE
    {
        get { return LangMgr.GetMsgContent("FAMILY_UPDATE"); }
    }
    public static string FAMILY_AUTHORY
    {
        get { return LangMgr.GetMsgContent("FAMILY_AUTHORY"); }
    }
    public static string FAMILY_CARRY
    {
        get { return LangMgr.GetMsgContent("FAMILY_CARRY"); }
    }
    public static string FAMILY_MY_SELF
    {
        get { return LangMgr.GetMsgContent("FAMILY_MY_SELF"); }
    }
    /// <summary>
    /// STORAGE_OPEN_LV is a separate key from STORAGE_USE_LV further down. The two level-related
    /// storage texts do not share an entry.
    /// </summary>
    public static string STORAGE_OPEN_LV
    {
        get { return LangMgr.GetMsgContent("STORAGE_OPEN_LV"); }
    }
    /// <summary>
    /// DOG_MGR has no FAMILY_ prefix, so it is a generic key despite sitting among the family
    /// members.
    /// </summary>
    public static string DOG_MGR
    {
        get { return LangMgr.GetMsgContent("DOG_MGR"); }
    }

    /// <summary>
    /// The storage messages after the blank line are looked up like everything else. The blank line
    /// is only spacing.
    /// </summary>
    public static string STORAGE_ONLY_ONE
    {
        get { return LangMgr.GetMsgContent("STORAGE_ONLY_ONE"); }
    }
    public static string STORAGE_CLICK_OK
    {
        get { return LangMgr.GetMsgContent("STORAGE_CLICK_OK"); }
    }
    /// <summary>
    /// INPUT_DOOR_NUM is a prompt label only. Validating the entered number is not done here.
    /// </summary>
    public static string INPUT_DOOR_NUM
    {
        get { return LangMgr.GetMsgContent("INPUT_DOOR_NUM"); }
    }
    /// <summary>
    /// JUAN_NOT_ENOUGH, OK_UPDATE and INVITE_JOIN are generic keys and read their own entries,
    /// unrelated to the FAMILY_JUANXIAN_ group.
    /// </summary>
    public static string JUAN_NOT_ENOUGH
    {
        get { return LangMgr.GetMsgContent("JUAN_NOT_ENOUGH"); }
    }
    public static string OK_UPDATE
    {
        get { return LangMgr.GetMsgContent("OK_UPDATE"); }
    }
    public static string INVITE_JOIN
    {
        get { return LangMgr.GetMsgContent("INVITE_JOIN"); }
    }
    /// <summary>
    /// The PHB_ prefix here belongs to these top-level members. PhbConst further down has its own
    /// PHB_ keys, which do not overlap with these two.
    /// </summary>
    public static string PHB_FAMILY_NAME
    {
        get { return LangMgr.GetMsgContent("PHB_FAMILY_NAME"); }
    }
    public static string PHB_FAMILY_HEAD
    {
        get { return LangMgr.GetMsgContent("PHB_FAMILY_HEAD"); }
    }
    /// <summary>
    /// FIX_MONEY_LEAD and LVMSG_NULL are standalone keys. Each returns a message and performs no
    /// check of its own.
    /// </summary>
    public static string FIX_MONEY_LEAD
    {
        get { return LangMgr.GetMsgContent("FIX_MONEY_LEAD"); }
    }
    public static string LVMSG_NULL
    {
        get { return LangMgr.GetMsgContent("LVMSG_NULL"); }
    }
    /// <summary>
    /// Apply success and failure form a pair, in the same pattern as the other outcome keys: the
    /// caller reads the one that matches the result.
    /// </summary>
    public static string FAMILY_APPLY_SUC
    {
        get { return LangMgr.GetMsgContent("FAMILY_APPLY_SUC"); }
    }
    public static string FAMILY_APPLY_FAILED
    {
        get { return LangMgr.GetMsgContent("FAMILY_APPLY_FAILED"); }
    }
    public static string FAMILY_DEVICE_INS
    {
        get { return LangMgr.GetMsgContent("FAMILY_DEVICE_INS"); }
    }
    /// <summary>
    /// NOT_OPEN_2_FLOOR and FLOOR_1_FULL carry floor numbers only in their names. No floor value is
    /// passed to the lookup, so the key alone decides the text.
    /// </summary>
    public static string NOT_OPEN_2_FLOOR
    {
        get { return LangMgr.GetMsgContent("NOT_OPEN_2_FLOOR"); }
    }
    public static string FLOOR_1_FULL
    {
        get { return LangMgr.GetMsgContent("FLOOR_1_FULL"); }
    }
    /// <summary>
    /// PRE_PAGE and NEXT_PAGE are paging labels. They hold no page index; any count shown beside
    /// them comes from the caller.
    /// </summary>
    public static string PRE_PAGE
    {
        get { return LangMgr.GetMsgContent("PRE_PAGE"); }
    }
    public static string NEXT_PAGE
    {
        get { return LangMgr.GetMsgContent("NEXT_PAGE"); }
    }
    public static string FAMILY_INFO
    {
        get { return LangMgr.GetMsgContent("FAMILY_INFO"); }
    }
    /// <summary>
    /// FAMILY_NAME is a different key from Market.NAME, which reads MARKET_NAME, and from
    /// UITxtConst.NAME, which reads NAME. Three name labels can therefore differ in wording.
    /// </summary>
    public static string FAMILY_NAME
    {
        get { return LangMgr.GetMsgContent("FAMILY_NAME"); }
    }
    /// <summary>
    /// FAMILY_NAME_MODIFY_DES and FAMILY_NAME_MODIFY_SUC are a description and a success message,
    /// read as two entries.
    /// </summary>
    public static string FAMILY_NAME_MODIFY_DES
    {
        get { return LangMgr.GetMsgContent("FAMILY_NAME_MODIFY_DES"); }
    }
    public static string FAMILY_NAME_MODIFY_SUC
    {
        get { return LangMgr.GetMsgContent("FAMILY_NAME_MODIFY_SUC"); }
    }
    /// <summary>
    /// XIAODI_DES and DAGE_DES are paired descriptions with separate keys. The names are used as
    /// the table keys unchanged.
    /// </summary>
    public static string XIAODI_DES
    {
        get { return LangMgr.GetMsgContent("XIAODI_DES"); }
    }
    public static string DAGE_DES
    {
        get { return LangMgr.GetMsgContent("DAGE_DES"); }
    }

    /// <summary>
    /// Storage and adoption limit messages. STORAGE_REACH_MAX and ADOPTION_REACH_MAX are
    /// independent keys, and neither carries the limit value itself.
    /// </summary>
    public static string STORAGE_USE_LV
    {
        get { return LangMgr.GetMsgContent("STORAGE_USE_LV"); }
    }
    public static string STORAGE_REACH_MAX
    {
        get { return LangMgr.GetMsgContent("STORAGE_REACH_MAX"); }
    }
    public static string ADOPTION_REACH_MAX
    {
        get { return LangMgr.GetMsgContent("ADOPTION_REACH_MAX"); }
    }

    /// <summary>
    /// A single success message set apart by blank lines. The spacing does not affect lookup.
    /// </summary>
    public static string SUCC_USE_CARD
    {
        get { return LangMgr.GetMsgContent("SUCC_USE_CARD"); }
    }

    /// <summary>
    /// FIREWORKTIP and MAOYOU are standalone keys. Each property name is also its table key.
    /// </summary>
    public static string FIREWORKTIP
    {
        get { return LangMgr.GetMsgContent("FIREWORKTIP"); }
    }
    public static string MAOYOU
    {
        get { return LangMgr.GetMsgContent("MAOYOU"); }
    }
    /// <summary>
    /// Shop-creation texts begin here: a declaration label, input placeholders and validation
    /// messages, each fetched under its own name.
    /// </summary>
    public static string STORE_DECLARE
    {
        get { return LangMgr.GetMsgContent("STORE_DECLARE"); }
    }
    public static string INPUT_STORE_NAME_HERE
    {
        get { return LangMgr.GetMsgContent("INPUT_STORE_NAME_HERE"); }
    }
    public static string INPUT_STORE_DES_HERE
    {
        get { return LangMgr.GetMsgContent("INPUT_STORE_DES_HERE"); }
    }
    /// <summary>
    /// Empty-name and empty-rate messages. These properties only supply text; they do not test the
    /// inputs for null or empty.
    /// </summary>
    public static string STORE_NAME_CANT_BE_NULL
    {
        get { return LangMgr.GetMsgContent("STORE_NAME_CANT_BE_NULL"); }
    }
    public static string STORE_RATE_MONEY_CANT_BE_NULL
    {
        get { return LangMgr.GetMsgContent("STORE_RATE_MONEY_CANT_BE_NULL"); }
    }
    /// <summary>
    /// Spelled ENOUTH in both the property and the key. It is a different entry from
    /// FAMILY_MONEY_LIMIT further up, though both concern family money.
    /// </summary>
    public static string FAMILY_MONEY_IS_NOT_ENOUTH
    {
        get { return LangMgr.GetMsgContent("FAMILY_MONEY_IS_NOT_ENOUTH"); }
    }
    public static string CREATE_SUCCESS
    {
        get { return LangMgr.GetMsgContent("CREATE_SUCCESS"); }
    }
    /// <summary>
    /// IWANT_OPEN_STORE, MY_SHOP and STORE_NAME are distinct keys, so the store and shop wording
    /// can vary between screens.
    /// </summary>
    public static string IWANT_OPEN_STORE
    {
        get { return LangMgr.GetMsgContent("IWANT_OPEN_STORE"); }
    }
    public static string MY_SHOP
    {
        get { return LangMgr.GetMsgContent("MY_SHOP"); }
    }
    public static string AUCTION_EMAIL
    {
        get { return LangMgr.GetMsgContent("AUCTION_EMAIL"); }
    }
    public static string STORE_NAME
    {
        get { return LangMgr.GetMsgContent("STORE_NAME"); }
    }
    /// <summary>
    /// Store details labels: space, weekly rate, expiry, renew and close. Each key returns a label
    /// with no numbers in it; values are shown by whoever reads them.
    /// </summary>
    public static string STORE_SPACE
    {
        get { return LangMgr.GetMsgContent("STORE_SPACE"); }
    }
    public static string WEEK_RATE
    {
        get { return LangMgr.GetMsgContent("WEEK_RATE"); }
    }
    public static string OVER_TIME
    {
        get { return LangMgr.GetMsgContent("OVER_TIME"); }
    }
    public static string RE_NEW
    {
        get { return LangMgr.GetMsgContent("RE_NEW"); }
    }
    public static string CLOSE_SHOP
    {
        get { return LangMgr.GetMsgContent("CLOSE_SHOP"); }
    }
    public static string SHOP_LAST_TIME
    {
        get { return LangMgr.GetMsgContent("SHOP_LAST_TIME"); }
    }
    /// <summary>
    /// FIXED_PRICE and BASE_PRICE are the two price labels that
    /// FIXED_PRICE_CANT_SMALL_THAN_BASE_PRICE below refers to. All three are plain lookups.
    /// </summary>
    public static string FIXED_PRICE
    {
        get { return LangMgr.GetMsgContent("FIXED_PRICE"); }
    }
    public static string BASE_PRICE
    {
        get { return LangMgr.GetMsgContent("BASE_PRICE"); }
    }
    /// <summary>
    /// Supplies only the message for a price rule. No price comparison is performed in this struct.
    /// </summary>
    public static string FIXED_PRICE_CANT_SMALL_THAN_BASE_PRICE
    {
        get { return LangMgr.GetMsgContent("FIXED_PRICE_CANT_SMALL_THAN_BASE_PRICE"); }
    }
    public static string THIS_SHOP_NOT_RATED_YET
    {
        get { return LangMgr.GetMsgContent("THIS_SHOP_NOT_RATED_YET"); }
    }
    public static string MODIFY_SUCCESS
    {
        get { return LangMgr.GetMsgContent("MODIFY_SUCCESS"); }
    }
    public static string CANCEL_AUCTION
    {
        get { return LangMgr.GetMsgContent("CANCEL_AUCTION"); }
    }
    /// <summary>
    /// CURRENT_FIXED_PRICE, TOP_PRICE, U_R_TOP_PRICE and AUCTION_PRICE are four separate auction
    /// labels. A caller shows the one that fits the bid state it tracks.
    /// </summary>
    public static string CURRENT_FIXED_PRICE
    {
        get { return LangMgr.GetMsgContent("CURRENT_FIXED_PRICE"); }
    }
    public static string TOP_PRICE
    {
        get { return LangMgr.GetMsgContent("TOP_PRICE"); }
    }
    public static string U_R_TOP_PRICE
    {
        get { return LangMgr.GetMsgContent("U_R_TOP_PRICE"); }
    }
    public static string AUCTION_PRICE
    {
        get { return LangMgr.GetMsgContent("AUCTION_PRICE"); }
    }
    public static string PLATE_IS_NOT_EXIST
    {
        get { return LangMgr.GetMsgContent("PLATE_IS_NOT_EXIST"); }
    }
    /// <summary>
    /// NO_CHANGE_CANT_MODIFY is just the message. Deciding that nothing changed happens where the
    /// values are compared, not here.
    /// </summary>
    public static string NO_CHANGE_CANT_MODIFY
    {
        get { return LangMgr.GetMsgContent("NO_CHANGE_CANT_MODIFY"); }
    }
    public static string RATE_MONEY
    {
        get { return LangMgr.GetMsgContent("RATE_MONEY"); }
    }
    /// <summary>
    /// Confirmation and result keys for renew and close form two pairs: CONFIRM_RENEW_STORE with
    /// RENEW_SUCC, and CONFIRM_CLOSE_STORE with CLOSE_STORE_SUCC.
    /// </summary>
    public static string CONFIRM_RENEW_STORE
    {
        get { return LangMgr.GetMsgContent("CONFIRM_RENEW_STORE"); }
    }
    public static string CONFIRM_CLOSE_STORE
    {
        get { return LangMgr.GetMsgContent("CONFIRM_CLOSE_STORE"); }
    }
    public static string CLOSE_STORE_SUCC
    {
        get { return LangMgr.GetMsgContent("CLOSE_STORE_SUCC"); }
    }
    public static string RENEW_SUCC
    {
        get { return LangMgr.GetMsgContent("RENEW_SUCC"); }
    }
    public static string IF_REDIRECT_TO_STORE
    {
        get { return LangMgr.GetMsgContent("IF_REDIRECT_TO_STORE"); }
    }
    public static string STORE_IS_OVER_DUE
    {
        get { return LangMgr.GetMsgContent("STORE_IS_OVER_DUE"); }
    }
    /// <summary>
    /// READED and UNREAD are two status labels. A caller picks one per message from its own read
    /// flag.
    /// </summary>
    public static string READED
    {
        get { return LangMgr.GetMsgContent("READED"); }
    }
    public static string UNREAD
    {
        get { return LangMgr.GetMsgContent("UNREAD"); }
    }
    /// <summary>
    /// Auction and sell outcomes come in SUCC and FAIL pairs. As elsewhere, choosing between them
    /// is left to the caller.
    /// </summary>
    public static string AUCTION_SUCC
    {
        get { return LangMgr.GetMsgContent("AUCTION_SUCC"); }
    }
    public static string AUCTION_FAIL
    {
        get { return LangMgr.GetMsgContent("AUCTION_FAIL"); }
    }
    public static string SELL_SUCC
    {
        get { return LangMgr.GetMsgContent("SELL_SUCC"); }
    }
    public static string SELL_FAIL
    {
        get { return LangMgr.GetMsgContent("SELL_FAIL"); }
    }
    /// <summary>
    /// This key, CONFIRM_AUCTION, AUCTION_COMPLETE and BUY_COMPLETE are bidding-flow messages. None
    /// of them checks the amounts they describe.
    /// </summary>
    public static string MONEY_CANT_LESS_THAN_CURRENT_AUCTION_PRICE
    {
        get { return LangMgr.GetMsgContent("MONEY_CANT_LESS_THAN_CURRENT_AUCTION_PRICE"); }
    }
    public static string CONFIRM_AUCTION
    {
        get { return LangMgr.GetMsgContent("CONFIRM_AUCTION"); }
    }
    public static string AUCTION_COMPLETE
    {
        get { return LangMgr.GetMsgContent("AUCTION_COMPLETE"); }
    }
    public static string BUY_COMPLETE
    {
        get { return LangMgr.GetMsgContent("BUY_COMPLETE"); }
    }
    /// <summary>
    /// Mail confirmations, SURE_TO_CLEAR_EMAIL and SURE_TO_GET_ATTACHMENT, each have a matching
    /// success key: CLEAR_EMAIL_SUCC and GET_ATTACHMENT_SUCC.
    /// </summary>
    public static string SURE_TO_CLEAR_EMAIL
    {
        get { return LangMgr.GetMsgContent("SURE_TO_CLEAR_EMAIL"); }
    }
    public static string SURE_TO_GET_ATTACHMENT
    {
        get { return LangMgr.GetMsgContent("SURE_TO_GET_ATTACHMENT"); }
    }
    public static string CLEAR_EMAIL_SUCC
    {
        get { return LangMgr.GetMsgContent("CLEAR_EMAIL_SUCC"); }
    }
    public static string GET_ATTACHMENT_SUCC
    {
        get { return LangMgr.GetMsgContent("GET_ATTACHMENT_SUCC"); }
    }
    /// <summary>
    /// Spelled CONGRANTULATE in the property and the key, and CONGRANTULATE_UR_GOODS_SELLED_SUCC
    /// uses the same stem. Table entries must match that spelling.
    /// </summary>
    public static string CONGRANTULATE_U_AUCTION_SUCC_GET_GOODS
    {
        get { return LangMgr.GetMsgContent("CONGRANTULATE_U_AUCTION_SUCC_GET_GOODS"); }
    }
    public static string CONGRANTULATE_UR_GOODS_SELLED_SUCC
    {
        get { return LangMgr.GetMsgContent("CONGRANTULATE_UR_GOODS_SELLED_SUCC"); }
    }
    /// <summary>
    /// AUCTION_FAIL_GET_MONEY, OFF_AUCTION_SUCC, SELL_FAIL_GET_GOODS and
    /// AUCTION_FAIL_OTHER_OFF_GOODS are notice texts for separate outcomes, each with its own
    /// entry.
    /// </summary>
    public static string AUCTION_FAIL_GET_MONEY
    {
        get { return LangMgr.GetMsgContent("AUCTION_FAIL_GET_MONEY"); }
    }
    public static string OFF_AUCTION_SUCC
    {
        get { return LangMgr.GetMsgContent("OFF_AUCTION_SUCC"); }
    }
    public static string SELL_FAIL_GET_GOODS
    {
        get { return LangMgr.GetMsgContent("SELL_FAIL_GET_GOODS"); }
    }
    public static string AUCTION_FAIL_OTHER_OFF_GOODS
    {
        get { return LangMgr.GetMsgContent("AUCTION_FAIL_OTHER_OFF_GOODS"); }
    }
    /// <summary>
    /// The number three appears only in the key name. No store count is enforced here, so changing
    /// the limit elsewhere does not update this key or its text.
    /// </summary>
    public static string FAMILY_CANT_ONLY_OPEN_THREE_STORE
    {
        get { return LangMgr.GetMsgContent("FAMILY_CANT_ONLY_OPEN_THREE_STORE"); }
    }
    /// <summary>
    /// The key keeps the spelling AREADY, so the table entry must be spelled the same way.
    /// </summary>
    public static string HAVE_GOT_AREADY
    {
        get { return LangMgr.GetMsgContent("HAVE_GOT_AREADY"); }
    }
    public static string NO_EMAIL_EXIST
    {
        get { return LangMgr.GetMsgContent("NO_EMAIL_EXIST"); }
    }
    /// <summary>
    /// AUCTION_HELP_TEXT is a single key for help content. Any length or layout of that text is
    /// decided by the table entry and the caller.
    /// </summary>
    public static string AUCTION_HELP_TEXT
    {
        get { return LangMgr.GetMsgContent("AUCTION_HELP_TEXT"); }
    }

    /// <summary>
    /// Activity tip keys come in sets of different sizes: three bottom tips for NEW, one for NORMAL
    /// and two for CHRIST. Code that shows bottom tips per activity kind cannot assume one count
    /// for all kinds.
    /// </summary>
    public static string NEW_ACTIVITY_TIPS
    {
        get { return LangMgr.GetMsgContent("NEW_ACTIVITY_TIPS"); }
    }
    public static string NEW_ACTIVITY_BOTTOM_TIPS1
    {
        get { return LangMgr.GetMsgContent("NEW_ACTIVITY_BOTTOM_TIPS1"); }
    }
    public static string NEW_ACTIVITY_BOTTOM_TIPS2
    {
        get { return LangMgr.GetMsgContent("NEW_ACTIVITY_BOTTOM_TIPS2"); }
    }
    public static string NEW_ACTIVITY_BOTTOM_TIPS3
    {
        get { return LangMgr.GetMsgContent("NEW_ACTIVITY_BOTTOM_TIPS3"); }
    }
    public static string NORMAL_ACTIVITY_TIPS
    {
        get { return LangMgr.GetMsgContent("NORMAL_ACTIVITY_TIPS"); }
    }
    public static string NORMAL_ACTIVITY_BOTTOM_TIPS1
    {
        get { return LangMgr.GetMsgContent("NORMAL_ACTIVITY_BOTTOM_TIPS1"); }
    }
    public static string CHRIST_ACTIVITY_TIPS
    {
        get { return LangMgr.GetMsgContent("CHRIST_ACTIVITY_TIPS"); }
    }
    public static string CHRIST_ACTIVITY_BOTTOM_TIPS1
    {
        get { return LangMgr.GetMsgContent("CHRIST_ACTIVITY_BOTTOM_TIPS1"); }
    }
    public static string CHRIST_ACTIVITY_BOTTOM_TIPS2
    {
        get { return LangMgr.GetMsgContent("CHRIST_ACTIVITY_BOTTOM_TIPS2"); }
    }

    /// <summary>
    /// Failure messages for a withdrawal that was beaten by a purchase and for buying an expired
    /// item. Both are plain lookups with no state attached.
    /// </summary>
    public static string FAIL_OFF_BOUGHT_BY_OTHER
    {
        get { return LangMgr.GetMsgContent("FAIL_OFF_BOUGHT_BY_OTHER"); }
    }
    public static string FAIL_BUY_ITEM_EXPIRED
    {
        get { return LangMgr.GetMsgContent("FAIL_BUY_ITEM_EXPIRED"); }
    }
    /// <summary>
    /// FRESH_IS_TOO_BUSY and ONLY_LEADER_CAN_OPEN_STORE are standalone messages. Neither property
    /// checks the condition its name describes.
    /// </summary>
    public static string FRESH_IS_TOO_BUSY
    {
        get { return LangMgr.GetMsgContent("FRESH_IS_TOO_BUSY"); }
    }
    public static string ONLY_LEADER_CAN_OPEN_STORE
    {
        get { return LangMgr.GetMsgContent("ONLY_LEADER_CAN_OPEN_STORE"); }
    }
    public static string SWITCH_ACCOUNT_HINT_HUWEI
    {
        get { return LangMgr.GetMsgContent("SWITCH_ACCOUNT_HINT_HUWEI"); }
    }
    /// <summary>
    /// FRIEND_COUNT_REACH_MAX and NO_STORAGE_CAPACITY carry no count. Any number shown with them is
    /// added by the caller.
    /// </summary>
    public static string FRIEND_COUNT_REACH_MAX
    {
        get { return LangMgr.GetMsgContent("FRIEND_COUNT_REACH_MAX"); }
    }
    public static string NO_STORAGE_CAPACITY
    {
        get { return LangMgr.GetMsgContent("NO_STORAGE_CAPACITY"); }
    }
    /// <summary>
    /// The GODS and WORSHIP keys belong to one activity. ACTIVITY_START_AT is a label, and any time
    /// next to it comes from the caller.
    /// </summary>
    public static string ACTIVITY_GODS
    {
        get { return LangMgr.GetMsgContent("ACTIVITY_GODS"); }
    }
    public static string ACTIVITY_GODS_INTRO
    {
        get { return LangMgr.GetMsgContent("ACTIVITY_GODS_INTRO"); }
    }
    public static string HAVE_NO_GOD
    {
        get { return LangMgr.GetMsgContent("HAVE_NO_GOD"); }
    }
    public static string ACTIVITY_START_AT
    {
        get { return LangMgr.GetMsgContent("ACTIVITY_START_AT"); }
    }
    public static string WORSHIP_GOD
    {
        get { return LangMgr.GetMsgContent("WORSHIP_GOD"); }
    }
    public static string WORSHIP_NEW_YEAR
    {
        get { return LangMgr.GetMsgContent("WORSHIP_NEW_YEAR"); }
    }
    public static string WORSHIP_TIPS
    {
        get { return LangMgr.GetMsgContent("WORSHIP_TIPS"); }
    }
    public static string WORSHIP_LIMIT
    {
        get { return LangMgr.GetMsgContent("WORSHIP_LIMIT"); }
    }
    public static string WORSHIP_AWARD_NOTHING
    {
        get { return LangMgr.GetMsgContent("WORSHIP_AWARD_NOTHING"); }
    }
    /// <summary>
    /// Four bound messages form a two-by-two set: coin or bone crossed with a lower or upper bound.
    /// A caller picks the member by which currency and which bound failed; no bound value is held
    /// here.
    /// </summary>
    public static string WORSHIP_COIN_MUST_MORE_THAN
    {
        get { return LangMgr.GetMsgContent("WORSHIP_COIN_MUST_MORE_THAN"); }
    }
    public static string WORSHIP_BONE_MUST_MORE_THAN
    {
        get { return LangMgr.GetMsgContent("WORSHIP_BONE_MUST_MORE_THAN"); }
    }
    public static string WORSHIP_COIN_MUST_LESS_THAN
    {
        get { return LangMgr.GetMsgContent("WORSHIP_COIN_MUST_LESS_THAN"); }
    }
    public static string WORSHIP_BONE_MUST_LESS_THAN
    {
        get { return LangMgr.GetMsgContent("WORSHIP_BONE_MUST_LESS_THAN"); }
    }
    /// <summary>
    /// STORAGE_RECYCLE_TIPS stands alone between the worship and time-limit groups. Its place has
    /// no effect on lookup.
    /// </summary>
    public static string STORAGE_RECYCLE_TIPS
    {
        get { return LangMgr.GetMsgContent("STORAGE_RECYCLE_TIPS"); }
    }
    /// <summary>
    /// Time-limited activity keys come in plain and NEW variants: TIMELIMIT_ACTIVITY and
    /// TIMELIMIT_NEW_ACTIVITY, CONTENT and NEW_CONTENT, RECHARGE_TIPS and NEW_RECHARGE_TIPS. A
    /// caller that switches between the two variants has to read the matching member of each pair.
    /// </summary>
    public static string TIMELIMIT_ACTIVITY
    {
        get { return LangMgr.GetMsgContent("TIMELIMIT_ACTIVITY"); }
    }
    public static string TIMELIMIT_NEW_ACTIVITY
    {
        get { return LangMgr.GetMsgContent("TIMELIMIT_NEW_ACTIVITY"); }
    }
    public static string TIMELIMIT_ACTIVITY_TIME
    {
        get { return LangMgr.GetMsgContent("TIMELIMIT_ACTIVITY_TIME"); }
    }
    public static string TIMELIMIT_ACTIVITY_INSTRUCTION
    {
        get { return LangMgr.GetMsgContent("TIMELIMIT_ACTIVITY_INSTRUCTION"); }
    }
    public static string TIMELIMIT_ACTIVITY_CONTENT
    {
        get { return LangMgr.GetMsgContent("TIMELIMIT_ACTIVITY_CONTENT"); }
    }
    public static string TIMELIMIT_ACTIVITY_NEW_CONTENT
    {
        get { return LangMgr.GetMsgContent("TIMELIMIT_ACTIVITY_NEW_CONTENT"); }
    }
    public static string TIMELIMIT_ACTIVITY_RECHARGE
    {
        get { return LangMgr.GetMsgContent("TIMELIMIT_ACTIVITY_RECHARGE"); }
    }
    public static string TIMELIMIT_ACTIVITY_RECHARGE_TIPS
    {
        get { return LangMgr.GetMsgContent("TIMELIMIT_ACTIVITY_RECHARGE_TIPS"); }
    }
    public static string TIMELIMIT_ACTIVITY_NEW_RECHARGE_TIPS
    {
        get { return LangMgr.GetMsgContent("TIMELIMIT_ACTIVITY_NEW_RECHARGE_TIPS"); }
    }
    /// <summary>
    /// Three parallel payment notices, each spelled ALLLOW with three Ls in both the property and
    /// the key. The last of the three drops the _PAY suffix, so its key differs in shape from the
    /// first two.
    /// </summary>
    public static string NOT_ALLLOW_SMS_YIDONG_PAY
    {
        get { return LangMgr.GetMsgContent("NOT_ALLLOW_SMS_YIDONG_PAY"); }
    }
    public static string NOT_ALLLOW_SMS_DIANXIN_PAY
    {
        get { return LangMgr.GetMsgContent("NOT_ALLLOW_SMS_DIANXIN_PAY"); }
    }
    public static string NOT_ALLLOW_SMS_UNICOM
    {
        get { return LangMgr.GetMsgContent("NOT_ALLLOW_SMS_UNICOM"); }
    }
    /// <summary>
    /// Placement messages for a painting at home and in the yard. They only supply text; the
    /// placement rule itself is not checked here.
    /// </summary>
    public static string PAINT_CANNOT_PLACE_AT_HOME
    {
        get { return LangMgr.GetMsgContent("PAINT_CANNOT_PLACE_AT_HOME"); }
    }
    public static string PAINT_CANNOT_PLACE_AT_YARD
    {
        get { return LangMgr.GetMsgContent("PAINT_CANNOT_PLACE_AT_YARD"); }
    }
    /// <summary>
    /// MID_AUTUMN and RECHARGE_GET_AWARD are the last top-level keys before the nested groups
    /// begin.
    /// </summary>
    public static string MID_AUTUMN
    {
        get { return LangMgr.GetMsgContent("MID_AUTUMN"); }
    }
    public static string RECHARGE_GET_AWARD
    {
        get { return LangMgr.GetMsgContent("RECHARGE_GET_AWARD"); }
    }
    /// <summary>
    /// Nested structs like this one add no behaviour and only give a second name level, so callers
    /// write LocalLang.NetConst.CONNECTING. Moving a member between structs changes its access path
    /// at each call site, but not its key or its text.
    /// </summary>
    public struct NetConst
    {
        /// <summary>
        ///请稍候。。。
        /// </summary>
        public static string CONNECTING { get { return LangMgr.GetMsgContent("CONNECTING"); } }
        /// <summary>
        ///点击下载
        /// </summary>
        public static string CheckUpdate { get { return LangMgr.GetMsgContent("CheckUpdate"); } }

        /// <summary>
        ///正在下载
        ///</summary>
        public static string Updating { get { return LangMgr.GetMsgContent("Updating"); } }

        /// <summary>
        ///你已经在其他地方登陆
        /// </summary>
        public static string LOGIN_OTHER { get { return LangMgr.GetMsgContent("LOGIN_OTHER"); } }

        /// <summary>
        ///长时间不操作,请重新登陆
        ///</summary>
        public static string LOGIN_LONG_TIME { get { return LangMgr.GetMsgContent("LOGIN_LONG_TIME"); } }

        /// <summary>
        ///时间经过太久
        /// </summary>
        public static string CONNECT_TIMEOUT { get { return LangMgr.GetMsgContent("CONNECT_TIMEOUT"); } }

        /// <summary>
        ///是否要重新登陆?
        /// </summary>
        public static string LOGIN_AGAIN { get { return LangMgr.GetMsgContent("LOGIN_AGAIN"); } }

        /// <summary>
        /// This key is upper case like the LOGIN_ keys above it, while CheckUpdate and Updating use
        /// mixed-case keys. Every literal is passed on exactly as written.
        /// </summary>
        public static string JUZI_TY { get { return LangMgr.GetMsgContent("JUZI_TY"); } }
    }
    /// <summary>
    /// Keys in this group are camelCase, such as buySuccess and roomBan1. roomBan1, roomBan2 and
    /// roomBan3 are three separate entries, and their digits do not index anything.
    /// </summary>
    public struct BagUi
    {
        /// <summary>
        ///购买成功
        ///</summary>
        public static string buySuccess { get { return LangMgr.GetMsgContent("buySuccess"); } }

        /// <summary>
        ///当前房间无地面
        ///</summary>
        public static string roomBan1 { get { return LangMgr.GetMsgContent("roomBan1"); } }

        /// <summary>
        ///当前房间已有地面
        ///</summary>
        public static string roomBan2 { get { return LangMgr.GetMsgContent("roomBan2"); } }

        /// <summary>
        ///未放置地面
        ///</summary>
        public static string roomBan3 { get { return LangMgr.GetMsgContent("roomBan3"); } }

        /// <summary>
        ///当前房间只能使用一种地板
        /// </summary>
        public static string yardBan { get { return LangMgr.GetMsgContent("yardBan"); } }

        /// <summary>
        ///只能有一个玩具
        ///</summary>
        public static string oRoomBall { get { return LangMgr.GetMsgContent("oRoomBall"); } }

        /// <summary>
        ///画框已满
        ///</summary>
        public static string fullPaint { get { return LangMgr.GetMsgContent("fullPaint"); } }

        /// <summary>
        /// loadPic follows the camelCase key style of the rest of the group.
        /// </summary>
        public static string loadPic { get { return LangMgr.GetMsgContent("loadPic"); } }
    }
    /// <summary>
    /// Confirmation prompts with camelCase keys. rmbTip, lvTip and vipTip are separate entries for
    /// separate conditions, and nothing here tests those conditions.
    /// </summary>
    public struct ConfirmUi
    {
        public static string nickBg { get { return LangMgr.GetMsgContent("nickBg"); } }

        /// <summary>
        /// payTip is a different key from CommConst.PAY_ERROR, so the payment prompt and the
        /// payment error text can differ.
        /// </summary>
        public static string payTip { get { return LangMgr.GetMsgContent("payTip"); } }

        /// <summary>
        ///你钱包没钱啦!
        /// </summary>
        public static string rmbTip { get { return LangMgr.GetMsgContent("rmbTip"); } }

        /// <summary>
        ///你等级太低...
        ///</summary>
        public static string lvTip { get { return LangMgr.GetMsgContent("lvTip"); } }

        /// <summary>
        /// vipTip is the last of the confirmation tips. Like the others, it returns a message for
        /// the caller to show.
        /// </summary>
        public static string vipTip { get { return LangMgr.GetMsgContent("vipTip"); } }
    }
    /// <summary>
    /// A one-member group: A_TITLE is looked up under its own name.
    /// </summary>
    public struct Adopt
    {
        public static string A_TITLE
        { get { return LangMgr.GetMsgContent("A_TITLE"); } }
    }
    /// <summary>
    /// Park texts use short camelCase keys. findBg and bFindBg are two separate entries that differ
    /// by a leading b.
    /// </summary>
    public struct Park
    {
        /// <summary>
        /// The key is the plain word end, so the table must hold an entry named exactly end. It is
        /// unrelated to Game_1_Const.GAME_OVER and to the other ending texts.
        /// </summary>
        public static string end
        { get { return LangMgr.GetMsgContent("end"); } }
        public static string reqNb
        { get { return LangMgr.GetMsgContent("reqNb"); } }
        public static string openBox
        { get { return LangMgr.GetMsgContent("openBox"); } }
        public static string findBg
        { get { return LangMgr.GetMsgContent("findBg"); } }
        public static string bFindBg
        { get { return LangMgr.GetMsgContent("bFindBg"); } }
        /// <summary>
        /// beFrd and bTkt are abbreviated keys and are used as spelled.
        /// </summary>
        public static string beFrd
        { get { return LangMgr.GetMsgContent("beFrd"); } }
        public static string bTkt
        { get { return LangMgr.GetMsgContent("bTkt"); } }
    }
    /// <summary>
    /// Sport texts include numbered sets: pmGain1 to pmGain3, bGain1 to bGain3 and jobLv1 to
    /// jobLv4. With no indexed accessor, a caller maps a rank or level to the matching member, and
    /// adding a fourth gain or a fifth job level needs a new property and a new table entry.
    /// </summary>
    public struct Sport
    {
        public static string noPlayer
        { get { return LangMgr.GetMsgContent("noPlayer"); } }
        public static string myCard
        { get { return LangMgr.GetMsgContent("myCard"); } }
        public static string chgPlayer
        { get { return LangMgr.GetMsgContent("chgPlayer"); } }
        /// <summary>
        /// noBet and noCoin are separate messages. The caller picks one by what is missing.
        /// </summary>
        public static string noBet
        { get { return LangMgr.GetMsgContent("noBet"); } }
        public static string noCoin
        { get { return LangMgr.GetMsgContent("noCoin"); } }
        public static string pmGain1
        { get { return LangMgr.GetMsgContent("pmGain1"); } }
        public static string pmGain2
        { get { return LangMgr.GetMsgContent("pmGain2"); } }
        public static string pmGain3
        { get { return LangMgr.GetMsgContent("pmGain3"); } }
        public static string bGain1
        { get { return LangMgr.GetMsgContent("bGain1"); } }
        public static string bGain2
        { get { return LangMgr.GetMsgContent("bGain2"); } }
        public static string bGain3
        { get { return LangMgr.GetMsgContent("bGain3"); } }
        /// <summary>
        /// reward is a short lowercase key and distinct from CommConst.STR_RWD_TEXT, which reads
        /// another entry.
        /// </summary>
        public static string reward
        { get { return LangMgr.GetMsgContent("reward"); } }
        /// <summary>
        /// Win and lose texts come as two pairs, for bets and for bones. The caller picks one by
        /// outcome and by currency.
        /// </summary>
        public static string winBet
        { get { return LangMgr.GetMsgContent("winBet"); } }
        public static string loseBet
        { get { return LangMgr.GetMsgContent("loseBet"); } }
        public static string winBone
        { get { return LangMgr.GetMsgContent("winBone"); } }
        public static string loseBone
        { get { return LangMgr.GetMsgContent("loseBone"); } }
        /// <summary>
        /// jobLv1 is the first of four level labels. jobLv4 is the highest numbered key in this
        /// set.
        /// </summary>
        public static string jobLv1
        { get { return LangMgr.GetMsgContent("jobLv1"); } }
        public static string jobLv2
        { get { return LangMgr.GetMsgContent("jobLv2"); } }
        public static string jobLv3
        { get { return LangMgr.GetMsgContent("jobLv3"); } }
        public static string jobLv4
        { get { return LangMgr.GetMsgContent("jobLv4"); } }
    }
    /// <summary>
    /// Menu texts: oBan plus tip_ keys for the feed, lott, achi, play, dress, paint and shop
    /// entries. The tip_ prefix here is shared with FixUi's keys, so a new tip_ entry must not
    /// reuse a name that either group already reads.
    /// </summary>
    public struct RMenuUi
    {
        public static string oBan
        { get { return LangMgr.GetMsgContent("oBan"); } }
        public static string tip_feed
        { get { return LangMgr.GetMsgContent("tip_feed"); } }
        public static string tip_lott
        { get { return LangMgr.GetMsgContent("tip_lott"); } }
        public static string tip_achi
        { get { return LangMgr.GetMsgContent("tip_achi"); } }
        public static string tip_play
        { get { return LangMgr.GetMsgContent("tip_play"); } }
        public static string tip_dress
        { get { return LangMgr.GetMsgContent("tip_dress"); } }
        public static string tip_paint
        { get { return LangMgr.GetMsgContent("tip_paint"); } }
        public static string tip_shop
        { get { return LangMgr.GetMsgContent("tip_shop"); } }
    }
    /// <summary>
    /// Login prompts and validation messages. Only text comes back from these; checks such as the
    /// short-password length and the password-confirm match are done elsewhere, and these keys do
    /// not fix any length.
    /// </summary>
    public struct LoginUi
    {
        public static string idBg
        { get { return LangMgr.GetMsgContent("idBg"); } }
        public static string hint
        { get { return LangMgr.GetMsgContent("hint"); } }
        public static string noId
        { get { return LangMgr.GetMsgContent("noId"); } }
        public static string errId
        { get { return LangMgr.GetMsgContent("errId"); } }
        public static string noPw
        { get { return LangMgr.GetMsgContent("noPw"); } }
        public static string shortPw
        { get { return LangMgr.GetMsgContent("shortPw"); } }
        public static string errPw
        { get { return LangMgr.GetMsgContent("errPw"); } }
        public static string cfmPw
        { get { return LangMgr.GetMsgContent("cfmPw"); } }
        public static string noNick
        { get { return LangMgr.GetMsgContent("noNick"); } }
        public static string noSex
        { get { return LangMgr.GetMsgContent("noSex"); } }
        /// <summary>
        /// rwd is an abbreviated key, read as written.
        /// </summary>
        public static string rwd
        { get { return LangMgr.GetMsgContent("rwd"); } }
    }
    /// <summary>
    /// Two messages per action: loginFalse and loginErr for login, regFalse and regErr for
    /// registration. A caller chooses between the False and Err member by the kind of failure it
    /// detects.
    /// </summary>
    public struct LoginAct
    {
        public static string loginFalse
        { get { return LangMgr.GetMsgContent("loginFalse"); } }
        public static string loginErr
        { get { return LangMgr.GetMsgContent("loginErr"); } }
        public static string regFalse
        { get { return LangMgr.GetMsgContent("regFalse"); } }
        public static string regErr
        { get { return LangMgr.GetMsgContent("regErr"); } }
    }
    /// <summary>
    /// close is a plain lowercase key, separate from UITxtConst.BTNCLOSE, so the two close labels
    /// can differ.
    /// </summary>
    public struct NbInfo
    {
        public static string close
        { get { return LangMgr.GetMsgContent("close"); } }
        /// <summary>
        /// salable is looked up under its own name, like the rest of this small group.
        /// </summary>
        public static string salable
        { get { return LangMgr.GetMsgContent("salable"); } }
    }
    /// <summary>
    /// Task and level-up texts. Several of them have doc comments; the members without one follow
    /// the same lookup pattern.
    /// </summary>
    public struct TaskConst
    {
        /// <summary>
        /// TASK_TOUCH_MSG and TASK_TOUCH_DES further down are distinct keys, so the touch message
        /// and the touch description can carry different text.
        /// </summary>
        public static string TASK_TOUCH_MSG { get { return LangMgr.GetMsgContent("TASK_TOUCH_MSG"); } }

        /// <summary>
        /// 初始评估结算时的 开场白
        /// </summary>
        public static string TASK_SETTLE_START_MSG { get { return LangMgr.GetMsgContent("TASK_SETTLE_START_MSG"); } }

        /// <summary>
        /// 根据数据生成的话
        /// </summary>
        public static string TASK_SETTLE_MID_MSG { get { return LangMgr.GetMsgContent("TASK_SETTLE_MID_MSG"); } }

        /// <summary>
        /// 初始评估结算时的 最后话
        /// </summary>
        public static string TASK_SETTLE_END_MSG { get { return LangMgr.GetMsgContent("TASK_SETTLE_END_MSG"); } }
        /// <summary>
        /// 摸摸球
        /// </summary>
        public static string TASK_BALL_MSG { get { return LangMgr.GetMsgContent("TASK_BALL_MSG"); } }
        /// <summary>
        /// 教玩球
        /// </summary>
        public static string TASK_BALL_TEACH { get { return LangMgr.GetMsgContent("TASK_BALL_TEACH"); } }
        /// <summary>
        /// 拖出飞盘
        /// </summary>
        public static string TASK_DROG_FRISEBEE_MSG { get { return LangMgr.GetMsgContent("TASK_DROG_FRISEBEE_MSG"); } }
        /// <summary>
        /// 玩飞盘
        /// </summary>
        public static string TASK_FRISEBEE_MSG { get { return LangMgr.GetMsgContent("TASK_FRISEBEE_MSG"); } }
        /// <summary>
        /// 喂食
        /// </summary>
        public static string TASK_FOOD_MSG { get { return LangMgr.GetMsgContent("TASK_FOOD_MSG"); } }
        /// <summary>
        /// 洗澡
        /// </summary>
        public static string TASK_WASH_MSG { get { return LangMgr.GetMsgContent("TASK_WASH_MSG"); } }
        /// <summary>
        /// 散步 
        /// </summary>
        public static string TASK_STROLL_MSG { get { return LangMgr.GetMsgContent("TASK_STROLL_MSG"); } }
        /// <summary>
        /// 拉出去散步一次 
        /// </summary>
        public static string TASK_GO_OUT_MSG { get { return LangMgr.GetMsgContent("TASK_GO_OUT_MSG"); } }
        /// <summary>
        /// 去别人家做客
        /// </summary>
        public static string TASK_VISIT_MSG { get { return LangMgr.GetMsgContent("TASK_VISIT_MSG"); } }

        /// <summary>
        /// 新手引导未完成
        /// </summary>
        public static string GUIDE_NOT_OVER { get { return LangMgr.GetMsgContent("GUIDE_NOT_OVER"); } }
        /// <summary>
        /// The level-up texts are three keys: LVL_UP_TXT, LVL_UP_GROWUP_TXT and LVL_UP_ANIM_TXT.
        /// Each is fetched on its own.
        /// </summary>
        public static string LVL_UP_TXT { get { return LangMgr.GetMsgContent("LVL_UP_TXT"); } }
        public static string LVL_UP_GROWUP_TXT { get { return LangMgr.GetMsgContent("LVL_UP_GROWUP_TXT"); } }
        public static string LVL_UP_ANIM_TXT { get { return LangMgr.GetMsgContent("LVL_UP_ANIM_TXT"); } }

        /// <summary>
        /// TASK_BALL_CLICK and TASK_BALL_CLICK_DOUBLE are two keys for single and double click.
        /// Nothing here counts clicks.
        /// </summary>
        public static string TASK_BALL_CLICK { get { return LangMgr.GetMsgContent("TASK_BALL_CLICK"); } }
        public static string TASK_BALL_CLICK_DOUBLE { get { return LangMgr.GetMsgContent("TASK_BALL_CLICK_DOUBLE"); } }
        /// <summary>
        /// TASK_WATER_BACK_DES has no partner key in this group. It reads its own entry.
        /// </summary>
        public static string TASK_WATER_BACK_DES { get { return LangMgr.GetMsgContent("TASK_WATER_BACK_DES"); } }
        public static string TASK_TOUCH_DES { get { return LangMgr.GetMsgContent("TASK_TOUCH_DES"); } }

    }

    /// <summary>
    /// Battle texts use mostly snake_case keys, plus a Battle_ prefixed set further down. Most of
    /// the snake_case keys are outcome or failure messages that a caller shows after its own
    /// checks.
    /// </summary>
    public struct Battle
    {
        /// <summary>
        /// cat_already_max_servant and user_already_max_servant are two limit messages, one per
        /// side. Which one applies is decided by the caller.
        /// </summary>
        public static string cat_already_max_servant { get { return LangMgr.GetMsgContent("cat_already_max_servant"); } }
        public static string user_already_max_servant { get { return LangMgr.GetMsgContent("user_already_max_servant"); } }
        public static string already_max_revolt { get { return LangMgr.GetMsgContent("already_max_revolt"); } }
        /// <summary>
        /// The key keeps the spelling persion, so the table entry must use the same spelling.
        /// </summary>
        public static string need_choose_persion { get { return LangMgr.GetMsgContent("need_choose_persion"); } }
        /// <summary>
        /// down_load_resource is a battle-group key and unrelated to NetConst.Updating, which reads
        /// another entry.
        /// </summary>
        public static string down_load_resource { get { return LangMgr.GetMsgContent("down_load_resource"); } }
        public static string already_max_exp { get { return LangMgr.GetMsgContent("already_max_exp"); } }
        public static string need_pre_pass { get { return LangMgr.GetMsgContent("need_pre_pass"); } }
        public static string need_pre_dif_pass { get { return LangMgr.GetMsgContent("need_pre_dif_pass"); } }
        /// <summary>
        /// easy, normal and diffculty form one trio of keys. Battle_Easy, Battle_Avarege and
        /// Battle_Hard further down form a second trio with separate entries, so the two sets can
        /// read differently.
        /// </summary>
        public static string easy { get { return LangMgr.GetMsgContent("easy"); } }
        public static string normal { get { return LangMgr.GetMsgContent("normal"); } }
        public static string diffculty { get { return LangMgr.GetMsgContent("diffculty"); } }
        /// <summary>
        /// opt_frequently is only the message. No rate limit or timing is applied here.
        /// </summary>
        public static string opt_frequently { get { return LangMgr.GetMsgContent("opt_frequently"); } }
        public static string already_guard { get { return LangMgr.GetMsgContent("already_guard"); } }
        /// <summary>
        /// The poor_ keys name separate shortfalls: power, stone, hunger, water, clean, bone, gold
        /// and level. A caller reports the first condition it found to fail by reading the matching
        /// member.
        /// </summary>
        public static string poor_power { get { return LangMgr.GetMsgContent("poor_power"); } }
        public static string none_stone { get { return LangMgr.GetMsgContent("none_stone"); } }
        public static string none_skill { get { return LangMgr.GetMsgContent("none_skill"); } }
        public static string poor_stone { get { return LangMgr.GetMsgContent("poor_stone"); } }
        /// <summary>
        /// The key spelling invalide_stone_num is used as is.
        /// </summary>
        public static string invalide_stone_num { get { return LangMgr.GetMsgContent("invalide_stone_num"); } }
        public static string poor_hunger { get { return LangMgr.GetMsgContent("poor_hunger"); } }
        public static string poor_water { get { return LangMgr.GetMsgContent("poor_water"); } }
        public static string poor_clean { get { return LangMgr.GetMsgContent("poor_clean"); } }
        /// <summary>
        /// The lowercase key sick differs only in letter case from DogMsg.SICK, which passes SICK.
        /// Whether the two reach the same entry depends on how LangMgr compares keys.
        /// </summary>
        public static string sick { get { return LangMgr.GetMsgContent("sick"); } }
        public static string already_battle { get { return LangMgr.GetMsgContent("already_battle"); } }
        public static string already_servant { get { return LangMgr.GetMsgContent("already_servant"); } }
        /// <summary>
        /// poor_bone_or_level combines two conditions in one message, next to the separate
        /// poor_bone and poor_level keys. A caller chooses the combined or the single text.
        /// </summary>
        public static string poor_bone_or_level { get { return LangMgr.GetMsgContent("poor_bone_or_level"); } }
        public static string poor_bone { get { return LangMgr.GetMsgContent("poor_bone"); } }
        public static string poor_gold { get { return LangMgr.GetMsgContent("poor_gold"); } }
        public static string poor_level { get { return LangMgr.GetMsgContent("poor_level"); } }
        /// <summary>
        /// overflow_num and sell_out are plain message keys with no limit value attached.
        /// </summary>
        public static string overflow_num { get { return LangMgr.GetMsgContent("overflow_num"); } }
        public static string sell_out { get { return LangMgr.GetMsgContent("sell_out"); } }
        public static string somebody_servant { get { return LangMgr.GetMsgContent("somebody_servant"); } }
        /// <summary>
        /// Outcome pairs follow for steal, fight, boss, revolt, conquer and conquer_master. Success
        /// keys are spelled sucess, so table entries must use that spelling.
        /// </summary>
        public static string steal_fail { get { return LangMgr.GetMsgContent("steal_fail"); } }
        public static string steal_sucess { get { return LangMgr.GetMsgContent("steal_sucess"); } }
        public static string fight_sucess { get { return LangMgr.GetMsgContent("fight_sucess"); } }
        public static string fight_fail { get { return LangMgr.GetMsgContent("fight_fail"); } }
        public static string boss_sucess { get { return LangMgr.GetMsgContent("boss_sucess"); } }
        public static string boss_fail { get { return LangMgr.GetMsgContent("boss_fail"); } }
        public static string revolt_sucess { get { return LangMgr.GetMsgContent("revolt_sucess"); } }
        public static string revolt_fail { get { return LangMgr.GetMsgContent("revolt_fail"); } }
        public static string conquer_sucess { get { return LangMgr.GetMsgContent("conquer_sucess"); } }
        public static string conquer_fail { get { return LangMgr.GetMsgContent("conquer_fail"); } }
        public static string conquer_master_sucess { get { return LangMgr.GetMsgContent("conquer_master_sucess"); } }
        public static string conquer_master_fail { get { return LangMgr.GetMsgContent("conquer_master_fail"); } }
        /// <summary>
        /// The cant_ keys name actions the caller refused: steal, revolt, fight, act, tower, buying
        /// a count and exchange. cant_comquer is spelled with an m, unlike the conquer_ keys above.
        /// </summary>
        public static string cant_steal { get { return LangMgr.GetMsgContent("cant_steal"); } }
        /// <summary>
        /// set_sucess and set_fail, and upgrade_sucess and upgrade_fail below, are further outcome
        /// pairs in the same spelling.
        /// </summary>
        public static string set_sucess { get { return LangMgr.GetMsgContent("set_sucess"); } }
        public static string set_fail { get { return LangMgr.GetMsgContent("set_fail"); } }
        /// <summary>
        /// need_level and need_bone are separate from poor_level and poor_bone above. Each pair
        /// reads its own entries.
        /// </summary>
        public static string need_level { get { return LangMgr.GetMsgContent("need_level"); } }
        public static string need_bone { get { return LangMgr.GetMsgContent("need_bone"); } }
        public static string upgrade_sucess { get { return LangMgr.GetMsgContent("upgrade_sucess"); } }
        public static string upgrade_fail { get { return LangMgr.GetMsgContent("upgrade_fail"); } }
        /// <summary>
        /// Failure messages for putting on and taking off equipment and skills: four separate keys,
        /// one per action and item kind.
        /// </summary>
        public static string put_on_equipment_fail { get { return LangMgr.GetMsgContent("put_on_equipment_fail"); } }
        public static string put_on_skill_fail { get { return LangMgr.GetMsgContent("put_on_skill_fail"); } }
        public static string take_off_equipment_fail { get { return LangMgr.GetMsgContent("take_off_equipment_fail"); } }
        public static string take_off_skill_fail { get { return LangMgr.GetMsgContent("take_off_skill_fail"); } }
        public static string buy_skill_field_fail { get { return LangMgr.GetMsgContent("buy_skill_field_fail"); } }
        public static string cant_revolt { get { return LangMgr.GetMsgContent("cant_revolt"); } }
        public static string cant_fight { get { return LangMgr.GetMsgContent("cant_fight"); } }
        public static string cant_act { get { return LangMgr.GetMsgContent("cant_act"); } }
        public static string cant_comquer { get { return LangMgr.GetMsgContent("cant_comquer"); } }
        public static string cant_tower { get { return LangMgr.GetMsgContent("cant_tower"); } }
        public static string cant_buy_count { get { return LangMgr.GetMsgContent("cant_buy_count"); } }
        public static string cant_exchange { get { return LangMgr.GetMsgContent("cant_exchange"); } }

        /// <summary>
        /// The Battle_ prefixed keys, from Battle_Dialogue to Battle_Action, are button and tab
        /// labels. They are separate from the snake_case message keys above.
        /// </summary>
        public static string Battle_Dialogue { get { return LangMgr.GetMsgContent("Battle_Dialogue"); } }
        public static string Battle_Challege { get { return LangMgr.GetMsgContent("Battle_Challege"); } }
        public static string Battle_ExChange { get { return LangMgr.GetMsgContent("Battle_ExChange"); } }
        public static string Battle_Check { get { return LangMgr.GetMsgContent("Battle_Check"); } }
        public static string Battle_Down { get { return LangMgr.GetMsgContent("Battle_Down"); } }
        public static string Battle_Equip { get { return LangMgr.GetMsgContent("Battle_Equip"); } }
        public static string Battle_Skill { get { return LangMgr.GetMsgContent("Battle_Skill"); } }
        public static string Battle_Relation { get { return LangMgr.GetMsgContent("Battle_Relation"); } }
        public static string Battle_Others { get { return LangMgr.GetMsgContent("Battle_Others"); } }
        public static string Battle_Buy { get { return LangMgr.GetMsgContent("Battle_Buy"); } }
        public static string Battle_Upgrade { get { return LangMgr.GetMsgContent("Battle_Upgrade"); } }
        public static string Battle_Release { get { return LangMgr.GetMsgContent("Battle_Release"); } }
        public static string Battle_React { get { return LangMgr.GetMsgContent("Battle_React"); } }
        public static string Battle_Use { get { return LangMgr.GetMsgContent("Battle_Use"); } }
        public static string Battle_Action { get { return LangMgr.GetMsgContent("Battle_Action"); } }
        /// <summary>
        /// lose_target sits among the Battle_ labels but uses snake_case, and its key is read as
        /// written.
        /// </summary>
        public static string lose_target { get { return LangMgr.GetMsgContent("lose_target"); } }
        /// <summary>
        /// The second difficulty trio. The spelling Battle_Avarege is part of the key.
        /// </summary>
        public static string Battle_Easy { get { return LangMgr.GetMsgContent("Battle_Easy"); } }
        public static string Battle_Avarege { get { return LangMgr.GetMsgContent("Battle_Avarege"); } }
        public static string Battle_Hard { get { return LangMgr.GetMsgContent("Battle_Hard"); } }
        public static string Battle_OnStage { get { return LangMgr.GetMsgContent("Battle_OnStage"); } }
        public static string Battle_OffStage { get { return LangMgr.GetMsgContent("Battle_OffStage"); } }
        /// <summary>
        /// Battle_Ok is this group's own confirm label, separate from the top-level OK and
        /// UITxtConst.BTNOK.
        /// </summary>
        public static string Battle_Ok { get { return LangMgr.GetMsgContent("Battle_Ok"); } }
        public static string Battle_OrganizeTeam { get { return LangMgr.GetMsgContent("Battle_OrganizeTeam"); } }
        public static string Battle_Brother { get { return LangMgr.GetMsgContent("Battle_Brother"); } }
        public static string Battle_ChooseFriend { get { return LangMgr.GetMsgContent("Battle_ChooseFriend"); } }
        /// <summary>
        /// Stat labels run from Battle_Strength to Battle_Interrupt. Each is a separate key;
        /// nothing here formats the stat values shown beside them.
        /// </summary>
        public static string Battle_Strength { get { return LangMgr.GetMsgContent("Battle_Strength"); } }
        public static string Battle_Agile { get { return LangMgr.GetMsgContent("Battle_Agile"); } }
        /// <summary>
        /// CurEquip_Level and StrengthAfter_Level are two level labels, one before and one after
        /// strengthening. Their keys are mixed case, without the Battle_ prefix.
        /// </summary>
        public static string CurEquip_Level { get { return LangMgr.GetMsgContent("CurEquip_Level"); } }
        public static string StrengthAfter_Level { get { return LangMgr.GetMsgContent("StrengthAfter_Level"); } }
        public static string Battle_Stamina { get { return LangMgr.GetMsgContent("Battle_Stamina"); } }
        public static string Battle_Damage { get { return LangMgr.GetMsgContent("Battle_Damage"); } }
        public static string Battle_Defence { get { return LangMgr.GetMsgContent("Battle_Defence"); } }
        public static string Battle_HP { get { return LangMgr.GetMsgContent("Battle_HP"); } }
        public static string Battle_Speed { get { return LangMgr.GetMsgContent("Battle_Speed"); } }
        public static string Battle_Parry { get { return LangMgr.GetMsgContent("Battle_Parry"); } }
        public static string Battle_Dodge { get { return LangMgr.GetMsgContent("Battle_Dodge"); } }
        public static string Battle_CriticalStrike { get { return LangMgr.GetMsgContent("Battle_CriticalStrike"); } }
        public static string Battle_StrikeBack { get { return LangMgr.GetMsgContent("Battle_StrikeBack"); } }
        public static string Battle_DoubleHit { get { return LangMgr.GetMsgContent("Battle_DoubleHit"); } }
        public static string Battle_Interrupt { get { return LangMgr.GetMsgContent("Battle_Interrupt"); } }
        /// <summary>
        /// getAwards is a camelCase key inside the battle group. It is separate from
        /// CommConst.GET_BONUS.
        /// </summary>
        public static string getAwards { get { return LangMgr.GetMsgContent("getAwards"); } }
        /// <summary>
        /// The property name is mixed case but the key is the lowercase need_new_version. Renaming
        /// the property does not touch the lookup, while the table entry has to match the lowercase
        /// literal.
        /// </summary>
        public static string Need_New_Version { get { return LangMgr.GetMsgContent("need_new_version"); } }
        /// <summary>
        /// The NPC_DIALOGUE_1 and NPC_DIALOGUE_2 members also pass lowercase keys, npc_dialogue_1
        /// and npc_dialogue_2, unlike their upper-case property names.
        /// </summary>
        public static string NPC_DIALOGUE_1 { get { return LangMgr.GetMsgContent("npc_dialogue_1"); } }
        public static string NPC_DIALOGUE_2 { get { return LangMgr.GetMsgContent("npc_dialogue_2"); } }
        /// <summary>
        /// Battle_ZHUDONG and Battle_BEIDONG are two skill-type labels. The names are kept as
        /// spelled in both the properties and the keys.
        /// </summary>
        public static string Battle_ZHUDONG { get { return LangMgr.GetMsgContent("Battle_ZHUDONG"); } }
        public static string Battle_BEIDONG { get { return LangMgr.GetMsgContent("Battle_BEIDONG"); } }

        /// <summary>
        /// battle_repeat is lowercase, and it is set apart by a blank line that does not affect
        /// lookup.
        /// </summary>
        public static string battle_repeat { get { return LangMgr.GetMsgContent("battle_repeat"); } }
    }

    /// <summary>
    /// Navigation tips use tip_ keys, except IN_STORE, which breaks the pattern with an upper-case
    /// key. A table entry for it must be named IN_STORE, not tip_in_store.
    /// </summary>
    public struct FixUi
    {
        /// <summary>
        /// 房间
        /// </summary>
        public static string tip_room { get { return LangMgr.GetMsgContent("tip_room"); } }
        /// <summary>
        /// 前院
        /// </summary>
        public static string tip_yard { get { return LangMgr.GetMsgContent("tip_yard"); } }
        /// <summary>
        /// 家
        /// </summary>
        public static string tip_home { get { return LangMgr.GetMsgContent("tip_home"); } }
        /// <summary>
        /// 公园
        /// </summary>
        public static string tip_park { get { return LangMgr.GetMsgContent("tip_park"); } }
        /// <summary>
        /// 下楼
        /// </summary>
        public static string tip_downstairs { get { return LangMgr.GetMsgContent("tip_downstairs"); } }
        /// <summary>
        /// 上楼
        /// </summary>
        public static string tip_upstairs { get { return LangMgr.GetMsgContent("tip_upstairs"); } }
        /// <summary>
        /// 储藏室
        /// </summary>
        public static string tip_storage { get { return LangMgr.GetMsgContent("tip_storage"); } }
        /// <summary>
        /// 进入
        /// </summary>
        public static string IN_STORE { get { return LangMgr.GetMsgContent("IN_STORE"); } }
        /// <summary>
        /// 集市
        /// </summary>
        public static string tip_market { get { return LangMgr.GetMsgContent("tip_market"); } }
        /// <summary>
        /// 家族
        /// </summary>
        public static string tip_guild { get { return LangMgr.GetMsgContent("tip_guild"); } }
        /// <summary>
        /// 画廊
        /// </summary>
        public static string tip_paint_street { get { return LangMgr.GetMsgContent("tip_paint_street"); } }
        /// <summary>
        /// 设置
        /// </summary>
        public static string tip_opt { get { return LangMgr.GetMsgContent("tip_opt"); } }
        /// <summary>
        /// 绑定
        /// </summary>
        public static string tip_bangding { get { return LangMgr.GetMsgContent("tip_bangding"); } }
        /// <summary>
        /// 任务
        /// </summary>
        public static string tip_task { get { return LangMgr.GetMsgContent("tip_task"); } }
        /// <summary>
        /// 寻找
        /// </summary>
        public static string tip_find { get { return LangMgr.GetMsgContent("tip_find"); } }
        /// <summary>
        /// 榜单
        /// </summary>
        public static string tip_charts { get { return LangMgr.GetMsgContent("tip_charts"); } }
        /// <summary>
        /// 转盘
        /// </summary>
        public static string tip_lottery { get { return LangMgr.GetMsgContent("tip_lottery"); } }
        /// <summary>
        /// 排行榜
        /// </summary>
        public static string tip_buty_rank { get { return LangMgr.GetMsgContent("tip_buty_rank"); } }
        /// <summary>
        /// 选美
        /// </summary>
        public static string tip_buty { get { return LangMgr.GetMsgContent("tip_buty"); } }
    }
    /// <summary>
    /// The key timeout is separate from NetConst.CONNECT_TIMEOUT, so the two timeout messages can
    /// differ.
    /// </summary>
    public struct DarkUi
    {
        public static string timeout { get { return LangMgr.GetMsgContent("timeout"); } }
    }
    /// <summary>
    /// Pet state messages. CLEAN_TOP has no comment, while SICK and SLEEP have single-line comments
    /// above them.
    /// </summary>
    public struct DogMsg
    {
        public static string CLEAN_TOP { get { return LangMgr.GetMsgContent("CLEAN_TOP"); } }
        //狗狗生病
        public static string SICK { get { return LangMgr.GetMsgContent("SICK"); } }
        //狗狗睡觉，需要叫醒
        public static string SLEEP { get { return LangMgr.GetMsgContent("SLEEP"); } }
    }
    /// <summary>
    /// Reminder texts, one key per care need plus SICK_SLEEP_AWAKE. Each property only returns
    /// text; deciding when a reminder is due happens wherever these are read.
    /// </summary>
    public struct PushMsg
    {
        //饥饿提醒
        public static string HUNGER_MSG { get { return LangMgr.GetMsgContent("HUNGER_MSG"); } }
        //喝水提醒
        public static string WATER_MSG { get { return LangMgr.GetMsgContent("WATER_MSG"); } }
        //洗澡提醒
        public static string CLEAN_MSG { get { return LangMgr.GetMsgContent("CLEAN_MSG"); } }
        //娱乐提醒
        public static string JOY_MSG { get { return LangMgr.GetMsgContent("JOY_MSG"); } }
        //叫醒狗狗
        public static string SICK_SLEEP_AWAKE { get { return LangMgr.GetMsgContent("SICK_SLEEP_AWAKE"); } }
    }
    /// <summary>
    /// Tips for many screens, including a numbered TIPS_INTER set. One member breaks the pattern by
    /// reading a lowercase tip_ key.
    /// </summary>
    public struct TipsConst
    {
        /// <summary>
        /// TIPS_CAPTURE and TIPS_MSGS are separate keys, each read under its own name.
        /// </summary>
        public static string TIPS_CAPTURE { get { return LangMgr.GetMsgContent("TIPS_CAPTURE"); } }
        public static string TIPS_MSGS { get { return LangMgr.GetMsgContent("TIPS_MSGS"); } }
        public static string TIPS_GIFT_MSG { get { return LangMgr.GetMsgContent("TIPS_GIFT_MSG"); } }
        public static string TIPS_INTER_MSG { get { return LangMgr.GetMsgContent("TIPS_INTER_MSG"); } }
        public static string TIPS_CARE_MACHIN { get { return LangMgr.GetMsgContent("TIPS_CARE_MACHIN"); } }
        /// <summary>
        /// The property name follows the TIPS_ style, but the key is the lowercase tip_getBaby. The
        /// table entry must use that literal, and it shares the tip_ prefix space with FixUi and
        /// RMenuUi.
        /// </summary>
        public static string TIPS_GET_BABY { get { return LangMgr.GetMsgContent("tip_getBaby"); } }
        public static string TIPS_SPORT_MSG { get { return LangMgr.GetMsgContent("TIPS_SPORT_MSG"); } }
        public static string TIPS_CITY_MSG { get { return LangMgr.GetMsgContent("TIPS_CITY_MSG"); } }
        /// <summary>
        /// TIPS_BUTY_ADD and TIPS_BUTY_RULE keep the BUTY spelling, as FixUi's tip_buty keys do.
        /// </summary>
        public static string TIPS_BUTY_ADD { get { return LangMgr.GetMsgContent("TIPS_BUTY_ADD"); } }
        public static string TIPS_BUTY_RULE { get { return LangMgr.GetMsgContent("TIPS_BUTY_RULE"); } }

        /// <summary>
        /// TIPS_INTER_1 through TIPS_INTER_19 are nineteen separate members with no indexed
        /// accessor. A caller that picks a tip by number has to branch to the right member, and a
        /// twentieth tip needs both a new property and a new table entry.
        /// </summary>
        public static string TIPS_INTER_1 { get { return LangMgr.GetMsgContent("TIPS_INTER_1"); } }
        public static string TIPS_INTER_2 { get { return LangMgr.GetMsgContent("TIPS_INTER_2"); } }
        public static string TIPS_INTER_3 { get { return LangMgr.GetMsgContent("TIPS_INTER_3"); } }
        public static string TIPS_INTER_4 { get { return LangMgr.GetMsgContent("TIPS_INTER_4"); } }
        public static string TIPS_INTER_5 { get { return LangMgr.GetMsgContent("TIPS_INTER_5"); } }
        public static string TIPS_INTER_6 { get { return LangMgr.GetMsgContent("TIPS_INTER_6"); } }
        public static string TIPS_INTER_7 { get { return LangMgr.GetMsgContent("TIPS_INTER_7"); } }
        public static string TIPS_INTER_8 { get { return LangMgr.GetMsgContent("TIPS_INTER_8"); } }
        public static string TIPS_INTER_9 { get { return LangMgr.GetMsgContent("TIPS_INTER_9"); } }
        public static string TIPS_INTER_10 { get { return LangMgr.GetMsgContent("TIPS_INTER_10"); } }
        public static string TIPS_INTER_11 { get { return LangMgr.GetMsgContent("TIPS_INTER_11"); } }
        public static string TIPS_INTER_12 { get { return LangMgr.GetMsgContent("TIPS_INTER_12"); } }
        public static string TIPS_INTER_13 { get { return LangMgr.GetMsgContent("TIPS_INTER_13"); } }
        public static string TIPS_INTER_14 { get { return LangMgr.GetMsgContent("TIPS_INTER_14"); } }
        public static string TIPS_INTER_15 { get { return LangMgr.GetMsgContent("TIPS_INTER_15"); } }
        public static string TIPS_INTER_16 { get { return LangMgr.GetMsgContent("TIPS_INTER_16"); } }
        public static string TIPS_INTER_17 { get { return LangMgr.GetMsgContent("TIPS_INTER_17"); } }
        public static string TIPS_INTER_18 { get { return LangMgr.GetMsgContent("TIPS_INTER_18"); } }
        /// <summary>
        /// TIPS_INTER_19 is the last of the numbered set. A number above 19 has no member here.
        /// </summary>
        public static string TIPS_INTER_19 { get { return LangMgr.GetMsgContent("TIPS_INTER_19"); } }
        /// <summary>
        /// TIPS_POWER_DES stands alone between the numbered tips and the PK keys.
        /// </summary>
        public static string TIPS_POWER_DES { get { return LangMgr.GetMsgContent("TIPS_POWER_DES"); } }
        /// <summary>
        /// Three PK-related tips, MPK, CONQ and PK, each with its own entry.
        /// </summary>
        public static string TIPS_PK_MPK { get { return LangMgr.GetMsgContent("TIPS_PK_MPK"); } }
        public static string TIPS_PK_CONQ { get { return LangMgr.GetMsgContent("TIPS_PK_CONQ"); } }
        public static string TIPS_PK_PK { get { return LangMgr.GetMsgContent("TIPS_PK_PK"); } }
    }
    /// <summary>
    /// Achievement progress texts: PROCESS_PREFIX, ACHIEVE_TARGET, PROCESS_COMPLETE and
    /// ACHIEVE_TOP. Only the fixed wording comes from here; any progress numbers come from the
    /// caller.
    /// </summary>
    public struct AchieveConst
    {
        /// <summary>
        /// The key name suggests text placed before other content, but nothing here joins strings.
        /// Any prefixing is done by whoever reads the property.
        /// </summary>
        public static string PROCESS_PREFIX { get { return LangMgr.GetMsgContent("PROCESS_PREFIX"); } }
        public static string ACHIEVE_TARGET { get { return LangMgr.GetMsgContent("ACHIEVE_TARGET"); } }
        public static string PROCESS_COMPLETE { get { return LangMgr.GetMsgContent("PROCESS_COMPLETE"); } }
        public static string ACHIEVE_TOP { get { return LangMgr.GetMsgContent("ACHIEVE_TOP"); } }
    }
    /// <summary>
    /// Shared texts used across features: currencies, gift mail, behaviour descriptions,
    /// interaction notes and alert titles. Some overlap in meaning with UITxtConst, for example
    /// STR_ACCEPT and BTNACCEPT, but each reads its own key.
    /// </summary>
    public struct CommConst
    {
        /// <summary>
        /// STR_YOU is a short shared key. Any screen reading it gets the same text, so a change
        /// shows up everywhere it is used.
        /// </summary>
        public static string STR_YOU { get { return LangMgr.GetMsgContent("STR_YOU"); } }

        /// <summary>
        /// GIFT_IN_BAG, GIFT_IN_PAINT and GIFT_IN_TOY are three destination messages. A caller
        /// picks one by where the gift went.
        /// </summary>
        public static string GIFT_IN_BAG { get { return LangMgr.GetMsgContent("GIFT_IN_BAG"); } }

        public static string GIFT_IN_PAINT { get { return LangMgr.GetMsgContent("GIFT_IN_PAINT"); } }

        public static string GIFT_IN_TOY { get { return LangMgr.GetMsgContent("GIFT_IN_TOY"); } }

        /// <summary>
        /// Default and interaction messages for sending gifts, and a default thanks message. Each
        /// is a separate entry.
        /// </summary>
        public static string GIFT_SEND_DFT_MSG { get { return LangMgr.GetMsgContent("GIFT_SEND_DFT_MSG"); } }

        public static string GIFT_SEND_INTER_MSG { get { return LangMgr.GetMsgContent("GIFT_SEND_INTER_MSG"); } }

        public static string GIFT_THKS_DFT_MSG { get { return LangMgr.GetMsgContent("GIFT_THKS_DFT_MSG"); } }

        /// <summary>
        /// GIFT_EMAIL_NEW and GIFT_EMAIL_BACK are two mail body keys, separate from the
        /// GIFT_EMAIL_TITLE and GIFT_THKS_TITLE title keys below.
        /// </summary>
        public static string GIFT_EMAIL_NEW { get { return LangMgr.GetMsgContent("GIFT_EMAIL_NEW"); } }

        public static string GIFT_EMAIL_BACK { get { return LangMgr.GetMsgContent("GIFT_EMAIL_BACK"); } }

        /// <summary>
        ///   有礼新邮件！
        /// </summary>
        public static string GIFT_EMAIL_TITLE { get { return LangMgr.GetMsgContent("GIFT_EMAIL_TITLE"); } }

        /// <summary>
        ///   有礼致谢！
        /// </summary>
        public static string GIFT_THKS_TITLE { get { return LangMgr.GetMsgContent("GIFT_THKS_TITLE"); } }

        /// <summary>
        ///   恭喜你完成了 
        /// </summary>
        public static string TASK_COMPLETE_PREFIX { get { return LangMgr.GetMsgContent("TASK_COMPLETE_PREFIX"); } }

        /// <summary>
        /// STR_BONE and STR_MONEY are currency words, and NOT_ENOUGH follows them. All three are
        /// independent lookups; this struct does no concatenation.
        /// </summary>
        public static string STR_BONE { get { return LangMgr.GetMsgContent("STR_BONE"); } }

        public static string STR_MONEY { get { return LangMgr.GetMsgContent("STR_MONEY"); } }

        /// <summary>
        /// NOT_ENOUGH is generic and separate from TreeConst.BONE_NOT_ENOUGH,
        /// TreeConst.COIN_NOT_ENOUGH and LotteryConst.L_COIN_NOT_ENOUGH.
        /// </summary>
        public static string NOT_ENOUGH { get { return LangMgr.GetMsgContent("NOT_ENOUGH"); } }

        /// <summary>
        ///   狗狗经验
        /// </summary>
        public static string STR_EXP { get { return LangMgr.GetMsgContent("STR_EXP"); } }

        /// <summary>
        ///   树树经验
        /// </summary>
        public static string STR_TREE_EXP { get { return LangMgr.GetMsgContent("STR_TREE_EXP"); } }

        /// <summary>
        ///   什么都没有得到
        /// </summary>
        public static string STR_NOTHING { get { return LangMgr.GetMsgContent("STR_NOTHING"); } }

        /// <summary>
        /// STR_LEAF has no doc comment, unlike its neighbours, but follows the same lookup.
        /// </summary>
        public static string STR_LEAF { get { return LangMgr.GetMsgContent("STR_LEAF"); } }

        /// <summary>
        ///   任务奖励
        /// </summary>
        public static string STR_TASK_REWARD { get { return LangMgr.GetMsgContent("STR_TASK_REWARD"); } }

        /// <summary>
        ///   任务！
        /// </summary>
        public static string STR_TASK { get { return LangMgr.GetMsgContent("STR_TASK"); } }

        /// <summary>
        /// STR_PROMPT and STR_VER_TITLE are title-style keys. The version texts below,
        /// STR_VER_UPDATE_MUST and STR_VER_UPDATE, are separate entries.
        /// </summary>
        public static string STR_PROMPT { get { return LangMgr.GetMsgContent("STR_PROMPT"); } }

        /// <summary>
        /// STR_VER_TITLE returns text only. No version values are compared here.
        /// </summary>
        public static string STR_VER_TITLE { get { return LangMgr.GetMsgContent("STR_VER_TITLE"); } }

        /// <summary>
        ///   不更新不行啦
        /// </summary>
        public static string STR_VER_UPDATE_MUST { get { return LangMgr.GetMsgContent("STR_VER_UPDATE_MUST"); } }

        /// <summary>
        ///   更新
        /// </summary>
        public static string STR_VER_UPDATE { get { return LangMgr.GetMsgContent("STR_VER_UPDATE"); } }

        /// <summary>
        ///   焦急的等待云端数据．．
        /// </summary>
        public static string STR_GET_TASK_DATA { get { return LangMgr.GetMsgContent("STR_GET_TASK_DATA"); } }

        /// <summary>
        ///   触摸 获取更多狗狗呀哟哟
        /// </summary>
        public static string STR_CLICK_GET_MORE { get { return LangMgr.GetMsgContent("STR_CLICK_GET_MORE"); } }

        /// <summary>
        ///   来访者
        /// </summary>
        public static string STR_VISITOR_DFT_NAME { get { return LangMgr.GetMsgContent("STR_VISITOR_DFT_NAME"); } }

        /// <summary>
        ///   舔 - 你好
        /// </summary>
        public static string STR_BEHAV_DES_HELLO_LICK { get { return LangMgr.GetMsgContent("STR_BEHAV_DES_HELLO_LICK"); } }

        /// <summary>
        ///   舔 - 坐着
        /// </summary>
        public static string STR_BEHAV_DES_SIT_LICK { get { return LangMgr.GetMsgContent("STR_BEHAV_DES_SIT_LICK"); } }

        /// <summary>
        ///   握手 - 坐着
        /// </summary>
        public static string STR_BEHAV_DES_SIT_SHAKEHAND { get { return LangMgr.GetMsgContent("STR_BEHAV_DES_SIT_SHAKEHAND"); } }

        /// <summary>
        /// STR_BEHAV_DES_HOWL is one of the behaviour description keys. Each behaviour reads its
        /// own entry under the STR_BEHAV_DES_ prefix.
        /// </summary>
        public static string STR_BEHAV_DES_HOWL { get { return LangMgr.GetMsgContent("STR_BEHAV_DES_HOWL"); } }

        /// <summary>
        ///   转圈 - 站立
        /// </summary>
        public static string STR_BEHAV_DES_I_CIRCLE_STAND { get { return LangMgr.GetMsgContent("STR_BEHAV_DES_I_CIRCLE_STAND"); } }

        /// <summary>
        ///   摸头 - 舔 - 坐着
        /// </summary>
        public static string STR_BEHAV_DES_SIT_TOUCH { get { return LangMgr.GetMsgContent("STR_BEHAV_DES_SIT_TOUCH"); } }

        /// <summary>
        ///   转圈 - 站起
        /// </summary>
        public static string STR_BEHAV_DES_I_CIRCLE_STANDUP { get { return LangMgr.GetMsgContent("STR_BEHAV_DES_I_CIRCLE_STANDUP"); } }

        /// <summary>
        ///   下趴：摸摸头 - 舔
        /// </summary>
        public static string STR_BEHAV_DES_GETDOWN_TOUCH { get { return LangMgr.GetMsgContent("STR_BEHAV_DES_GETDOWN_TOUCH"); } }

        /// <summary>
        /// STR_BEHAV_DES_I_CIRCLE_FGT is a third circle-related key, next to I_CIRCLE_STAND and
        /// I_CIRCLE_STANDUP.
        /// </summary>
        public static string STR_BEHAV_DES_I_CIRCLE_FGT { get { return LangMgr.GetMsgContent("STR_BEHAV_DES_I_CIRCLE_FGT"); } }

        /// <summary>
        ///   结算奖杯！
        /// </summary>
        public static string STR_SETTLE_DES { get { return LangMgr.GetMsgContent("STR_SETTLE_DES"); } }

        /// <summary>
        ///   没啥
        /// </summary>
        public static string STR_NO_ITEM { get { return LangMgr.GetMsgContent("STR_NO_ITEM"); } }

        /// <summary>
        ///   狗粮
        /// </summary>
        public static string STR_SUB_TTEM_FOOD { get { return LangMgr.GetMsgContent("STR_SUB_TTEM_FOOD"); } }

        /// <summary>
        ///   饮料
        /// </summary>
        public static string STR_SUB_TTEM_WATER { get { return LangMgr.GetMsgContent("STR_SUB_TTEM_WATER"); } }

        /// <summary>
        /// STR_EXIT_TITLE and STR_EXIT_MSG are the title and body of one prompt, fetched as two
        /// entries.
        /// </summary>
        public static string STR_EXIT_TITLE { get { return LangMgr.GetMsgContent("STR_EXIT_TITLE"); } }

        /// <summary>
        ///   请确认已经关闭窗口或者切换其他程序。
        /// </summary>
        public static string STR_EXIT_MSG { get { return LangMgr.GetMsgContent("STR_EXIT_MSG"); } }

        /// <summary>
        ///   支付失败
        ///   购买商品失败
        /// </summary>
        public static string PAY_ERROR { get { return LangMgr.GetMsgContent("PAY_ERROR"); } }

        /// <summary>
        ///   服务器维护
        /// </summary>
        public static string STR_STOP_SERVER_TITLE { get { return LangMgr.GetMsgContent("STR_STOP_SERVER_TITLE"); } }

        /// <summary>
        ///   气球
        /// </summary>
        public static string PACK_BALLOON { get { return LangMgr.GetMsgContent("PACK_BALLOON"); } }

        /// <summary>
        ///   已邀请
        /// </summary>
        public static string RR_IVT_MSG { get { return LangMgr.GetMsgContent("RR_IVT_MSG"); } }


        /// <summary>
        ///   同意
        /// </summary>
        public static string STR_ACCEPT { get { return LangMgr.GetMsgContent("STR_ACCEPT"); } }

        /// <summary>
        ///   拒绝
        /// </summary>
        public static string STR_REFUSE { get { return LangMgr.GetMsgContent("STR_REFUSE"); } }

        /// <summary>
        ///   通知
        /// </summary>
        public static string STR_NOTICE_MSG { get { return LangMgr.GetMsgContent("STR_NOTICE_MSG"); } }

        /// <summary>
        ///   发起
        /// </summary>
        public static string STR_INTER_GB_ING { get { return LangMgr.GetMsgContent("STR_INTER_GB_ING"); } }

        /// <summary>
        ///   结束
        /// </summary>
        public static string STR_INTER_GB_ED { get { return LangMgr.GetMsgContent("STR_INTER_GB_ED"); } }

        /// <summary>
        ///   求婚
        /// </summary>
        public static string STR_INTER_QH_ING { get { return LangMgr.GetMsgContent("STR_INTER_QH_ING"); } }

        /// <summary>
        ///   已婚
        /// </summary>
        public static string STR_INTER_QH_ED { get { return LangMgr.GetMsgContent("STR_INTER_QH_ED"); } }

        /// <summary>
        ///   领取
        /// </summary>
        public static string STR_NOTICE_GETING { get { return LangMgr.GetMsgContent("STR_NOTICE_GETING"); } }

        /// <summary>
        ///   奖励
        /// </summary>
        public static string STR_RWD_TEXT { get { return LangMgr.GetMsgContent("STR_RWD_TEXT"); } }

        /// <summary>
        ///   天
        /// </summary>
        public static string STR_DAY_TEXT { get { return LangMgr.GetMsgContent("STR_DAY_TEXT"); } }

        /// <summary>
        /// INTER_SEX_1 to INTER_SEX_9 are nine separate members. As with the other numbered sets, a
        /// caller maps a number to a member itself, since no lookup here takes an index.
        /// </summary>
        public static string INTER_SEX_1 { get { return LangMgr.GetMsgContent("INTER_SEX_1"); } }

        public static string INTER_SEX_2 { get { return LangMgr.GetMsgContent("INTER_SEX_2"); } }

        public static string INTER_SEX_3 { get { return LangMgr.GetMsgContent("INTER_SEX_3"); } }

        public static string INTER_SEX_4 { get { return LangMgr.GetMsgContent("INTER_SEX_4"); } }

        public static string INTER_SEX_5 { get { return LangMgr.GetMsgContent("INTER_SEX_5"); } }

        public static string INTER_SEX_6 { get { return LangMgr.GetMsgContent("INTER_SEX_6"); } }

        public static string INTER_SEX_7 { get { return LangMgr.GetMsgContent("INTER_SEX_7"); } }

        public static string INTER_SEX_8 { get { return LangMgr.GetMsgContent("INTER_SEX_8"); } }

        /// <summary>
        /// INTER_SEX_9 ends the set. A caller asking for a tenth would need a new property and a
        /// new table entry.
        /// </summary>
        public static string INTER_SEX_9 { get { return LangMgr.GetMsgContent("INTER_SEX_9"); } }

        /// <summary>
        ///   拉手
        /// </summary>
        public static string INTER_NOTE_1 { get { return LangMgr.GetMsgContent("INTER_NOTE_1"); } }

        /// <summary>
        ///   搞定
        /// </summary>
        public static string INTER_NOTE_2 { get { return LangMgr.GetMsgContent("INTER_NOTE_2"); } }

        /// <summary>
        ///   操场
        /// </summary>
        public static string INTER_NOTE_3 { get { return LangMgr.GetMsgContent("INTER_NOTE_3"); } }

        /// <summary>
        ///   高速公路
        /// </summary>
        public static string INTER_NOTE_4 { get { return LangMgr.GetMsgContent("INTER_NOTE_4"); } }

        /// <summary>
        ///   宾馆
        /// </summary>
        public static string INTER_NOTE_5 { get { return LangMgr.GetMsgContent("INTER_NOTE_5"); } }

        /// <summary>
        ///   家
        /// </summary>
        public static string INTER_NOTE_6 { get { return LangMgr.GetMsgContent("INTER_NOTE_6"); } }

        /// <summary>
        ///   已满足了
        /// </summary>
        public static string INTER_NEED_1 { get { return LangMgr.GetMsgContent("INTER_NEED_1"); } }

        /// <summary>
        ///   没工具
        /// </summary>
        public static string INTER_NEED_2 { get { return LangMgr.GetMsgContent("INTER_NEED_2"); } }

        /// <summary>
        ///   时间不够啦
        /// </summary>
        public static string INTER_NEED_3 { get { return LangMgr.GetMsgContent("INTER_NEED_3"); } }

        /// <summary>
        /// ALERT_TITLE_1 to ALERT_TITLE_4 are four alert headings, each a separate entry chosen by
        /// the caller.
        /// </summary>
        public static string ALERT_TITLE_1 { get { return LangMgr.GetMsgContent("ALERT_TITLE_1"); } }

        public static string ALERT_TITLE_2 { get { return LangMgr.GetMsgContent("ALERT_TITLE_2"); } }

        public static string ALERT_TITLE_3 { get { return LangMgr.GetMsgContent("ALERT_TITLE_3"); } }

        /// <summary>
        /// ALERT_TITLE_4 is the highest alert title key.
        /// </summary>
        public static string ALERT_TITLE_4 { get { return LangMgr.GetMsgContent("ALERT_TITLE_4"); } }

        /// <summary>
        ///   魅力加
        /// </summary>
        public static string ITEM_DES_ML_PREFIX { get { return LangMgr.GetMsgContent("ITEM_DES_ML_PREFIX"); } }

        /// <summary>
        ///   哦你领了哦
        /// </summary>
        public static string GET_BONUS { get { return LangMgr.GetMsgContent("GET_BONUS"); } }
    }
    /// <summary>
    /// Baby request and selection texts. Pairs such as REQ_SLT_TAR with REQ_SLT_TAR_DES and
    /// REQ_SLT_ME with REQ_SLT_ME_DES put the title and its description under two keys.
    /// </summary>
    public struct BabyConst
    {
        /// <summary>
        /// REQ_TITLE and REQ_DES are the heading and description of the request view, read as two
        /// entries.
        /// </summary>
        public static string REQ_TITLE { get { return LangMgr.GetMsgContent("REQ_TITLE"); } }
        public static string REQ_DES { get { return LangMgr.GetMsgContent("REQ_DES"); } }
        public static string REQ_SLT_TITLE { get { return LangMgr.GetMsgContent("REQ_SLT_TITLE"); } }
        public static string REQ_SLT_TAR { get { return LangMgr.GetMsgContent("REQ_SLT_TAR"); } }
        public static string REQ_SLT_TAR_DES { get { return LangMgr.GetMsgContent("REQ_SLT_TAR_DES"); } }
        public static string REQ_SLT_ME { get { return LangMgr.GetMsgContent("REQ_SLT_ME"); } }
        public static string REQ_SLT_ME_DES { get { return LangMgr.GetMsgContent("REQ_SLT_ME_DES"); } }
        public static string BABY_DES { get { return LangMgr.GetMsgContent("BABY_DES"); } }
        public static string XXOO_DES { get { return LangMgr.GetMsgContent("XXOO_DES"); } }
        public static string RATE_DES { get { return LangMgr.GetMsgContent("RATE_DES"); } }
        public static string TXT_RATE { get { return LangMgr.GetMsgContent("TXT_RATE"); } }
        /// <summary>
        /// Selection wording comes in several keys: SLT_BABY_TWO, SLT_BABY_TWO_TA, SLT_BABY_ONE,
        /// SLT_BABY_ONE_END and SLT_BABY_TA. Nothing here builds a sentence from them.
        /// </summary>
        public static string SLT_BABY_TWO { get { return LangMgr.GetMsgContent("SLT_BABY_TWO"); } }
        public static string SLT_BABY_TWO_TA { get { return LangMgr.GetMsgContent("SLT_BABY_TWO_TA"); } }
        public static string SLT_BABY_ONE { get { return LangMgr.GetMsgContent("SLT_BABY_ONE"); } }
        public static string SLT_BABY_ONE_END { get { return LangMgr.GetMsgContent("SLT_BABY_ONE_END"); } }
        public static string SLT_BABY_TA { get { return LangMgr.GetMsgContent("SLT_BABY_TA"); } }
        public static string SLT_SEX_DES { get { return LangMgr.GetMsgContent("SLT_SEX_DES"); } }
        /// <summary>
        /// SLT_HUNXUE and SLT_CHUZHONG are two option labels, and SLT_HUNXUE_DES is a description
        /// for the first only.
        /// </summary>
        public static string SLT_HUNXUE { get { return LangMgr.GetMsgContent("SLT_HUNXUE"); } }
        public static string SLT_CHUZHONG { get { return LangMgr.GetMsgContent("SLT_CHUZHONG"); } }
        public static string SLT_HUNXUE_DES { get { return LangMgr.GetMsgContent("SLT_HUNXUE_DES"); } }
        public static string SLT_TXT_TOP { get { return LangMgr.GetMsgContent("SLT_TXT_TOP"); } }
        public static string SLT_TXT_BTM { get { return LangMgr.GetMsgContent("SLT_TXT_BTM"); } }
        /// <summary>
        /// NAME_DES, STR_NAME and INPUT_NAME are separate keys. STR_NAME is distinct from
        /// UITxtConst.NAME, which reads NAME.
        /// </summary>
        public static string NAME_DES { get { return LangMgr.GetMsgContent("NAME_DES"); } }
        public static string STR_NAME { get { return LangMgr.GetMsgContent("STR_NAME"); } }
        public static string INPUT_NAME { get { return LangMgr.GetMsgContent("INPUT_NAME"); } }
        public static string SEND_DES { get { return LangMgr.GetMsgContent("SEND_DES"); } }
        /// <summary>
        /// INPUT_CODE_DES and INPUT_CODE_PRE are two keys. The property does not read or validate
        /// any code.
        /// </summary>
        public static string INPUT_CODE_DES { get { return LangMgr.GetMsgContent("INPUT_CODE_DES"); } }
        public static string INPUT_CODE_PRE { get { return LangMgr.GetMsgContent("INPUT_CODE_PRE"); } }
        /// <summary>
        /// Three description keys close the group: BABY_SYS_BK_DES, BABY_BEAUTY_DES and
        /// BABY_CARE_DES.
        /// </summary>
        public static string BABY_SYS_BK_DES { get { return LangMgr.GetMsgContent("BABY_SYS_BK_DES"); } }
        public static string BABY_BEAUTY_DES { get { return LangMgr.GetMsgContent("BABY_BEAUTY_DES"); } }
        public static string BABY_CARE_DES { get { return LangMgr.GetMsgContent("BABY_CARE_DES"); } }

    }
    /// <summary>
    /// ARR_1 to ARR_12 are twelve separate members with no array behind them, despite the ARR name.
    /// A caller that indexes into them must branch to the right member.
    /// </summary>
    public struct DogInfoConst
    {
        public static string ARR_1 { get { return LangMgr.GetMsgContent("ARR_1"); } }
        public static string ARR_2 { get { return LangMgr.GetMsgContent("ARR_2"); } }
        public static string ARR_3 { get { return LangMgr.GetMsgContent("ARR_3"); } }
        public static string ARR_4 { get { return LangMgr.GetMsgContent("ARR_4"); } }
        public static string ARR_5 { get { return LangMgr.GetMsgContent("ARR_5"); } }
        public static string ARR_6 { get { return LangMgr.GetMsgContent("ARR_6"); } }
        public static string ARR_7 { get { return LangMgr.GetMsgContent("ARR_7"); } }
        public static string ARR_8 { get { return LangMgr.GetMsgContent("ARR_8"); } }
        public static string ARR_9 { get { return LangMgr.GetMsgContent("ARR_9"); } }
        /// <summary>
        /// ARR_10 to ARR_12 finish the numbered set. No member exists for a thirteenth.
        /// </summary>
        public static string ARR_10 { get { return LangMgr.GetMsgContent("ARR_10"); } }
        public static string ARR_11 { get { return LangMgr.GetMsgContent("ARR_11"); } }
        public static string ARR_12 { get { return LangMgr.GetMsgContent("ARR_12"); } }
        /// <summary>
        /// STR_FCZ and STR_DAY follow the numbered keys. STR_DAY is separate from
        /// CommConst.STR_DAY_TEXT.
        /// </summary>
        public static string STR_FCZ { get { return LangMgr.GetMsgContent("STR_FCZ"); } }
        public static string STR_DAY { get { return LangMgr.GetMsgContent("STR_DAY"); } }
    }
    /// <summary>
    /// Ranking texts under PHB_ keys, plus MY_PHB and MY_PHB_OUT_1000. BeautyPHBConst below
    /// prefixes its own versions of the last two so that they read different entries.
    /// </summary>
    public struct PhbConst
    {
        public static string PHB_NONE { get { return LangMgr.GetMsgContent("PHB_NONE"); } }
        public static string PHB_ORDER { get { return LangMgr.GetMsgContent("PHB_ORDER"); } }
        public static string PHB_USER { get { return LangMgr.GetMsgContent("PHB_USER"); } }
        public static string PHB_NO { get { return LangMgr.GetMsgContent("PHB_NO"); } }
        public static string PHB_LEVEL { get { return LangMgr.GetMsgContent("PHB_LEVEL"); } }
        public static string PHB_COINS { get { return LangMgr.GetMsgContent("PHB_COINS"); } }
        public static string PHB_RENQI { get { return LangMgr.GetMsgContent("PHB_RENQI"); } }
        public static string PHB_LOVE { get { return LangMgr.GetMsgContent("PHB_LOVE"); } }
        /// <summary>
        /// MY_PHB passes the bare key MY_PHB, while BeautyPHBConst.MY_PHB passes
        /// BeautyPHBConst_MY_PHB. Same-named members in the two structs therefore show separate
        /// texts.
        /// </summary>
        public static string MY_PHB { get { return LangMgr.GetMsgContent("MY_PHB"); } }
        /// <summary>
        /// The 1000 appears only in the key name. No rank is compared here.
        /// </summary>
        public static string MY_PHB_OUT_1000 { get { return LangMgr.GetMsgContent("MY_PHB_OUT_1000"); } }
        /// <summary>
        /// The property name carries the PHB_ prefix, but the key is just BEAUTY_CUP, without it.
        /// </summary>
        public static string PHB_BEAUTY_CUP { get { return LangMgr.GetMsgContent("BEAUTY_CUP"); } }
    }
    /// <summary>
    /// Beauty ranking labels. Some keys are short generic words, such as NONE, TITLE, ORDER and
    /// TICKET, so any other member reading those keys shares the same text.
    /// </summary>
    public struct BeautyPHBConst
    {
        /// <summary>
        /// NONE is a bare key and distinct from PhbConst.PHB_NONE.
        /// </summary>
        public static string NONE { get { return LangMgr.GetMsgContent("NONE"); } }
        /// <summary>
        /// TITLE is a bare key, separate from Market.TITLE, which reads MARKET_TITLE.
        /// </summary>
        public static string TITLE { get { return LangMgr.GetMsgContent("TITLE"); } }
        public static string ORDER { get { return LangMgr.GetMsgContent("ORDER"); } }
        public static string USERNAME { get { return LangMgr.GetMsgContent("USERNAME"); } }
        public static string APPLYID { get { return LangMgr.GetMsgContent("APPLYID"); } }
        public static string TICKET { get { return LangMgr.GetMsgContent("TICKET"); } }
        /// <summary>
        /// The struct name is folded into the key to keep it apart from PhbConst's MY_PHB entry.
        /// The two properties share a name but not a key.
        /// </summary>
        public static string MY_PHB { get { return LangMgr.GetMsgContent("BeautyPHBConst_MY_PHB"); } }
        public static string MY_TICKET { get { return LangMgr.GetMsgContent("MY_TICKET"); } }
        /// <summary>
        /// Prefixed for the same reason as MY_PHB above. It is distinct from
        /// PhbConst.MY_PHB_OUT_1000.
        /// </summary>
        public static string MY_PHB_OUT_1000 { get { return LangMgr.GetMsgContent("BeautyPHBConst_MY_PHB_OUT_1000"); } }
    }
    /// <summary>
    /// Button and label texts, most with a doc comment. Keys are mostly upper case with a BTN
    /// prefix; one member uses BTN_PREVIEW, with an underscore.
    /// </summary>
    public struct UITxtConst
    {
        /// <summary>
        /// 确定
        /// </summary>
        public static string BTNOK { get { return LangMgr.GetMsgContent("BTNOK"); } }
        /// <summary>
        /// 取消
        /// </summary>
        public static string BTNCANCEL { get { return LangMgr.GetMsgContent("BTNCANCEL"); } }
        /// <summary>
        /// 关闭
        /// </summary>
        public static string BTNCLOSE { get { return LangMgr.GetMsgContent("BTNCLOSE"); } }
        /// <summary>
        /// 返回
        /// </summary>
        public static string BTNBACK { get { return LangMgr.GetMsgContent("BTNBACK"); } }
        /// <summary>
        /// 拒绝
        /// </summary>
        public static string BTNREFUSE { get { return LangMgr.GetMsgContent("BTNREFUSE"); } }
        /// <summary>
        /// 同意
        /// </summary>
        public static string BTNACCEPT { get { return LangMgr.GetMsgContent("BTNACCEPT"); } }
        /// <summary>
        /// 分享
        /// </summary>
        public static string BTNSHARE { get { return LangMgr.GetMsgContent("BTNSHARE"); } }
        /// <summary>
        /// 修改
        /// </summary>
        public static string BTNPREPAIR { get { return LangMgr.GetMsgContent("BTNPREPAIR"); } }
        /// <summary>
        /// 回收
        /// </summary>
        public static string BTNHUISHOU { get { return LangMgr.GetMsgContent("BTNHUISHOU"); } }
        /// <summary>
        /// 下一关
        /// </summary>
        public static string BTNNEXTLEVEL { get { return LangMgr.GetMsgContent("BTNNEXTLEVEL"); } }
        /// <summary>
        /// 上一关
        /// </summary>
        public static string BTNPRELEVEL { get { return LangMgr.GetMsgContent("BTNPRELEVEL"); } }
        /// <summary>
        /// 回家
        /// </summary>
        public static string BTNGOHOME { get { return LangMgr.GetMsgContent("BTNGOHOME"); } }
        /// <summary>
        /// 致谢
        /// </summary>
        public static string BTNTHANK { get { return LangMgr.GetMsgContent("BTNTHANK"); } }
        /// <summary>
        /// 关于我们
        /// </summary>
        public static string BTNABOUTUS { get { return LangMgr.GetMsgContent("BTNABOUTUS"); } }
        /// <summary>
        /// 加为好友
        /// </summary>
        public static string BTNADDFRIEND { get { return LangMgr.GetMsgContent("BTNADDFRIEND"); } }
        /// <summary>
        /// 领养
        /// </summary>
        public static string BTNLINGYANG { get { return LangMgr.GetMsgContent("BTNLINGYANG"); } }
        /// <summary>
        /// 换一个
        /// </summary>
        public static string BTNCHANGE { get { return LangMgr.GetMsgContent("BTNCHANGE"); } }
        /// <summary>
        /// 观赏
        /// </summary>
        public static string BTNWATCH { get { return LangMgr.GetMsgContent("BTNWATCH"); } }
        /// <summary>
        /// 展示
        /// </summary>
        public static string BTNDISPLAY { get { return LangMgr.GetMsgContent("BTNDISPLAY"); } }
        /// <summary>
        /// 结束
        /// </summary>
        public static string BTNFINISH { get { return LangMgr.GetMsgContent("BTNFINISH"); } }
        /// <summary>
        /// 登陆
        /// </summary>
        public static string BTNLOGIN { get { return LangMgr.GetMsgContent("BTNLOGIN"); } }
        /// <summary>
        /// 继续
        /// </summary>
        public static string BTNCONTINUE { get { return LangMgr.GetMsgContent("BTNCONTINUE"); } }
        /// <summary>
        /// 下一步
        /// </summary>
        public static string BTNNEXT { get { return LangMgr.GetMsgContent("BTNNEXT"); } }
        /// <summary>
        /// 注册成功
        /// </summary>
        public static string BTNREGISTSUC { get { return LangMgr.GetMsgContent("BTNREGISTSUC"); } }
        /// <summary>
        /// 立即成为会员
        /// </summary>
        public static string BTNBECOMEVIP { get { return LangMgr.GetMsgContent("BTNBECOMEVIP"); } }
        /// <summary>
        /// BTNRUN has no doc comment but is looked up like its neighbours.
        /// </summary>
        public static string BTNRUN { get { return LangMgr.GetMsgContent("BTNRUN"); } }
        /// <summary>
        /// 赌注
        /// </summary>
        public static string BTNDUZHU { get { return LangMgr.GetMsgContent("BTNDUZHU"); } }
        /// <summary>
        /// 装扮
        /// </summary>
        public static string BTNZHUANGBAN { get { return LangMgr.GetMsgContent("BTNZHUANGBAN"); } }
        /// <summary>
        /// BTNCARE is read under its own name. The neighbouring summaries do not describe it.
        /// </summary>
        public static string BTNCARE { get { return LangMgr.GetMsgContent("BTNCARE"); } }
        /// <summary>
        /// 选择礼物
        /// </summary>
        public static string BTNCHOOSEGIFT { get { return LangMgr.GetMsgContent("BTNCHOOSEGIFT"); } }
        /// <summary>
        /// 装饰
        /// </summary>
        public static string BTNZHUANGSHI { get { return LangMgr.GetMsgContent("BTNZHUANGSHI"); } }
        /// <summary>
        /// BTNTOJ is used as spelled, for both the property and the key.
        /// </summary>
        public static string BTNTOJ { get { return LangMgr.GetMsgContent("BTNTOJ"); } }
        /// <summary>
        /// 男
        /// </summary>
        public static string BTNBOY { get { return LangMgr.GetMsgContent("BTNBOY"); } }
        /// <summary>
        /// 男
        /// </summary>
        public static string BOY { get { return LangMgr.GetMsgContent("BOY"); } }
        /// <summary>
        /// 全城发送（3钻石）
        /// </summary>
        public static string BTNQUANCHENGSEND { get { return LangMgr.GetMsgContent("BTNQUANCHENGSEND"); } }
        /// <summary>
        /// 选择宠物犬
        /// </summary>
        public static string BTNCHOOSEDOG { get { return LangMgr.GetMsgContent("BTNCHOOSEDOG"); } }
        /// <summary>
        /// 公告
        /// </summary>
        public static string BTNGONGGAO { get { return LangMgr.GetMsgContent("BTNGONGGAO"); } }
        /// <summary>
        /// BTNLAIFANG has no doc comment and passes its own name as key.
        /// </summary>
        public static string BTNLAIFANG { get { return LangMgr.GetMsgContent("BTNLAIFANG"); } }
        /// <summary>
        /// 留言
        /// </summary>
        public static string BTNLIUYAN { get { return LangMgr.GetMsgContent("BTNLIUYAN"); } }
        /// <summary>
        /// 送礼
        /// </summary>
        public static string BTNGIFT { get { return LangMgr.GetMsgContent("BTNGIFT"); } }
        /// <summary>
        /// 购买
        /// </summary>
        public static string BTNBUY { get { return LangMgr.GetMsgContent("BTNBUY"); } }
        /// <summary>
        /// 入驻
        /// </summary>
        public static string BTNRUZHU { get { return LangMgr.GetMsgContent("BTNRUZHU"); } }
        /// <summary>
        /// BTNCHOOSE is a generic choose label, separate from BTNCHOOSEGIFT and BTNCHOOSEDOG above.
        /// </summary>
        public static string BTNCHOOSE { get { return LangMgr.GetMsgContent("BTNCHOOSE"); } }
        /// <summary>
        /// 清空
        /// </summary>
        public static string BTNCLEAR { get { return LangMgr.GetMsgContent("BTNCLEAR"); } }
        /// <summary>
        /// 删除
        /// </summary>
        public static string BTNDELETE { get { return LangMgr.GetMsgContent("BTNDELETE"); } }
        /// <summary>
        /// 饥饿
        /// </summary>
        public static string BTNHUNGRY { get { return LangMgr.GetMsgContent("BTNHUNGRY"); } }
        /// <summary>
        /// 口渴
        /// </summary>
        public static string BTNWATER { get { return LangMgr.GetMsgContent("BTNWATER"); } }
        /// <summary>
        /// 洗澡
        /// </summary>
        public static string BTNCLEAN { get { return LangMgr.GetMsgContent("BTNCLEAN"); } }
        /// <summary>
        /// 高兴
        /// </summary>
        public static string BTNHAPPY { get { return LangMgr.GetMsgContent("BTNHAPPY"); } }
        /// <summary>
        /// 每日奖励
        /// </summary>
        public static string BTNDAILYBONUS { get { return LangMgr.GetMsgContent("BTNDAILYBONUS"); } }
        /// <summary>
        /// 分配
        /// </summary>
        public static string BTNFENPEIDOG { get { return LangMgr.GetMsgContent("BTNFENPEIDOG"); } }
        /// <summary>
        /// 领取
        /// </summary>
        public static string BTNFREEGET { get { return LangMgr.GetMsgContent("BTNFREEGET"); } }
        /// <summary>
        /// 寻找好友
        /// </summary>
        public static string BTNFINDFRIEND { get { return LangMgr.GetMsgContent("BTNFINDFRIEND"); } }
        /// <summary>
        /// 派出
        /// </summary>
        public static string BTNSENDOUT { get { return LangMgr.GetMsgContent("BTNSENDOUT"); } }
        /// <summary>
        /// 发送
        /// </summary>
        public static string BTNSENDGIFT { get { return LangMgr.GetMsgContent("BTNSENDGIFT"); } }
        /// <summary>
        /// 黑名单
        /// </summary>
        public static string BLACKLIST { get { return LangMgr.GetMsgContent("BLACKLIST"); } }
        /// <summary>
        /// JUEJIAO lacks the BTN prefix, and its key is its name as written.
        /// </summary>
        public static string JUEJIAO { get { return LangMgr.GetMsgContent("JUEJIAO"); } }

        /// <summary>
        /// 女
        /// </summary>
        public static string BTNGIRL { get { return LangMgr.GetMsgContent("BTNGIRL"); } }
        /// <summary>
        /// 女
        /// </summary>
        public static string GIRL { get { return LangMgr.GetMsgContent("GIRL"); } }

        /// <summary>
        /// BTNHAOSHI and LABELRUNTIP are undocumented members, each read under its own name.
        /// </summary>
        public static string BTNHAOSHI { get { return LangMgr.GetMsgContent("BTNHAOSHI"); } }
        /// <summary>
        /// LABELRUNTIP starts the LABEL keys, which sit among the BTN keys. The prefix changes
        /// nothing in how they are looked up.
        /// </summary>
        public static string LABELRUNTIP { get { return LangMgr.GetMsgContent("LABELRUNTIP"); } }
        /// <summary>
        /// 跳走
        /// </summary>
        public static string LABELJUMP { get { return LangMgr.GetMsgContent("LABELJUMP"); } }
        /// <summary>
        /// LABELGUOPI is read as spelled, like the other LABEL keys.
        /// </summary>
        public static string LABELGUOPI { get { return LangMgr.GetMsgContent("LABELGUOPI"); } }
        /// <summary>
        /// 加速跑中
        /// </summary>
        public static string LABELRUNJIASU { get { return LangMgr.GetMsgContent("LABELRUNJIASU"); } }
        /// <summary>
        /// 价格
        /// </summary>
        public static string BTNCOST { get { return LangMgr.GetMsgContent("BTNCOST"); } }
        /// <summary>
        /// 强行回收
        /// </summary>
        public static string BTNFORCEHUISHOU { get { return LangMgr.GetMsgContent("BTNFORCEHUISHOU"); } }
        /// <summary>
        /// 邀请
        /// </summary>
        public static string BTNINVITE { get { return LangMgr.GetMsgContent("BTNINVITE"); } }
        /// <summary>
        /// 领取奖励
        /// </summary>
        public static string BTNGETBONUS { get { return LangMgr.GetMsgContent("BTNGETBONUS"); } }
        /// <summary>
        /// 真爱
        /// </summary>
        public static string LABELLOVE { get { return LangMgr.GetMsgContent("LABELLOVE"); } }
        /// <summary>
        /// 领养狗狗
        /// </summary>
        public static string BTNLINGYANGDOG { get { return LangMgr.GetMsgContent("BTNLINGYANGDOG"); } }
        /// <summary>
        /// 加载页面
        /// </summary>
        public static string LABELLOADING { get { return LangMgr.GetMsgContent("LABELLOADING"); } }
        /// <summary>
        /// 账号
        /// </summary>
        public static string BTNUSER { get { return LangMgr.GetMsgContent("BTNUSER"); } }
        /// <summary>
        /// 昵称
        /// </summary>
        public static string BTNNICK { get { return LangMgr.GetMsgContent("BTNNICK"); } }
        /// <summary>
        /// 靓号
        /// </summary>
        public static string BTNDOORID { get { return LangMgr.GetMsgContent("BTNDOORID"); } }
        /// <summary>
        /// 密码
        /// </summary>
        public static string BTNPWD { get { return LangMgr.GetMsgContent("BTNPWD"); } }
        /// <summary>
        /// 确认密码
        /// </summary>
        public static string BTNREPWD { get { return LangMgr.GetMsgContent("BTNREPWD"); } }
        /// <summary>
        /// 切换帐号
        /// </summary>
        public static string BTNLOGINUSER { get { return LangMgr.GetMsgContent("BTNLOGINUSER"); } }
        /// <summary>
        /// 登出
        /// </summary>
        public static string BTNLOGOUT { get { return LangMgr.GetMsgContent("BTNLOGOUT"); } }
        /// <summary>
        /// BTNDOGLOVE is a separate key from LABELLOVE above.
        /// </summary>
        public static string BTNDOGLOVE { get { return LangMgr.GetMsgContent("BTNDOGLOVE"); } }
        /// <summary>
        /// 竞技
        /// </summary>
        public static string BTNJINGJI { get { return LangMgr.GetMsgContent("BTNJINGJI"); } }
        /// <summary>
        /// BTNMUSIC and BTNSOUND are two labels. They return text only and change no audio setting.
        /// </summary>
        public static string BTNMUSIC { get { return LangMgr.GetMsgContent("BTNMUSIC"); } }
        /// <summary>
        /// BTNSOUND is a separate key from BTNMUSIC, so the two labels can differ.
        /// </summary>
        public static string BTNSOUND { get { return LangMgr.GetMsgContent("BTNSOUND"); } }
        /// <summary>
        /// 发送公告
        /// </summary>
        public static string BTNSENDNOTICE { get { return LangMgr.GetMsgContent("BTNSENDNOTICE"); } }
        /// <summary>
        /// 说说
        /// </summary>
        public static string BTNSHUOSHUO { get { return LangMgr.GetMsgContent("BTNSHUOSHUO"); } }
        /// <summary>
        /// BTNCITYNOTICE is separate from BTNSENDNOTICE and BTNGONGGAO, each with its own entry.
        /// </summary>
        public static string BTNCITYNOTICE { get { return LangMgr.GetMsgContent("BTNCITYNOTICE"); } }
        /// <summary>
        /// 留言板
        /// </summary>
        public static string BTNLIUYANBAN { get { return LangMgr.GetMsgContent("BTNLIUYANBAN"); } }
        /// <summary>
        /// 作战记录
        /// </summary>
        public static string BTNBATTLERECD { get { return LangMgr.GetMsgContent("BTNBATTLERECD"); } }
        /// <summary>
        /// 领取
        /// </summary>
        public static string BTNGET { get { return LangMgr.GetMsgContent("BTNGET"); } }
        /// <summary>
        /// 新人领取
        /// </summary>
        public static string BTNNEWUSER { get { return LangMgr.GetMsgContent("BTNNEWUSER"); } }
        /// <summary>
        /// 挑战赛
        /// </summary>
        public static string BTNTIAOZHANSAI { get { return LangMgr.GetMsgContent("BTNTIAOZHANSAI"); } }
        /// <summary>
        /// 发送
        /// </summary>
        public static string BTNSEND { get { return LangMgr.GetMsgContent("BTNSEND"); } }
        /// <summary>
        /// 求婚
        /// </summary>
        public static string BTNQIUHUN { get { return LangMgr.GetMsgContent("BTNQIUHUN"); } }
        /// <summary>
        /// 告白
        /// </summary>
        public static string BTNGAOBAI { get { return LangMgr.GetMsgContent("BTNGAOBAI"); } }
        /// <summary>
        /// 解除
        /// </summary>
        public static string BTNJIECHU { get { return LangMgr.GetMsgContent("BTNJIECHU"); } }
        /// <summary>
        /// 拒绝
        /// </summary>
        public static string BTNJUJUE { get { return LangMgr.GetMsgContent("BTNJUJUE"); } }
        /// <summary>
        /// 恋人
        /// </summary>
        public static string BTNLOVER { get { return LangMgr.GetMsgContent("BTNLOVER"); } }
        /// <summary>
        /// 宝宝邀请
        /// </summary>
        public static string BTNBABYREQ { get { return LangMgr.GetMsgContent("BTNBABYREQ"); } }
        /// <summary>
        /// 等待
        /// </summary>
        public static string BTNWAITING { get { return LangMgr.GetMsgContent("BTNWAITING"); } }
        /// <summary>
        /// 仇敌
        /// </summary>
        public static string BTNENERMY { get { return LangMgr.GetMsgContent("BTNENERMY"); } }
        /// <summary>
        /// 好基友
        /// </summary>
        public static string BTNHAOJIYOU { get { return LangMgr.GetMsgContent("BTNHAOJIYOU"); } }
        /// <summary>
        /// 好友
        /// </summary>
        public static string BTNHAOYOU { get { return LangMgr.GetMsgContent("BTNHAOYOU"); } }
        /// <summary>
        /// 告白
        /// </summary>
        public static string BTNGAOBAIOK { get { return LangMgr.GetMsgContent("BTNGAOBAIOK"); } }
        /// <summary>
        /// 求婚
        /// </summary>
        public static string BTNQIUHUNOK { get { return LangMgr.GetMsgContent("BTNQIUHUNOK"); } }
        /// <summary>
        /// BTNLENGMO is one of several relationship labels in this stretch. Each has its own key
        /// and carries no state.
        /// </summary>
        public static string BTNLENGMO { get { return LangMgr.GetMsgContent("BTNLENGMO"); } }
        /// <summary>
        /// 朋友
        /// </summary>
        public static string BTNFRIEND { get { return LangMgr.GetMsgContent("BTNFRIEND"); } }
        /// <summary>
        /// 亲密
        /// </summary>
        public static string BTNQINMI { get { return LangMgr.GetMsgContent("BTNQINMI"); } }
        /// <summary>
        /// BTNSIDANG has no doc comment and is read under its own name.
        /// </summary>
        public static string BTNSIDANG { get { return LangMgr.GetMsgContent("BTNSIDANG"); } }
        /// <summary>
        /// 想爱
        /// </summary>
        public static string BTNXIANGLOVE { get { return LangMgr.GetMsgContent("BTNXIANGLOVE"); } }
        /// <summary>
        /// 追求者
        /// </summary>
        public static string BTNZHUIQIUZHE { get { return LangMgr.GetMsgContent("BTNZHUIQIUZHE"); } }
        /// <summary>
        /// BTNSUIBIANZHUANZHUAN and BTNYUBEI are read under their own names like the others.
        /// </summary>
        public static string BTNSUIBIANZHUANZHUAN { get { return LangMgr.GetMsgContent("BTNSUIBIANZHUANZHUAN"); } }
        /// <summary>
        /// BTNYUBEI sits between two relationship keys but is independent of them.
        /// </summary>
        public static string BTNYUBEI { get { return LangMgr.GetMsgContent("BTNYUBEI"); } }
        /// <summary>
        /// 夫妻
        /// </summary>
        public static string BTNRELAITONSHIP { get { return LangMgr.GetMsgContent("BTNRELAITONSHIP"); } }
        /// <summary>
        /// 回复
        /// </summary>
        public static string BTNHUIFU { get { return LangMgr.GetMsgContent("BTNHUIFU"); } }
        /// <summary>
        /// 黑猫
        /// </summary>
        public static string HEIMAO { get { return LangMgr.GetMsgContent("HEIMAO"); } }
        /// <summary>
        /// RUSSIALANMAO and BUOUMAO are breed labels without the BTN prefix, looked up as spelled.
        /// </summary>
        public static string RUSSIALANMAO { get { return LangMgr.GetMsgContent("RUSSIALANMAO"); } }
        /// <summary>
        /// BUOUMAO is read as spelled, like the other breed keys around it.
        /// </summary>
        public static string BUOUMAO { get { return LangMgr.GetMsgContent("BUOUMAO"); } }
        /// <summary>
        /// 安哥拉猫
        /// </summary>
        public static string ANGELAMAO { get { return LangMgr.GetMsgContent("ANGELAMAO"); } }
        /// <summary>
        /// 狸花猫
        /// </summary>
        public static string LIHUAMAO { get { return LangMgr.GetMsgContent("LIHUAMAO"); } }
        /// <summary>
        /// 折耳猫
        /// </summary>
        public static string ZHEERMAO { get { return LangMgr.GetMsgContent("ZHEERMAO"); } }
        /// <summary>
        /// DEGUOJINGQUAN and BANDIANGOU are breed labels without doc comments, each read under its
        /// own name.
        /// </summary>
        public static string DEGUOJINGQUAN { get { return LangMgr.GetMsgContent("DEGUOJINGQUAN"); } }
        /// <summary>
        /// BANDIANGOU ends the breed keys. BTNHUIZENG returns to the BTN prefix.
        /// </summary>
        public static string BANDIANGOU { get { return LangMgr.GetMsgContent("BANDIANGOU"); } }
        /// <summary>
        /// 回赠
        /// </summary>
        public static string BTNHUIZENG { get { return LangMgr.GetMsgContent("BTNHUIZENG"); } }
        /// <summary>
        /// 赠送礼物成功
        /// </summary>
        public static string BTNGIFTSUC { get { return LangMgr.GetMsgContent("BTNGIFTSUC"); } }
        /// <summary>
        /// 游戏乐动
        /// </summary>
        public static string BTNYOUXILEDONG { get { return LangMgr.GetMsgContent("BTNYOUXILEDONG"); } }
        /// <summary>
        /// 赛跑赌注
        /// </summary>
        public static string SAIPAODUZHU { get { return LangMgr.GetMsgContent("SAIPAODUZHU"); } }
        /// <summary>
        /// 竞技赛
        /// </summary>
        public static string JINGJISAI { get { return LangMgr.GetMsgContent("JINGJISAI"); } }
        /// <summary>
        /// 挑战赛
        /// </summary>
        public static string TIAOZHANSAI { get { return LangMgr.GetMsgContent("TIAOZHANSAI"); } }
        /// <summary>
        /// 生日
        /// </summary>
        public static string BIRTHDAY { get { return LangMgr.GetMsgContent("BIRTHDAY"); } }
        /// <summary>
        /// 所在地
        /// </summary>
        public static string LOCATION { get { return LangMgr.GetMsgContent("LOCATION"); } }
        /// <summary>
        /// 星座
        /// </summary>
        public static string XINGZUO { get { return LangMgr.GetMsgContent("XINGZUO"); } }
        /// <summary>
        /// 姓名
        /// </summary>
        public static string NAME { get { return LangMgr.GetMsgContent("NAME"); } }
        /// <summary>
        /// 个人信息
        /// </summary>
        public static string TITLE_SELF_INFO { get { return LangMgr.GetMsgContent("TITLE_SELF_INFO"); } }

        /// <summary>
        /// TXT_LING_YANG is separate from BTNLINGYANG and BTNLINGYANGDOG above, so the three can
        /// read differently.
        /// </summary>
        public static string TXT_LING_YANG { get { return LangMgr.GetMsgContent("TXT_LING_YANG"); } } // 领养

        /// <summary>
        /// HOUR and MINUTE are unit words only. Any number shown with them comes from the caller,
        /// since nothing here formats a time.
        /// </summary>
        public static string HOUR { get { return LangMgr.GetMsgContent("HOUR"); } } // 小时
        /// <summary>
        /// MINUTE is separate from HOUR, so each unit can be worded on its own.
        /// </summary>
        public static string MINUTE { get { return LangMgr.GetMsgContent("MINUTE"); } } // 分钟

        /// <summary>
        /// 到访
        /// </summary>
        public static string BTNVISIT { get { return LangMgr.GetMsgContent("BTNVISIT"); } }

        /// <summary>
        /// 投票
        /// </summary>
        public static string BTNTOUPIAO { get { return LangMgr.GetMsgContent("BTNTOUPIAO"); } }

        /// <summary>
        /// 欢迎
        /// </summary>
        public static string WELCOMEBACK { get { return LangMgr.GetMsgContent("WELCOMEBACK"); } }

        /// <summary>
        /// 系统通知
        /// </summary>
        public static string SYSNOTICE { get { return LangMgr.GetMsgContent("SYSNOTICE"); } }

        /// <summary>
        /// OOXXREQUEST is read as spelled, with no doc comment.
        /// </summary>
        public static string OOXXREQUEST { get { return LangMgr.GetMsgContent("OOXXREQUEST"); } }

        /// <summary>
        /// 暂停
        /// </summary>
        public static string BTNPOUSE { get { return LangMgr.GetMsgContent("BTNPOUSE"); } }

        /// <summary>
        /// 点击参赛犬查找结果
        /// </summary>
        public static string BTNFIND { get { return LangMgr.GetMsgContent("BTNFIND"); } }

        /// <summary>
        /// ZHUHENI has no doc comment and passes its own name as key.
        /// </summary>
        public static string ZHUHENI { get { return LangMgr.GetMsgContent("ZHUHENI"); } }

        /// <summary>
        /// 注册
        /// </summary>
        public static string BTNREGIST { get { return LangMgr.GetMsgContent("BTNREGIST"); } }

        /// <summary>
        /// 战斗准备中
        /// </summary>
        public static string BATTLE_PREPARE { get { return LangMgr.GetMsgContent("BATTLE_PREPARE"); } }

        /// <summary>
        /// 提醒我
        /// </summary>
        public static string REMINDME { get { return LangMgr.GetMsgContent("REMINDME"); } }

        /// <summary>
        ///下载客户端游戏
        /// </summary>
        public static string BTNDOWNGAME { get { return LangMgr.GetMsgContent("BTNDOWNGAME"); } }

        /// <summary>
        /// 预览
        /// </summary>
        public static string BTNPREVIEW { get { return LangMgr.GetMsgContent("BTN_PREVIEW"); } }
    }
    /// <summary>
    /// 转盘抽奖
    /// </summary>
    public struct LotteryConst
    {
        /// <summary>
        /// These three keys come from one group, but each is looked up on its own.
        /// </summary>
        public static string LOTTERY_GET_TIP { get { return LangMgr.GetMsgContent("LOTTERY_GET_TIP"); } }
        /// <summary>
        /// LOTTERY_FAIL_COIN and L_COIN_NOT_ENOUGH are two coin-related messages. L_COIN_NOT_ENOUGH
        /// is separate from TreeConst.COIN_NOT_ENOUGH.
        /// </summary>
        public static string LOTTERY_FAIL_COIN { get { return LangMgr.GetMsgContent("LOTTERY_FAIL_COIN"); } }
        public static string L_COIN_NOT_ENOUGH { get { return LangMgr.GetMsgContent("L_COIN_NOT_ENOUGH"); } }
    }
    /// <summary>
    /// Tree feature texts. Several keys have trailing comments marking blanks, and this struct
    /// fills none of them, so the counts have to be put into the returned text by whoever reads it.
    /// </summary>
    public struct TreeConst
    {
        /// <summary>
        /// COLOR_LEAF_COUNT returns only a label. No leaf count is computed here.
        /// </summary>
        public static string COLOR_LEAF_COUNT { get { return LangMgr.GetMsgContent("COLOR_LEAF_COUNT"); } }

        public static string TREE_WATER_TOTAL_TIME_LABEL { get { return LangMgr.GetMsgContent("TREE_WATER_TOTAL_TIME_LABEL"); } }// 今日可浇水___次

        public static string TREE_MY_WATER_TIME_LABEL { get { return LangMgr.GetMsgContent("TREE_MY_WATER_TIME_LABEL"); } }// 今日可给自己浇___次水

        public static string TREE_FRIEND_WATER_TIME_LABEL { get { return LangMgr.GetMsgContent("TREE_FRIEND_WATER_TIME_LABEL"); } }// 可给好友浇___次水，滋润大家的神树

        public static string SHAKE_TREE_TIMES_LABEL { get { return LangMgr.GetMsgContent("SHAKE_TREE_TIMES_LABEL"); } }// 摇一摇 ___次

        /// <summary>
        /// SHAKE_TREE_BY_BONE_LABEL and SHAKE_TREE_BY_BONE_BUTTON are a label and a button caption
        /// for the same action, kept as two entries.
        /// </summary>
        public static string SHAKE_TREE_BY_BONE_LABEL { get { return LangMgr.GetMsgContent("SHAKE_TREE_BY_BONE_LABEL"); } }

        public static string SHAKE_TREE_BY_BONE_BUTTON { get { return LangMgr.GetMsgContent("SHAKE_TREE_BY_BONE_BUTTON"); } }

        public static string TREE_EXP { get { return LangMgr.GetMsgContent("TREE_EXP"); } }//___/___经验 
        /// <summary>
        /// DUIHUAN_BTN_TEXT is the button caption. DUIHUAN_TIP further down is its separate
        /// message.
        /// </summary>
        public static string DUIHUAN_BTN_TEXT { get { return LangMgr.GetMsgContent("DUIHUAN_BTN_TEXT"); } }

        /// <summary>
        /// Stage names are three separate keys, TREE_STAGE_SMALL, TREE_STAGE_MIDDLE and
        /// TREE_STAGE_BIG. A caller maps a stage value to one of them.
        /// </summary>
        public static string TREE_STAGE_SMALL { get { return LangMgr.GetMsgContent("TREE_STAGE_SMALL"); } }
        public static string TREE_STAGE_MIDDLE { get { return LangMgr.GetMsgContent("TREE_STAGE_MIDDLE"); } }
        public static string TREE_STAGE_BIG { get { return LangMgr.GetMsgContent("TREE_STAGE_BIG"); } }
        /// <summary>
        /// TREE_SHAKE_GET and TREE_TRY_SHAKE are independent messages. TRY_SHAKE_TITLE further down
        /// is a further key, not a title derived from this one.
        /// </summary>
        public static string TREE_SHAKE_GET { get { return LangMgr.GetMsgContent("TREE_SHAKE_GET"); } }
        public static string TREE_TRY_SHAKE { get { return LangMgr.GetMsgContent("TREE_TRY_SHAKE"); } }
        /// <summary>
        /// Fruit texts come in plain and GOLD_ pairs: FRUIT_NEED_PLAYER and GOLD_FRUIT_NEED_PLAYER,
        /// FRUIT_LEFT_TIME and GOLD_FRUIT_LEFT_TIME, START_PICK_FRUIT_TEXT and
        /// START_PICK_GOLD_FRUIT_TEXT. A caller must read the matching half of each pair.
        /// </summary>
        public static string FRUIT_NEED_PLAYER { get { return LangMgr.GetMsgContent("FRUIT_NEED_PLAYER"); } }
        public static string GOLD_FRUIT_NEED_PLAYER { get { return LangMgr.GetMsgContent("GOLD_FRUIT_NEED_PLAYER"); } }
        /// <summary>
        /// GET_BY_FRUIT is a single key with no GOLD_ partner.
        /// </summary>
        public static string GET_BY_FRUIT { get { return LangMgr.GetMsgContent("GET_BY_FRUIT"); } }
        /// <summary>
        /// FRUIT_LEFT_TIME is a label only. No remaining time is computed in this struct.
        /// </summary>
        public static string FRUIT_LEFT_TIME { get { return LangMgr.GetMsgContent("FRUIT_LEFT_TIME"); } }
        public static string GOLD_FRUIT_LEFT_TIME { get { return LangMgr.GetMsgContent("GOLD_FRUIT_LEFT_TIME"); } }

        /// <summary>
        /// The plain member of the start-pick pair. START_PICK_GOLD_FRUIT_TEXT below is its gold
        /// partner.
        /// </summary>
        public static string START_PICK_FRUIT_TEXT { get { return LangMgr.GetMsgContent("START_PICK_FRUIT_TEXT"); } }
        public static string START_PICK_GOLD_FRUIT_TEXT { get { return LangMgr.GetMsgContent("START_PICK_GOLD_FRUIT_TEXT"); } }
        /// <summary>
        /// START_PICK_BTN_TEXT and WAIT_PICK_BTN_TEXT are two button captions. The caller shows one
        /// or the other by its own state.
        /// </summary>
        public static string START_PICK_BTN_TEXT { get { return LangMgr.GetMsgContent("START_PICK_BTN_TEXT"); } }
        public static string WAIT_PICK_BTN_TEXT { get { return LangMgr.GetMsgContent("WAIT_PICK_BTN_TEXT"); } }
        /// <summary>
        /// Shake cost tips, one for coin and one for bone, read as separate entries.
        /// </summary>
        public static string SHAKE_COST_COIN_TIP { get { return LangMgr.GetMsgContent("SHAKE_COST_COIN_TIP"); } }

        public static string SHAKE_COST_BONE_TIP { get { return LangMgr.GetMsgContent("SHAKE_COST_BONE_TIP"); } }
        /// <summary>
        /// Watering limit messages are split by target: own tree, in general, from a friend, and by
        /// oneself. Each key is separate, so the caller reads the one for the limit it hit.
        /// </summary>
        public static string WATER_MY_TREE_FULL_TIP { get { return LangMgr.GetMsgContent("WATER_MY_TREE_FULL_TIP"); } }
        public static string WATER_FULL_TIP { get { return LangMgr.GetMsgContent("WATER_FULL_TIP"); } }
        public static string DUIHUAN_TIP { get { return LangMgr.GetMsgContent("DUIHUAN_TIP"); } }
        /// <summary>
        /// NOT_WATER_FULL, NOT_ENOUGH_STAGE and DOG_PROP_NOT_FULL below are condition messages.
        /// None of them tests the condition here.
        /// </summary>
        public static string NOT_WATER_FULL { get { return LangMgr.GetMsgContent("NOT_WATER_FULL"); } }
        public static string NOT_ENOUGH_STAGE { get { return LangMgr.GetMsgContent("NOT_ENOUGH_STAGE"); } }
        /// <summary>
        /// INVITE_FRIEND_PICK and INVITE_FRE_PICK further down are two different keys, so each can
        /// hold its own wording.
        /// </summary>
        public static string INVITE_FRIEND_PICK { get { return LangMgr.GetMsgContent("INVITE_FRIEND_PICK"); } }
        public static string FINISHED_SHAKE { get { return LangMgr.GetMsgContent("FINISHED_SHAKE"); } }
        public static string HELP_FRIEND_WATER { get { return LangMgr.GetMsgContent("HELP_FRIEND_WATER"); } }
        public static string FRIEND_WATER_FULL { get { return LangMgr.GetMsgContent("FRIEND_WATER_FULL"); } }
        public static string GOD_THIRSTY { get { return LangMgr.GetMsgContent("GOD_THIRSTY"); } }
        public static string WATER_BY_MYSELF_FULL { get { return LangMgr.GetMsgContent("WATER_BY_MYSELF_FULL"); } }
        public static string DOG_PROP_NOT_FULL { get { return LangMgr.GetMsgContent("DOG_PROP_NOT_FULL"); } }
        /// <summary>
        /// BONE_NOT_ENOUGH and COIN_NOT_ENOUGH are tree-group keys, separate from
        /// CommConst.NOT_ENOUGH and LotteryConst.L_COIN_NOT_ENOUGH.
        /// </summary>
        public static string BONE_NOT_ENOUGH { get { return LangMgr.GetMsgContent("BONE_NOT_ENOUGH"); } }
        public static string COIN_NOT_ENOUGH { get { return LangMgr.GetMsgContent("COIN_NOT_ENOUGH"); } }
        /// <summary>
        /// NOT_WATER_FRD_TREE is distinct from HELP_FRIEND_WATER and FRIEND_WATER_FULL above.
        /// </summary>
        public static string NOT_WATER_FRD_TREE { get { return LangMgr.GetMsgContent("NOT_WATER_FRD_TREE"); } }

        /// <summary>
        /// INVITE_FRE_PICK reads its own entry, separate from INVITE_FRIEND_PICK.
        /// </summary>
        public static string INVITE_FRE_PICK { get { return LangMgr.GetMsgContent("INVITE_FRE_PICK"); } }
        /// <summary>
        /// SHAKE_TREE_TIME_LIMIT carries no limit value. The number, if shown, comes from the
        /// caller.
        /// </summary>
        public static string SHAKE_TREE_TIME_LIMIT { get { return LangMgr.GetMsgContent("SHAKE_TREE_TIME_LIMIT"); } }
        public static string TRY_SHAKE_TITLE { get { return LangMgr.GetMsgContent("TRY_SHAKE_TITLE"); } }

    }
    /// <summary>
    /// Mini-game texts. Despite the struct name, it also holds GAME_2_INSTRUCTION, so texts for a
    /// second game are reached through this struct.
    /// </summary>
    public struct Game_1_Const
    {
        public static string START_BUTTON { get { return LangMgr.GetMsgContent("START_BUTTON"); } }
        /// <summary>
        /// CANCLE_BUTTON keeps that spelling in its key, and it is separate from
        /// UITxtConst.BTNCANCEL.
        /// </summary>
        public static string CANCLE_BUTTON { get { return LangMgr.GetMsgContent("CANCLE_BUTTON"); } }
        /// <summary>
        /// GAME_1_INSTRUCTION and GAME_2_INSTRUCTION are two separate instruction entries inside
        /// the same struct.
        /// </summary>
        public static string GAME_1_INSTRUCTION { get { return LangMgr.GetMsgContent("GAME_1_INSTRUCTION"); } }
        public static string GAME_2_INSTRUCTION { get { return LangMgr.GetMsgContent("GAME_2_INSTRUCTION"); } }
        /// <summary>
        /// TISHI_1, TISHI_2_NO_INPUT_BONE and TISHI_2_CLICK are three separate keys. The 2 in two
        /// of the names is part of the key, not an index.
        /// </summary>
        public static string TISHI_1 { get { return LangMgr.GetMsgContent("TISHI_1"); } }
        public static string TISHI_2_NO_INPUT_BONE { get { return LangMgr.GetMsgContent("TISHI_2_NO_INPUT_BONE"); } }
        public static string TISHI_2_CLICK { get { return LangMgr.GetMsgContent("TISHI_2_CLICK"); } }
        /// <summary>
        /// GET_BONE and GET_BONE_FROM_GAME below are two keys, so the short and longer forms can
        /// differ.
        /// </summary>
        public static string GET_BONE { get { return LangMgr.GetMsgContent("GET_BONE"); } }
        public static string GAME_RULE { get { return LangMgr.GetMsgContent("GAME_RULE"); } }
        public static string GAME_RESULT { get { return LangMgr.GetMsgContent("GAME_RESULT"); } }
        /// <summary>
        /// GAME_WIN and GAME_OVER are outcome labels. The caller picks one; the result is not
        /// decided here.
        /// </summary>
        public static string GAME_WIN { get { return LangMgr.GetMsgContent("GAME_WIN"); } }
        public static string GAME_OVER { get { return LangMgr.GetMsgContent("GAME_OVER"); } }
        /// <summary>
        /// TOU is a short key used as spelled.
        /// </summary>
        public static string TOU { get { return LangMgr.GetMsgContent("TOU"); } }
        /// <summary>
        /// CAN_NOT_GET_BONE and GET_BONE_FROM_GAME are the no-reward and reward messages, read
        /// independently.
        /// </summary>
        public static string CAN_NOT_GET_BONE { get { return LangMgr.GetMsgContent("CAN_NOT_GET_BONE"); } }
        public static string GET_BONE_FROM_GAME { get { return LangMgr.GetMsgContent("GET_BONE_FROM_GAME"); } }
    }
    #region Sina Weibo
    /// <summary>
    /// The #region markers around this struct only fold it in editors and have no effect on the
    /// compiled code. Its three keys are an empty-name-or-password message and a publish success
    /// and failure pair.
    /// </summary>
    public struct WeiBo
    {
        public static string NAME_PSW_CANT_NULL { get { return LangMgr.GetMsgContent("NAME_PSW_CANT_NULL"); } }
        public static string PUBLISH_SUC { get { return LangMgr.GetMsgContent("PUBLISH_SUC"); } }
        public static string PUBLISH_FAIL { get { return LangMgr.GetMsgContent("PUBLISH_FAIL"); } }
    }
    #endregion

    /// <summary>
    /// Activity texts for registration and recharge tabs. The numbered direction keys have no
    /// indexed accessor: REGISTER_DIRECTION has two members and RECHARGE_DIRECTION has four.
    /// </summary>
    public struct ACTIVITY
    {
        public static string TIPS_ACTIVITY { get { return LangMgr.GetMsgContent("TIPS_ACTIVITY"); } }
        /// <summary>
        /// ACTIVITY_TAB_REGISTER and ACTIVITY_TAB_RECHARGE are tab captions, separate from the
        /// BTN_REGISTER and BTN_RECHARGE button keys below.
        /// </summary>
        public static string ACTIVITY_TAB_REGISTER { get { return LangMgr.GetMsgContent("ACTIVITY_TAB_REGISTER"); } }
        public static string ACTIVITY_TAB_RECHARGE { get { return LangMgr.GetMsgContent("ACTIVITY_TAB_RECHARGE"); } }
        /// <summary>
        /// REGISTER_DIRECTION_1 and REGISTER_DIRECTION_2 are the whole registration set. A third
        /// would need both a property and a table entry.
        /// </summary>
        public static string REGISTER_DIRECTION_1 { get { return LangMgr.GetMsgContent("REGISTER_DIRECTION_1"); } }
        public static string REGISTER_DIRECTION_2 { get { return LangMgr.GetMsgContent("REGISTER_DIRECTION_2"); } }
        /// <summary>
        /// RECHARGE_DIRECTION_1 to RECHARGE_DIRECTION_4 are four separate members. A caller showing
        /// them in order has to read each one by name.
        /// </summary>
        public static string RECHARGE_DIRECTION_1 { get { return LangMgr.GetMsgContent("RECHARGE_DIRECTION_1"); } }
        public static string RECHARGE_DIRECTION_2 { get { return LangMgr.GetMsgContent("RECHARGE_DIRECTION_2"); } }
        public static string RECHARGE_DIRECTION_3 { get { return LangMgr.GetMsgContent("RECHARGE_DIRECTION_3"); } }
        public static string RECHARGE_DIRECTION_4 { get { return LangMgr.GetMsgContent("RECHARGE_DIRECTION_4"); } }
        ///<summary>
        /// 注册
        /// </summary>
        public static string BTN_REGISTER { get { return LangMgr.GetMsgContent("BTN_REGISTER"); } }
        ///<summary>
        /// 已注册
        /// </summary>
        public static string BTN_HAVE_REGISTER { get { return LangMgr.GetMsgContent("BTN_HAVE_REGISTER"); } }
        ///<summary>
        /// 充值
        /// </summary>
        public static string BTN_RECHARGE { get { return LangMgr.GetMsgContent("BTN_RECHARGE"); } }
        ///<summary>
        /// 领取
        /// </summary>
        public static string BTN_RECEIVE { get { return LangMgr.GetMsgContent("BTN_RECEIVE"); } }
        ///<summary>
        /// 已领取
        /// </summary>
        public static string BTN_HAVE_RECEIVE { get { return LangMgr.GetMsgContent("BTN_HAVE_RECEIVE"); } }
        ///<summary>
        /// 活动时间
        /// </summary>
        public static string ACTIVITY_PERIOD { get { return LangMgr.GetMsgContent("ACTIVITY_PERIOD"); } }
        /// <summary>
        /// ACTIVITY_INTRO has no doc comment, unlike the keys around it, but is read the same way.
        /// </summary>
        public static string ACTIVITY_INTRO { get { return LangMgr.GetMsgContent("ACTIVITY_INTRO"); } }
        ///<summary>
        /// 领取成功
        /// </summary>
        public static string SUCC_RECEIVE_AWARD { get { return LangMgr.GetMsgContent("SUCC_RECEIVE_AWARD"); } }
        ///<summary>
        /// 注册成功
        /// </summary>
        public static string SUCC_REGISTER { get { return LangMgr.GetMsgContent("SUCC_REGISTER"); } }
        ///<summary>
        /// 该活动已结束
        /// </summary>
        public static string ACTIVITY_ISNOT_OPEN { get { return LangMgr.GetMsgContent("ACTIVITY_ISNOT_OPEN"); } }
    }
    /// <summary>
    /// Market texts. The property names drop the MARKET_ prefix that the keys carry, so
    /// Market.TITLE reads MARKET_TITLE and does not collide with BeautyPHBConst.TITLE. Searching
    /// the table for a member's name alone will not find its entry.
    /// </summary>
    public struct Market
    {
        /// <summary>
        ///集市
        /// </summary>
        public static string TITLE
        { get { return LangMgr.GetMsgContent("MARKET_TITLE"); } }
        /// <summary>
        /// MARKET_DOG, MARKET_PRICE, MARKET_LIMIT and MARKET_FEE are labels only. No price or fee
        /// is computed here.
        /// </summary>
        public static string DOG
        { get { return LangMgr.GetMsgContent("MARKET_DOG"); } }
        public static string PRICE
        { get { return LangMgr.GetMsgContent("MARKET_PRICE"); } }
        public static string LIMIT
        { get { return LangMgr.GetMsgContent("MARKET_LIMIT"); } }
        public static string FEE
        { get { return LangMgr.GetMsgContent("MARKET_FEE"); } }
        /// <summary>
        /// ADD, REMOVE and CONTINUE read MARKET_ADD, MARKET_REMOVE and MARKET_CONTINUE, distinct
        /// from UITxtConst.BTNCONTINUE.
        /// </summary>
        public static string ADD
        { get { return LangMgr.GetMsgContent("MARKET_ADD"); } }
        public static string REMOVE
        { get { return LangMgr.GetMsgContent("MARKET_REMOVE"); } }
        public static string CONTINUE
        { get { return LangMgr.GetMsgContent("MARKET_CONTINUE"); } }
        /// <summary>
        /// SEE and BUY read MARKET_SEE and MARKET_BUY. BUY is separate from UITxtConst.BTNBUY.
        /// </summary>
        public static string SEE
        { get { return LangMgr.GetMsgContent("MARKET_SEE"); } }
        public static string BUY
        { get { return LangMgr.GetMsgContent("MARKET_BUY"); } }
        /// <summary>
        ///还有
        /// </summary>
        public static string LEFT
        { get { return LangMgr.GetMsgContent("MARKET_LEFT"); } }
        /// <summary>
        /// ITEM and PET are two category labels read from prefixed keys.
        /// </summary>
        public static string ITEM
        { get { return LangMgr.GetMsgContent("MARKET_ITEM"); } }
        public static string PET
        { get { return LangMgr.GetMsgContent("MARKET_PET"); } }
        /// <summary>
        ///未开启
        /// </summary>
        public static string LOCKTIP
        { get { return LangMgr.GetMsgContent("MARKET_LOCKTIP"); } }
        /// <summary>
        ///我的竞价
        /// </summary>
        public static string MYBID
        { get { return LangMgr.GetMsgContent("MARKET_MYBID"); } }
        /// <summary>
        /// MYADD and MYREMOVE read MARKET_MYADD and MARKET_MYREMOVE, following MYBID above.
        /// </summary>
        public static string MYADD
        { get { return LangMgr.GetMsgContent("MARKET_MYADD"); } }
        public static string MYREMOVE
        { get { return LangMgr.GetMsgContent("MARKET_MYREMOVE"); } }
        /// <summary>
        /// WUPIN reads MARKET_WUPIN, used as spelled.
        /// </summary>
        public static string WUPIN
        { get { return LangMgr.GetMsgContent("MARKET_WUPIN"); } }
        /// <summary>
        /// NAME reads MARKET_NAME, separate from UITxtConst.NAME and the top-level FAMILY_NAME.
        /// </summary>
        public static string NAME
        { get { return LangMgr.GetMsgContent("MARKET_NAME"); } }
        /// <summary>
        /// DETAIL, TIMELIMIT, SELLER and SELLPRICE are listing labels with prefixed keys.
        /// </summary>
        public static string DETAIL
        { get { return LangMgr.GetMsgContent("MARKET_DETAIL"); } }
        public static string TIMELIMIT
        { get { return LangMgr.GetMsgContent("MARKET_TIMELIMIT"); } }
        public static string SELLER
        { get { return LangMgr.GetMsgContent("MARKET_SELLER"); } }
        public static string SELLPRICE
        { get { return LangMgr.GetMsgContent("MARKET_SELLPRICE"); } }
        /// <summary>
        /// FREE reads MARKET_FREE. It is a label, not a price of zero computed here.
        /// </summary>
        public static string FREE
        { get { return LangMgr.GetMsgContent("MARKET_FREE"); } }
        /// <summary>
        ///查看更多
        /// </summary>
        public static string MORE
        { get { return LangMgr.GetMsgContent("MARKET_MORE"); } }
        /// <summary>
        /// NOMORE reads MARKET_NOMORE, the counterpart of MORE above.
        /// </summary>
        public static string NOMORE
        { get { return LangMgr.GetMsgContent("MARKET_NOMORE"); } }
        /// <summary>
        ///添加中
        /// </summary>
        public static string WILLADD
        { get { return LangMgr.GetMsgContent("MARKET_WILLADD"); } }
        /// <summary>
        ///取消中
        /// </summary>
        public static string CANCLEADD
        { get { return LangMgr.GetMsgContent("MARKET_CANCLEADD"); } }
        /// <summary>
        ///您搜索条件太宽泛,或条件太少啦~~搜索条件越多,搜索越精准
        /// </summary>
        public static string TIP1
        { get { return LangMgr.GetMsgContent("MARKET_TIP1"); } }
        /// <summary>
        ///未找到具体信息
        /// </summary>
        public static string TIP2
        { get { return LangMgr.GetMsgContent("MARKET_TIP2"); } }
        /// <summary>
        /// TIP3, TIP5 and TIP7 have no doc comment but read MARKET_TIP3, MARKET_TIP5 and
        /// MARKET_TIP7 like the documented tips. The tips form a set of seven with no indexed
        /// accessor.
        /// </summary>
        public static string TIP3
        { get { return LangMgr.GetMsgContent("MARKET_TIP3"); } }
        /// <summary>
        ///往后时间不得小于半小时
        /// </summary>
        public static string TIP4
        { get { return LangMgr.GetMsgContent("MARKET_TIP4"); } }
        /// <summary>
        /// TIP5 reads MARKET_TIP5. The number is part of the key, not a position.
        /// </summary>
        public static string TIP5
        { get { return LangMgr.GetMsgContent("MARKET_TIP5"); } }
        /// <summary>
        ///此物品暂未发现有竞价参考，请自行设置价格
        /// </summary>
        public static string TIP6
        { get { return LangMgr.GetMsgContent("MARKET_TIP6"); } }
        /// <summary>
        /// TIP7 is the last market tip key.
        /// </summary>
        public static string TIP7
        { get { return LangMgr.GetMsgContent("MARKET_TIP7"); } }
        /// <summary>
        ///获取宠物数据失败
        /// </summary>
        public static string FAIL_GET
        { get { return LangMgr.GetMsgContent("MARKET_FAIL_GET"); } }
        /// <summary>
        ///添加失败,
        /// </summary>
        public static string FAIL_ADD
        { get { return LangMgr.GetMsgContent("MARKET_FAIL_ADD"); } }
        /// <summary>
        ///购买失败
        /// </summary>
        public static string FAIL_BUY
        { get { return LangMgr.GetMsgContent("MARKET_FAIL_BUY"); } }
        /// <summary>
        ///撤销失败
        /// </summary>
        public static string FAIL_REMOVE
        { get { return LangMgr.GetMsgContent("MARKET_FAIL_REMOVE"); } }
        /// <summary>
        ///添加成功
        /// </summary>
        public static string SUCC_ADD
        { get { return LangMgr.GetMsgContent("MARKET_SUCC_ADD"); } }
        /// <summary>
        /// The only member of this struct whose key lacks the MARKET_ prefix: it reads
        /// SUCC_CONTINUE_ADD. The expanded brace layout is formatting only.
        /// </summary>
        public static string SUCC_CONTINUE_ADD
        {
            get
            {
                // The literal has no MARKET_ prefix, so the table entry must be named
                // SUCC_CONTINUE_ADD, not MARKET_SUCC_CONTINUE_ADD.
                return LangMgr.GetMsgContent("SUCC_CONTINUE_ADD");
            }
        }
        /// <summary>
        ///购买成功
        /// </summary>
        public static string SUCC_BUY
        { get { return LangMgr.GetMsgContent("MARKET_SUCC_BUY"); } }
        /// <summary>
        ///撤销成功
        /// </summary>
        public static string SUCC_REMOVE
        { get { return LangMgr.GetMsgContent("MARKET_SUCC_REMOVE"); } }
        /// <summary>
        /// ERROR_1 to ERROR_5 read MARKET_ERROR_1 to MARKET_ERROR_5. A caller mapping an error
        /// number to text must branch to one of these five, since there is no lookup by number.
        /// </summary>
        public static string ERROR_1
        { get { return LangMgr.GetMsgContent("MARKET_ERROR_1"); } }
        public static string ERROR_2
        { get { return LangMgr.GetMsgContent("MARKET_ERROR_2"); } }
        public static string ERROR_3
        { get { return LangMgr.GetMsgContent("MARKET_ERROR_3"); } }
        public static string ERROR_4
        { get { return LangMgr.GetMsgContent("MARKET_ERROR_4"); } }
        /// <summary>
        /// ERROR_5 is the highest market error key. A sixth error number has no member.
        /// </summary>
        public static string ERROR_5
        { get { return LangMgr.GetMsgContent("MARKET_ERROR_5"); } }
    }

    /// <summary>
    /// Children's activity texts. Several property names differ from their keys, and one key is
    /// shared with ACTIVITY.
    /// </summary>
    public struct CHILDREN_ACTIVITY
    {
        /// <summary>
        ///签到提示
        /// </summary>
        public static string CHILDREN_ACTIVITY_TIPS
        {
            // The key equals the property name here, unlike TIPS and TIPS_CONTENT further down.
            get { return LangMgr.GetMsgContent("CHILDREN_ACTIVITY_TIPS"); }
        }
        /// <summary>
        /// CHILDREN_ACTIVITY_HELP is one of four help keys, with CHILDREN_CANDY_HELP,
        /// CHILDREN_JIFEN_HELP and CHILDREN_END_HELP below.
        /// </summary>
        public static string CHILDREN_ACTIVITY_HELP
        {
            get { return LangMgr.GetMsgContent("CHILDREN_ACTIVITY_HELP"); }
        }
        /// <summary>
        /// DIRECTION_n reads CHILDREN_ACTIVITY_DRE_n, so the digit carries over and DIRECTION_2
        /// reads CHILDREN_ACTIVITY_DRE_2. There are four, numbered 0 to 3, and no indexed accessor.
        /// </summary>
        public static string DIRECTION_0
        {
            get { return LangMgr.GetMsgContent("CHILDREN_ACTIVITY_DRE_0"); }
        }
        public static string DIRECTION_1
        {
            get { return LangMgr.GetMsgContent("CHILDREN_ACTIVITY_DRE_1"); }
        }
        public static string DIRECTION_2
        {
            get { return LangMgr.GetMsgContent("CHILDREN_ACTIVITY_DRE_2"); }
        }
        /// <summary>
        /// DIRECTION_3 reads CHILDREN_ACTIVITY_DRE_3 and is the last of the four.
        /// </summary>
        public static string DIRECTION_3
        {
            get { return LangMgr.GetMsgContent("CHILDREN_ACTIVITY_DRE_3"); }
        }
        /// <summary>
        /// TAB_HUODONG, TAB_QIANDAO, TAB_DUIHUAN and TAB_JIFEN are four tab captions, each read
        /// under its own name.
        /// </summary>
        public static string TAB_HUODONG
        {
            get { return LangMgr.GetMsgContent("TAB_HUODONG"); }
        }
        public static string TAB_QIANDAO
        {
            get { return LangMgr.GetMsgContent("TAB_QIANDAO"); }
        }
        public static string TAB_DUIHUAN
        {
            get { return LangMgr.GetMsgContent("TAB_DUIHUAN"); }
        }
        public static string TAB_JIFEN
        {
            get { return LangMgr.GetMsgContent("TAB_JIFEN"); }
        }
        /// <summary>
        /// BTN_BUQIAN is read under its own name.
        /// </summary>
        public static string BTN_BUQIAN
        {
            get { return LangMgr.GetMsgContent("BTN_BUQIAN"); }
        }
        /// <summary>
        /// TIPS reads CHILDREN_TIPS rather than a bare TIPS key, so it does not share an entry with
        /// any other tips member.
        /// </summary>
        public static string TIPS
        {
            get { return LangMgr.GetMsgContent("CHILDREN_TIPS"); }
        }
        /// <summary>
        /// TIPS_CONTENT reads CHILDREN_ACTIVITY_CONTENT, so the property name and the key differ.
        /// </summary>
        public static string TIPS_CONTENT
        {
            get { return LangMgr.GetMsgContent("CHILDREN_ACTIVITY_CONTENT"); }
        }

        /// <summary>
        /// TIPS_DUIHUAN and TIPS_CANNOT_DUIHUAN are the allowed and refused messages for the same
        /// action, as two entries.
        /// </summary>
        public static string TIPS_DUIHUAN
        {
            get { return LangMgr.GetMsgContent("TIPS_DUIHUAN"); }
        }

        public static string TIPS_CANNOT_DUIHUAN
        {
            get { return LangMgr.GetMsgContent("TIPS_CANNOT_DUIHUAN"); }
        }
        /// <summary>
        /// BTN_OK and BTN_CANCEL use underscore keys, separate from UITxtConst.BTNOK and
        /// UITxtConst.BTNCANCEL.
        /// </summary>
        public static string BTN_OK
        {
            get { return LangMgr.GetMsgContent("BTN_OK"); }
        }
        public static string BTN_CANCEL
        {
            get { return LangMgr.GetMsgContent("BTN_CANCEL"); }
        }

        /// <summary>
        /// CHILDREN_CANDY_HELP, CHILDREN_JIFEN_HELP and CHILDREN_END_HELP are separate help
        /// entries.
        /// </summary>
        public static string CHILDREN_CANDY_HELP
        {
            get { return LangMgr.GetMsgContent("CHILDREN_CANDY_HELP"); }
        }

        public static string CHILDREN_JIFEN_HELP
        {
            get { return LangMgr.GetMsgContent("CHILDREN_JIFEN_HELP"); }
        }

        public static string CHILDREN_END_HELP
        {
            get { return LangMgr.GetMsgContent("CHILDREN_END_HELP"); }
        }
        /// <summary>
        /// The CHILDREN_SUCC_ keys split success messages by action: check-in, exchange, general
        /// tips and receiving, each with its own entry.
        /// </summary>
        public static string CHILDREN_SUCC_QIANDAO
        {
            get { return LangMgr.GetMsgContent("CHILDREN_SUCC_QIANDAO"); }
        }
        public static string CHILDREN_SUCC_DUIHUAN
        {
            get { return LangMgr.GetMsgContent("CHILDREN_SUCC_DUIHUAN"); }
        }
        public static string CHILDREN_SUCC_TIPS
        {
            get { return LangMgr.GetMsgContent("CHILDREN_SUCC_TIPS"); }
        }
        public static string CHILDREN_SUCC_GET
        {
            get { return LangMgr.GetMsgContent("CHILDREN_SUCC_GET"); }
        }
        /// <summary>
        /// CHILDREN_BONE is a separate currency label from CommConst.STR_BONE.
        /// </summary>
        public static string CHILDREN_BONE
        {
            get { return LangMgr.GetMsgContent("CHILDREN_BONE"); }
        }
        /// <summary>
        /// Reads BTN_RECHARGE, the same key as ACTIVITY.BTN_RECHARGE. Both members show the same
        /// entry, so changing that text changes both screens.
        /// </summary>
        public static string BTN_RECHARGE
        {
            get { return LangMgr.GetMsgContent("BTN_RECHARGE"); }
        }

        /// <summary>
        /// JIFEN_TIPS_1 and JIFEN_TIPS_2 are the only two point tips. A third would need a new
        /// property and a new table entry.
        /// </summary>
        public static string JIFEN_TIPS_1
        {
            get { return LangMgr.GetMsgContent("JIFEN_TIPS_1"); }
        }
        public static string JIFEN_TIPS_2
        {
            get { return LangMgr.GetMsgContent("JIFEN_TIPS_2"); }
        }
    }
}

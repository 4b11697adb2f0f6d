/*
 * Holds string keys for a character rig and its wearable and skin parts. These include
 * slash-separated skeleton paths for Transform.Find and bare object names for GameObject.Find.
 * They also include "dress/" and "bodys/" part paths, two 16-entry arrays that map one index to an
 * eyeball and a head path, and one offset vector. Nothing here runs code: meaning comes from the
 * lookup calls that callers pass these strings to. The PATH_ values end with a CUBE_ name appended
 * to a bone path, so renaming a cube or bone in the model means editing the name constant and
 * every path that embeds it.
 */
using UnityEngine;

/// <summary>
/// A plain class with only const and static members, so it needs no instance. Const strings are
/// copied into callers at compile time, so callers in other assemblies see a changed value only
/// after recompiling. The static arrays and vector are read at run time and can be reassigned or
/// mutated by any caller.
/// </summary>
public class PartConstants {
        /// <summary>
        /// Every SKELETON_ and PATH_ constant except PATH_BODY begins with this bone name and a
        /// slash. Transform.Find must therefore be called on the transform whose direct child is
        /// this bone.
        /// </summary>
        public const string SKELETON_RIG = "Bip01";
        /// <summary>
        /// Each SKELETON_ path extends an earlier one: SKELETON_SPINE_CHEST is SKELETON_ROOT_SPINE
        /// plus "/Bip01 Neck". The spaces inside segments are part of the bone names and must match
        /// exactly. The strings are written out in full rather than concatenated, so renaming a
        /// bone needs an edit in every path that contains it.
        /// </summary>
        public const string SKELETON_RIG_ROOT =          "Bip01/Bip01 Pelvis";
        public const string SKELETON_ROOT_SPINE =        "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1";
        public const string SKELETON_SPINE_CHEST =       "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck";
        /// <summary>
        /// Differs from SKELETON_CHEST_HEAD only in its last segment, "head" against "Bip01 Head",
        /// so the two reach different children of the neck bone.
        /// </summary>
        public const string _SKELETON_CHEST_HEAD =       "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/head";
        public const string SKELETON_CHEST_HEAD =        "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 Head";
        public const string SKELETON_FACE =              "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 Head/face";
        /// <summary>
        /// Holds exactly the same string as PATH_FRISBEE, so either constant reaches the frisbee
        /// cube under the head bone.
        /// </summary>
        public const string SKELETON_HEAD_FRISBEE_CUBE = "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 Head/FrisbeeCube";
        /// <summary>
        /// The tail chain branches from the pelvis, not the spine, so tail paths share only the
        /// SKELETON_RIG_ROOT prefix with the spine paths.
        /// </summary>
        public const string SKELETON_ROOT_TAIL1 =        "Bip01/Bip01 Pelvis/Bip01 Tail/Bip01 Tail1";
        public const string SKELETON_ROOT_TAIL2 =        "Bip01/Bip01 Pelvis/Bip01 Tail/Bip01 Tail1/Bip01 Tail2";
        
        
        // GameObject.Find names
        public const string CUBE_HEAD = "HeadCube";
        /// <summary>
        /// GameObject.Find with a bare name searches the whole scene and returns only active
        /// objects. With several rigs sharing these names it returns one of them, while the PATH_
        /// constants below narrow the search to one rig through Transform.Find.
        /// </summary>
        public const string CUBE_LHAND = "LHandCube";
        public const string CUBE_RHAND = "RHandCube";
        public const string CUBE_LLEG = "LLegCube";
        public const string CUBE_RLEG = "RLegCube";
        public const string CUBE_BODY_CUBE = "BodyCube";
        public const string CUBE_FUBU = "FubuCube";
        public const string CUBE_ASS = "AssCube";
        public const string CUBE_TAIL = "TailCube";
        public const string CUBE_REQ = "ReqCube";
        /// <summary>
        /// This name is also the last segment of SKELETON_HEAD_FRISBEE_CUBE and PATH_FRISBEE, so
        /// all three must change together.
        /// </summary>
        public const string CUBE_FRISBEE = "FrisbeeCube";
        
        // Transform.Find path
        public const string PATH  =       "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck";
        /// <summary>
        /// PATH, the line above, equals SKELETON_SPINE_CHEST, the neck bone. PATH_HEAD is
        /// SKELETON_CHEST_HEAD plus "/HeadCube", which is CUBE_HEAD. So the last segment of each
        /// PATH_ constant has to stay equal to its CUBE_ counterpart for both lookups to find the
        /// same object.
        /// </summary>
        public const string PATH_HEAD =   "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 Head/HeadCube";
        /// <summary>
        /// Both clavicle chains hang from the neck bone, so hand paths pass through Bip01 Neck
        /// before splitting left and right. The hand cube sits at the end of the clavicle, upper
        /// arm, forearm and hand chain.
        /// </summary>
        public const string PATH_LHAND =  "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 L Clavicle/Bip01 L UpperArm/Bip01 L Forearm/Bip01 L Hand/LHandCube";
        /// <summary>
        /// Unlike PATH_LHAND, this path stops at the forearm bone, so LLegCube is a child of Bip01
        /// L Forearm and not of the hand; PATH_RLEG mirrors this on the right.
        /// </summary>
        public const string PATH_LLEG =   "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 L Clavicle/Bip01 L UpperArm/Bip01 L Forearm/LLegCube";
        public const string PATH_RHAND =  "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/RHandCube";
        public const string PATH_RLEG =   "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/RLegCube";
        /// <summary>
        /// PATH_FUBU and PATH_ASS are SKELETON_ROOT_SPINE plus one segment each, so both cubes are
        /// siblings directly under Bip01 Spine1.
        /// </summary>
        public const string PATH_FUBU =   "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/FubuCube";
        public const string PATH_ASS =    "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/AssCube";
        /// <summary>
        /// Equals SKELETON_ROOT_TAIL1 plus "/TailCube", so the tail cube rides on the first tail
        /// bone, not the second.
        /// </summary>
        public const string PATH_TAIL =    "Bip01/Bip01 Pelvis/Bip01 Tail/Bip01 Tail1/TailCube";
        /// <summary>
        /// PATH_REQ and PATH_FRISBEE are SKELETON_CHEST_HEAD plus one segment, making both cubes
        /// siblings of HeadCube under Bip01 Head.
        /// </summary>
        public const string PATH_REQ =    "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 Head/ReqCube";
        public const string PATH_FRISBEE = "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 Head/FrisbeeCube";
        /// <summary>
        /// Unlike every other PATH_ value this has no rig prefix and equals CUBE_BODY_CUBE, so
        /// Transform.Find resolves it as a direct child of the transform it is called on, outside
        /// the skeleton.
        /// </summary>
        public const string PATH_BODY = "BodyCube"; // Export obj suck
        
        /// <summary>
        /// Every PARTS_DRESS_ value in this class starts with this prefix, so a StartsWith test
        /// against it separates dress paths from skin paths. The values repeat the prefix
        /// literally, so changing it here changes none of them.
        /// </summary>
        public const string PARTS_DRESS_PREFIX = "dress/";
        
        /** 发卡 **/
        public const string PARTS_DRESS_BACK_FLY = "dress/back_fly";

        /******************* 上身（头顶/胸前） ***************/
        public const string PARTS_DRESS_TOP_01   = "dress/lujiao";
        
        /** 男个性衣服（套装） **/
        public const string PARTS_DRESS_SHIRT_B01  =        "dress/boy_01";
        public const string PARTS_DRESS_SHIRT_B02  =        "dress/boy_02";
        public const string PARTS_DRESS_SHIRT_B03  =        "dress/boy_03";
        public const string PARTS_DRESS_SHIRT_B04  =        "dress/boy_04";
        public const string PARTS_DRESS_SHIRT_B05  =        "dress/boy_05";

        /** 女个性衣服 **/
        public const string PARTS_DRESS_SHIRT_G01 =        "dress/girl_01";
        public const string PARTS_DRESS_SHIRT_G02 =        "dress/girl_02";
        public const string PARTS_DRESS_SHIRT_G03 =        "dress/girl_03";
        public const string PARTS_DRESS_SHIRT_G04 =        "dress/girl_04";
        public const string PARTS_DRESS_SHIRT_G05 =        "dress/girl_05";

        /** 中性衣服 **/
        public const string PARTS_DRESS_SHIRT_K01   = "dress/kimono_clothe";
        public const string PARTS_DRESS_SHIRT_S01   = "dress/samurai_clothe";
        public const string PARTS_DRESS_SHIRT_S8    = "dress/s8_clothe";
        public const string PARTS_DRESS_SHIRT_SP01  = "dress/sweetpink_clothe";
        public const string PARTS_DRESS_SHIRT_L01   = "dress/lion";
        public const string PARTS_DRESS_SHIRT_XIFU01 = "dress/boy_xifu01";
        public const string PARTS_DRESS_SHIRT_XIFU02 = "dress/girl_xifu01";
        public const string PARTS_DRESS_SHIRT_TSHIRT01 = "dress/Tshirt01";
        public const string PARTS_DRESS_SHIRT_QINGLVZHUANG = "dress/qinglvzhuang";
        public const string PARTS_DRESS_SHIRT_LSSCQ = "dress/LianShenShaungCengQun";
        public const string PARTS_DRESS_SHIRT_DOUPENG = "dress/NPC_DouPeng";
        
        /// <summary>
        /// Private, so usable only inside this class. The three EXT constants below begin with it
        /// but spell it out in full, so they must be kept in step with it by hand.
        /// </summary>
        private const string PARTS_DRESS_SHIRT_EXT_PREFIX = "dress/baoguo/";
        public const string PARTS_DRESS_SHIRT_EXT_LIFU01 = "dress/baoguo/girl_lifu01";
        public const string PARTS_DRESS_SHIRT_EXT_QIPAO01 = "dress/baoguo/girl_qipao01";
        public const string PARTS_DRESS_SHIRT_EXT_BAOWENQUN = "dress/baoguo/BaoWenQun";
        /***************** Bcat, 头上的配饰 **************/
        public const string PARTS_DRESS_HAT_BCATMAOZI_01        = "dress/Bcatmaozi_01";
        public const string PARTS_DRESS_HAT_BCATMAOZI_JIERI     = "dress/Bcatmaozi_jieri";
        public const string PARTS_DRESS_HAT_NANMAOMAOZI_03      = "dress/nanmaomaozi_03";
        public const string PARTS_DRESS_HAT_NANMAOTOUJI_02      = "dress/nanmaotouji_02";
        public const string PARTS_DRESS_NECKLACE_BCATWEIJING_JIERI       = "dress/Bcatweijing_jieri";
        
        public const string PARTS_DRESS_SHOSE_BCATXIEZI_01      = "dress/Bcatxiezi_01";
        public const string PARTS_DRESS_SHOSE_BCATXIEZI_JIERI   = "dress/Bcatxiezi_jieri";
        public const string PARTS_DRESS_SHOSE_NANMAOXIEZI_02    = "dress/nanmaoxiezi_02";
        /// <summary>
        /// The value ends in _04 though the name ends in _03, and callers get the _04 path;
        /// PARTS_DRESS_SHIRT_NANMAOYIFU_03 has the same pairing.
        /// </summary>
        public const string PARTS_DRESS_SHOSE_NANMAOXIEZI_03    = "dress/nanmaoxiezi_04";
        public const string PARTS_DRESS_GLASS_BCATYANJING_JIERI = "dress/Bcatyanjing_jieri";
        
        public const string PARTS_DRESS_SHIRT_BCATYIFU_01         = "dress/Bcatyifu_01";
        public const string PARTS_DRESS_SHIRT_BCATYIFU_JIERI      = "dress/Bcatyifu_jieri";
        public const string PARTS_DRESS_SHIRT_NANMAOYIFU_02       = "dress/nanmaoyifu_02";
        public const string PARTS_DRESS_SHIRT_NANMAOYIFU_03       = "dress/nanmaoyifu_04";
        
        /**************** Gcat, 头上的配饰 ****************/
        public const string PARTS_DRESS_HAT_GCATMAOZI_01        = "dress/Gcatmaozi_01";
        /// <summary>
        /// Resolves to the _03 path though the name ends in _02; PARTS_DRESS_SHOSE_GCATXIEZI_02 and
        /// PARTS_DRESS_SHIRT_GCATYIFU_02 pair _02 names with _03 paths the same way.
        /// </summary>
        public const string PARTS_DRESS_HAT_GCATMAOZI_02        = "dress/Gcatmaozi_03";
        public const string PARTS_DRESS_HAT_GCATMAOZI_JIERI     = "dress/Gcatmaozi_jieri";
        public const string PARTS_DRESS_HAT_NVMAOMAOZI_03       = "dress/nvmaomaozi_03";
        public const string PARTS_DRESS_HAT_CALOTTE             = "dress/calotte";
        public const string PARTS_DRESS_HAT_MICKEY              = "dress/hat_mickey";
        public const string PARTS_DRESS_HAT_RABBIT              = "dress/rabbitHat";
        
        /** 胸前配饰 **/
        public const string PARTS_DRESS_NECKLACE_GCATXIANGLIAN_JIERI     = "dress/Gcatxianglian_jieri";
        public const string PARTS_DRESS_NECKLACE_RIBAND                  = "dress/riband";
        public const string PARTS_DRESS_SHOSE_GCATXIEZI_01      = "dress/Gcatxiezi_01";
        public const string PARTS_DRESS_SHOSE_GCATXIEZI_02      = "dress/Gcatxiezi_03";
        public const string PARTS_DRESS_SHOSE_GCATXIEZI_JIERI   = "dress/Gcatxiezi_jieri";
        public const string PARTS_DRESS_SHOSE_NVMAOXIEZI_03     = "dress/nvmaoxiezi_03";
        public const string PARTS_DRESS_SHOSE_BOOTS             = "dress/boots";
        public const string PARTS_DRESS_SHOSE_JIAOPU            = "dress/jiaopu";
        public const string PARTS_DRESS_GLASS_GCATYANJING_JIERI = "dress/Gcatyanjing_jieri";
        public const string PARTS_DRESS_GLASS_NVMAOYANJING_03   = "dress/nvmaoyanjing_03";
        
        public const string PARTS_DRESS_SHIRT_GCATYIFU_01         = "dress/Gcatyifu_01";
        public const string PARTS_DRESS_SHIRT_GCATYIFU_02         = "dress/Gcatyifu_03";
        /// <summary>
        /// This path puts _01 before _jieri, whereas the other Gcat _JIERI constants end in _jieri
        /// straight after the base name, so the path cannot be built from the base name alone.
        /// </summary>
        public const string PARTS_DRESS_SHIRT_GCATYIFU_JIERI      = "dress/Gcatyifu_01_jieri";
        public const string PARTS_DRESS_SHIRT_NVMAOYIFU_03        = "dress/nvmaoyifu_03";
        public const string PARTS_DRESS_SHIRT_COSTUME             = "dress/costume";
        
        /**************** Hat, 头上的配饰 ***************/
        public const string PARTS_DRESS_HAT_S01        = "dress/samurai_hat01";
        public const string PARTS_DRESS_HAT_S02        = "dress/samurai_hat02";
        public const string PARTS_DRESS_HAT_S03        = "dress/samurai_hat03";

        public const string PARTS_DRESS_HAT_B01        = "dress/hat_b1";
        public const string PARTS_DRESS_HAT_B02        = "dress/hat_b2";
        public const string PARTS_DRESS_HAT_B03        = "dress/hat_b3";
        public const string PARTS_DRESS_HAT_B04        = "dress/hat_b4";
        public const string PARTS_DRESS_HAT_B05        = "dress/hat_b5";
        public const string PARTS_DRESS_HAT_B06        = "dress/hat_b6";
        public const string PARTS_DRESS_HAT_B07        = "dress/hat_b7";
        
        public const string PARTS_DRESS_HAT_G01        = "dress/hat_g1";
        public const string PARTS_DRESS_HAT_G02        = "dress/hat_g2";
        public const string PARTS_DRESS_HAT_G03        = "dress/hat_g3";
        public const string PARTS_DRESS_HAT_G04        = "dress/hat_g4";
        public const string PARTS_DRESS_HAT_G05        = "dress/hat_g5";
        public const string PARTS_DRESS_HAT_G06        = "dress/hat_g6";
        
        public const string PARTS_DRESS_HAT_S8		    = "dress/s8_hat";
        public const string PARTS_DRESS_HAT_SP01	    = "dress/sweetpink_hat";
        public const string PARTS_DRESS_HAT_01         = "dress/hat01";
        public const string PARTS_DRESS_HAT_02         = "dress/hat02";
        public const string PARTS_DRESS_HAT_03         = "dress/hat03";
        public const string PARTS_DRESS_HAT_04         = "dress/hat04";
        public const string PARTS_DRESS_HAT_05         = "dress/hat05";
        public const string PARTS_DRESS_HAT_06         = "dress/hat06";
        public const string PARTS_DRESS_HAT_07         = "dress/hat07";
        
        public const string PARTS_DRESS_HAT_HUANGGUAN   = "dress/huangguan";
        public const string PARTS_DRESS_HAT_LEIFANGMAO   = "dress/leifangmao";
        public const string PARTS_DRESS_HAT_MOSHUMAO   = "dress/moshumao";
        public const string PARTS_DRESS_HAT_SHATANMAO   = "dress/shatanmao";
        public const string PARTS_DRESS_HAT_SHAYUMAO   = "dress/shayumao";
        public const string PARTS_DRESS_HAT_RED = "dress/Hat_red";
        public const string PARTS_DRESS_HAT_JINGU = "dress/Hat_JinGu";
        public const string PARTS_DRESS_HAT_TOUJIE = "dress/Hat_TouJie";
        
        
        public const string PARTS_DRESS_HAT_0F = "dress/OKbeng";

        
        /********************* 鞋 ***********************/
        public const string PARTS_DRESS_SHOE_BACK_LEFT  = "dress/foot_shoe_back_L";
        public const string PARTS_DRESS_SHOE_BACK_RIGHT = "dress/foot_shoe_back_R";
        public const string PARTS_DRESS_SHOE_FRONT_LEFT = "dress/foot_shoe_front_L";
        public const string PARTS_DRESS_SHOE_FRONT_RIGHT= "dress/foot_shoe_front_R";

        /** s8 **/
        public const string PARTS_DRESS_SHOE_S8 = "dress/s8_shose";
        
        /** 鞋 **/
        public const string PARTS_DRESS_SHOE_FANBUXIE     = "dress/shoes_fanbuxie";
        public const string PARTS_DRESS_SHOE_GAOGENLIANGXIE     = "dress/shoes_gaogenliangxie";
        public const string PARTS_DRESS_SHOE_PIXIE     = "dress/shoes_pixie";
        /// <summary>
        /// The path ends in xuedixue, not xuedixie as the name suggests; the string, not the name,
        /// is what gets looked up.
        /// </summary>
        public const string PARTS_DRESS_SHOE_XUEDIXIE     = "dress/shoes_xuedixue";
        public const string PARTS_DRESS_SHOE_YUZUIXIE     = "dress/shoes_yuzuixie";
        public const string PARTS_DRESS_SHOE_SP01	   	= "dress/sweetpink_shoes";


        /******************** 眼镜 **********************/
        public const string PARTS_DRESS_GLASS_01    = "dress/glass01";
        public const string PARTS_DRESS_GLASS_02    = "dress/YanZhao";

        /************************* 配饰（不显示） *************/
        public const string PARTS_DRESS_TAG_01 = "dress/tag01";
        public const string PARTS_DRESS_TAG_02 = "dress/tag02";
        public const string PARTS_DRESS_TAG_03 = "dress/necklace_Qing";
        public const string PARTS_DRESS_TAG_04 = "dress/necklace_Tian";
        public const string PARTS_DRESS_TAG_05 = "dress/necklace_Xiao";
        public const string PARTS_DRESS_TAG_06 = "dress/necklace_Gou";
        
        
        /******************** 项链 *********************/
        public const string PARTS_DRESS_NECKLACE_01 = "dress/necklace01";
        public const string PARTS_DRESS_NECKLACE_HULU = "dress/necklace_HuLu";
        public const string PARTS_DRESS_NECKLACE_WEIJIN = "dress/weijin";
        public const string PARTS_DRESS_NECKLACE_WEIBO = "dress/weibo";
        public const string PARTS_DRESS_NECKLACE_QTXG = "dress/necklace_qingtianxiaogou";
        /** Mask **/
        public const string PARTS_DRESS_MIANJU_01 = "dress/MianJu";
        public const string PARTS_DRESS_MASK_SYMMETRY = "dress/mask_symmetry";
        /* 鼻子 */
        public const string PARTS_DRESS_NOSE_01 = "dress/nose_red";
        /** 尾巴 **/
        public const string PARTS_DRESS_TAIL_02 = "dress/tail02";
        public const string PARTS_DRESS_RABBIT_TAIL = "dress/rabbitTail";
        
        /******  皮肤 **********/
        public const string PARTS_SKIN_PREFIX = "bodys/";
        /**  身体 **/
        public const string PARTS_SKIN_BODY = "bodys/body";
        /** 眼睛 **/
        public const string PARTS_SKIN_EYEBALL_LEFT    = "bodys/eyeball_L";
        /// <summary>
        /// Most PARTS_SKIN_ values share the "bodys/" prefix. The exceptions are the two dog-eye
        /// paths under "skin/" and the four names at the end of the class, which carry no folder
        /// prefix.
        /// </summary>
        public const string PARTS_SKIN_EYEBALL_RIGHT   = "bodys/eyeball_R";
        public const string PARTS_SKIN_EYEBALL_BLACK   = "bodys/eye_black";
        public const string PARTS_SKIN_EYEBALL_BLUE    = "bodys/eye_blue";
        public const string PARTS_SKIN_EYEBALL_BUOU    = "bodys/eye_buou";
        public const string PARTS_SKIN_EYEBALL_WHITE   = "bodys/eye_white";
        public const string PARTS_SKIN_EYEBALL_YELLOW  = "bodys/eye_yellow";
        public const string PARTS_SKIN_EYEBALL_ZHEER    = "bodys/eye_zheer";
        public const string PARTS_SKIN_EYEBALL_JIAFEI  = "bodys/eye_jiafei";
        public const string PARTS_SKIN_EYEBALL_XIANLUO  = "bodys/eye_xianluo";
        /// <summary>
        /// These two live under "skin/" rather than "bodys/", so they fail a PARTS_SKIN_PREFIX test
        /// and share only their last segment with PARTS_SKIN_EYEBALL_LEFT and RIGHT.
        /// </summary>
        public const string PARTS_SKIN_EYEBALL_DOG_EYE_LEFT   = "skin/eyeball_L";
        public const string PARTS_SKIN_EYEBALL_DOG_EYE_RIGHT  = "skin/eyeball_R";
        
        /** 眼皮 **/
        public const string PARTS_SKIN_EYELID_LEFT    = "bodys/eyelid_L";
        public const string PARTS_SKIN_EYELID_RIGHT   = "bodys/eyelid_R";
        
        /// <summary>
        /// Maps an index to an eyeball path. It has 16 entries, so valid indices run 0 to 15 and
        /// any other index throws IndexOutOfRangeException. Several indices share one path: 6, 7
        /// and 8 all give bodys/eye_zheer. Being static and not readonly, the array or any entry
        /// can be replaced by any caller, which changes every later lookup.
        /// </summary>
        public static string[] PARTS_SKIN_EYEBALL_ARR = new string[] {
            PARTS_SKIN_EYEBALL_BLACK,   //全黑
            PARTS_SKIN_EYEBALL_BLACK,   //cat
            PARTS_SKIN_EYEBALL_BLUE,    //full blue
            PARTS_SKIN_EYEBALL_BUOU,    //废偶
            PARTS_SKIN_EYEBALL_WHITE,   //white
            PARTS_SKIN_EYEBALL_YELLOW,  //full yellow
            PARTS_SKIN_EYEBALL_ZHEER, //起额
            PARTS_SKIN_EYEBALL_ZHEER, //起额
            PARTS_SKIN_EYEBALL_ZHEER, //起额
            PARTS_SKIN_EYEBALL_JIAFEI, //荚菲, 甲菲 
            PARTS_SKIN_EYEBALL_XIANLUO,     //纤洛
            PARTS_SKIN_EYEBALL_YELLOW,     //佣钢
            PARTS_SKIN_EYEBALL_YELLOW,     //佣钢
            PARTS_SKIN_EYEBALL_YELLOW,     //佣钢
            PARTS_SKIN_EYEBALL_XIANLUO,   //纤洛
            PARTS_SKIN_EYEBALL_XIANLUO   //纤洛
        };

        /** 脚 **/
        public const string PARTS_SKIN_FOOT_BACK_LEFT   = "bodys/feet";
        /// <summary>
        /// All four foot constants hold the same bodys/feet path, so they are interchangeable at
        /// lookup until one is given its own value.
        /// </summary>
        public const string PARTS_SKIN_FOOT_BACK_RIGHT  = "bodys/feet";
        public const string PARTS_SKIN_FOOT_FRONT_LEFT  = "bodys/feet";
        public const string PARTS_SKIN_FOOT_FRONT_RIGHT = "bodys/feet";

        /** 头皮肤 **/
        public const string PARTS_SKIN_HEAD           = "bodys/head_h";
        /// <summary>
        /// Neither PARTS_SKIN_HEAD nor PARTS_SKIN_HEAD_1 appears in PARTS_SKIN_HEAD_ARR, so no
        /// array index yields them.
        /// </summary>
        public const string PARTS_SKIN_HEAD_1         = "bodys/head_h1";
        public const string PARTS_SKIN_HEAD_BLACK	   = "bodys/head_black";
        public const string PARTS_SKIN_HEAD_BLUE		   = "bodys/head_blue";
        public const string PARTS_SKIN_HEAD_BUOU	   = "bodys/head_buou";
        public const string PARTS_SKIN_HEAD_WHITE	   = "bodys/head_white";
        public const string PARTS_SKIN_HEAD_YELLOW	   = "bodys/head_yellow";
        public const string PARTS_SKIN_HEAD_ZHEER	   = "bodys/head_zheer";
        public const string PARTS_SKIN_HEAD_MAOYOU	   = "bodys/maoyou1";
        public const string PARTS_SKIN_HEAD_JIAFEI	   = "bodys/head_JiaFei";
        public const string PARTS_SKIN_HEAD_RIDUAN	   = "bodys/head_riduan";
        public const string PARTS_SKIN_HEAD_YINGDUAN	  = "bodys/head_yingduan";
        public const string PARTS_SKIN_HEAD_XIANLUO	  = "bodys/head_XianLuo";
        
        /// <summary>
        /// Runs parallel to PARTS_SKIN_EYEBALL_ARR with the same 16 slots, so one index picks a
        /// pair: index 2 gives bodys/eye_blue and bodys/head_blue. Pairs need not share a base
        /// name. Index 7 gives bodys/eye_zheer with bodys/maoyou1, and index 12 gives
        /// bodys/eye_yellow with bodys/head_riduan. Adding a slot to one array but not the other
        /// makes that index throw in the shorter one.
        /// </summary>
        public static string[] PARTS_SKIN_HEAD_ARR = new string[] {
            PARTS_SKIN_HEAD_BLACK,   //全黑
            PARTS_SKIN_HEAD_BLACK,   //cat
            PARTS_SKIN_HEAD_BLUE,    //full blue
            PARTS_SKIN_HEAD_BUOU,    //废偶
            PARTS_SKIN_HEAD_WHITE,   //white
            PARTS_SKIN_HEAD_YELLOW,  //full yellow
            PARTS_SKIN_HEAD_ZHEER,  //起额
            PARTS_SKIN_HEAD_MAOYOU,  //起额
            PARTS_SKIN_HEAD_MAOYOU,  //起额
            PARTS_SKIN_HEAD_JIAFEI, //荚菲, 甲菲 
            PARTS_SKIN_HEAD_XIANLUO,     //纤洛
            PARTS_SKIN_HEAD_YINGDUAN,     //佣钢
            PARTS_SKIN_HEAD_RIDUAN,     //佣钢
            PARTS_SKIN_HEAD_YELLOW,     //佣钢
            PARTS_SKIN_HEAD_XIANLUO,   //纤洛
            PARTS_SKIN_HEAD_XIANLUO   //纤洛
             
        };
        
        /** 花纹 **/
        public const string PARTS_SKIN_HUZI = "bodys/huzi";

        /** 腿 **/
        public const string PARTS_SKIN_LEG_BACK_LEFT  = "bodys/legs";
        /// <summary>
        /// As with the feet, all five leg constants, PARTS_SKIN_LEG_ALL included, hold the single
        /// path bodys/legs.
        /// </summary>
        public const string PARTS_SKIN_LEG_BACK_RIGHT = "bodys/legs";
        public const string PARTS_SKIN_LEG_FRONT_LEFT = "bodys/legs";
        public const string PARTS_SKIN_LEG_FRONT_RIGHT= "bodys/legs";
        public const string PARTS_SKIN_LEG_ALL        = "bodys/legs";

        /** 尾巴 **/
        public const string PARTS_SKIN_TAIL = "bodys/weiba";
        /// <summary>
        /// PARTS_SKIN_TAIL, PARTS_SKIN_TAIL_01 and PARTS_SKIN_TAIL_02 are three distinct paths
        /// under bodys/, separate from the dress tails under dress/.
        /// </summary>
        public const string PARTS_SKIN_TAIL_01 = "bodys/tail01";
        /** 舌头*/
        public const string PARTS_SKIN_TONGUE = "bodys/Tongue";
        /** 短尾巴 **/
        public const string PARTS_SKIN_TAIL_02 = "bodys/weiba_duan";
        
        /// <summary>
        /// Vector3 is a struct, so reading this field yields a copy and changing the copy leaves
        /// the field alone. Because the field is static and not readonly, assigning to it directly
        /// changes the value for every reader.
        /// </summary>
        public static Vector3 VECTOR3_FRISBEE = new Vector3(-0.01f, 0.1f, 0.05f);


        /** 非青驴的皮肤 **/
        public const string PARTS_SKIN_MOUSE = "polySurface520";
        public const string PARTS_SKIN_SCORPION = "scorpion";
        /// <summary>
        /// Holds the same string as SKELETON_RIG_ROOT, the pelvis path, so it resolves through
        /// Transform.Find like the skeleton constants rather than as a bodys/ path.
        /// </summary>
        public const string PARTS_SKIN_BEAR = "Bip01/Bip01 Pelvis";
        public const string PARTS_SKIN_WANG = "boss_mogu";
}

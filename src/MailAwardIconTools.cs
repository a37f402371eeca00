/*
 * Maps each reward ChipType to an atlas, a sprite name and a set of pixel sizes, one size per
 * display context, and applies them to UISprite widgets. The component stores itself in a static
 * field on Awake, so other code reaches it through m_pIns once a scene instance has woken. The
 * lookup table is built lazily on the first read of IconSettingMap and then kept for the life of
 * the component. SetSprite takes a sprite, a reward type and a context, reads that type's entry
 * and passes the atlas, the sprite name and the size for that context to a sprite extension
 * method. ShowMailIcon and ShowBoxIcon draw fixed sprites with fixed sizes and do not use the
 * table.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Awake is the only engine callback here, so after Awake the component acts only as a lookup and
/// sprite-setting service for other scripts.
/// </summary>
public class MailAwardIconTools : MonoBehaviour
{
		#region 控件值
		/// <summary>
		/// Holds the instance that ran Awake most recently. It stays null until some instance has
		/// woken, so code that runs earlier, such as another component's Awake, may see null
		/// depending on script execution order.
		/// </summary>
		public static MailAwardIconTools m_pIns = null;

		void Awake ()
		{
				// Assigns without checking for an existing instance, so a second component of this
				// type in a scene replaces the first as m_pIns.
				m_pIns = this;
		}

		#endregion

		/// <summary>
		/// Backing store for IconSettingMap. It is null until the first read of that property and
		/// is never assigned anywhere else.
		/// </summary>
		private IDictionary<ChipType, IconStruct> iconSettingMap;

		/// <summary>
		/// Returned as an IDictionary, so callers can change it, and those changes persist for
		/// later lookups on this instance. All lookups in this class go through this property
		/// rather than the field, which keeps the lazy build in one place.
		/// </summary>
		public IDictionary<ChipType, IconStruct> IconSettingMap {
				get {
						// This null check makes construction lazy. The table is built once per
						// component instance on first access, and the same dictionary object is
						// returned after that.
						if (null == iconSettingMap) {
								// The collection initializer adds entries one at a time through
								// Add, which throws on a repeated key, so each ChipType may appear
								// only once. The numbers are, in order, the main, alone, attach,
								// PK lottery and lottery tip sizes, optionally followed by the
								// rank item and rank detail sizes. Each entry repeats its key as
								// the first constructor argument. Every JDR_ entry shares one
								// sprite name, and every CR_ entry shares another, so those icons
								// look the same whatever the amount.
								iconSettingMap = new Dictionary<ChipType, IconStruct> {
										{ ChipType.Coin, new IconStruct (ChipType.Coin, ATLAS_TYPE.MAIN_ATLAS, "ICON_Gold",70,80,45,70,80)},
										{ ChipType.Gem, new IconStruct (ChipType.Gem, ATLAS_TYPE.MAIN_ATLAS,"Icon_Candy",70,65,45,70,65)},												
	
										//道具
										{ ChipType.IBDash, new IconStruct (ChipType.IBDash, ATLAS_TYPE.ITEM_ATLAS, "ICON_Pusher",70,100,45,70,100)},        
										{ ChipType.IBMoreHP, new IconStruct (ChipType.IBMoreHP, ATLAS_TYPE.ITEM_ATLAS, "ICON_Encourage",70,100,45,70,100)},
										{ ChipType.IBPlane, new IconStruct (ChipType.IBPlane, ATLAS_TYPE.ITEM_ATLAS,"ICON_Start running",70,100,45,70,100)},        
										{ ChipType.IPDash, new IconStruct (ChipType.IPDash, ATLAS_TYPE.ITEM_ATLAS, "ICON_Jet rocket",70,100,45,70,100)},
										{ ChipType.IPHealHP, new IconStruct (ChipType.IPHealHP, ATLAS_TYPE.ITEM_ATLAS, "ICON_Bottle",70,100,45,70,100)},
										{ ChipType.IPShield, new IconStruct (ChipType.IPShield, ATLAS_TYPE.ITEM_ATLAS,"ICON_Protection cover",70,100,45,70,100)},												
										//碎片
										{ ChipType.PanadaChip, new IconStruct (ChipType.PanadaChip, ATLAS_TYPE.TUTORIAL_ATLAS,"Fragment_Panda",70,105,45,70,105)},
										{ ChipType.SugarChip, new IconStruct (ChipType.SugarChip, ATLAS_TYPE.TUTORIAL_ATLAS, "Fragment_Mianhuatang",70,105,45,70,105)},
										{ ChipType.XiaoMingChip, new IconStruct (ChipType.XiaoMingChip, ATLAS_TYPE.TUTORIAL_ATLAS, "Fragment_Xiaoming",70,105,45,70,105)},
										{ ChipType.MotherChip, new IconStruct (ChipType.MotherChip, ATLAS_TYPE.TUTORIAL_ATLAS,"Fragment_Mum",70,105,45,70,105)},
										{ ChipType.FatherChip, new IconStruct (ChipType.FatherChip, ATLAS_TYPE.TUTORIAL_ATLAS,"Fragment_Dad",70,105,45,70,105)},
										{ ChipType.MeiXianChip, new IconStruct (ChipType.MeiXianChip, ATLAS_TYPE.TUTORIAL_ATLAS, "Fragment_Meixian",70,105,45,70,105)},
										{ ChipType.Lantern, new IconStruct (ChipType.Lantern, ATLAS_TYPE.ADD2_ATLAS, "Icon_Lantern",80,130,45,70,50)},//灯笼
										{ ChipType.SonCloth_B, new IconStruct (ChipType.SonCloth_B, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Gift_UnlockDatouB",105,105,45,128,105,85,172)},//超梦大头皮肤
										{ ChipType.MotherCloth_B, new IconStruct (ChipType.MotherCloth_B, ATLAS_TYPE.TRUEAWARD2_ATLAS,"Gift_UnlockMumB",105,105,45,128,105,85,172)},//超梦妈妈皮肤
										{ ChipType.XiaoMingCloth_B, new IconStruct (ChipType.XiaoMingCloth_B, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Gift_UnlockXiaomingB" ,105,105,45,128,105,85,172)},//超梦小明皮肤
										{ ChipType.SuagrCloth_B, new IconStruct (ChipType.SuagrCloth_B, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Gift_MianhuatangB",105,105,45,128,105,85,172)},//超梦棉花糖皮肤
										{ ChipType.PandaCloth_B, new IconStruct (ChipType.PandaCloth_B, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Gift_UnlockDuduB",105,105,45,128,105,85,172)},//超梦嘟嘟皮肤
										{ ChipType.BHFatherCloth_B, new IconStruct (ChipType.BHFatherCloth_B, ATLAS_TYPE.TRUEAWARD2_ATLAS,"Gift_UnlockDadB",105,105,45,128,105,85,172)},//超梦爸爸皮肤
										{ ChipType.MeiXianCloth_B, new IconStruct (ChipType.MeiXianCloth_B, ATLAS_TYPE.TRUEAWARD2_ATLAS,"Gift_MeixianB",105,105,45,128,105,85,172)},//超梦美仙皮肤
										{ ChipType.IronFaceManCloth_B , new IconStruct (ChipType.IronFaceManCloth_B, ATLAS_TYPE.TRUEAWARD2_ATLAS,"Gift_UnlockTiemianB",105,105,45,128,105,85,172)},//超梦铁面人皮肤
										{ ChipType.SonCloth_A, new IconStruct (ChipType.SonCloth_A, ATLAS_TYPE.TRUEAWARD2_ATLAS,"Gift_UnlockDatouA",105,105,45,128,105,85,172)},//特工大头皮肤
										{ ChipType.MotherCloth_A, new IconStruct (ChipType.MotherCloth_A, ATLAS_TYPE.TRUEAWARD2_ATLAS,"Gift_UnlockMumbA",105,105,45,128,105,85,172)},//特工妈妈皮肤
										{ ChipType.XiaoMingCloth_A, new IconStruct (ChipType.XiaoMingCloth_A, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Gift_UnlockXiaomingA" ,105,105,45,128,105,85,172)},//特工小明皮肤
										{ ChipType.SuagrCloth_A, new IconStruct (ChipType.SuagrCloth_A, ATLAS_TYPE.TRUEAWARD2_ATLAS,"Gift_MianhuatangA",105,105,45,128,185,85,172)},//特工棉花糖皮肤
										{ ChipType.PandaCloth_A, new IconStruct (ChipType.PandaCloth_A, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Gift_UnlockDuduA",105,105,45,128,105,85,172)},//特工嘟嘟皮肤
										{ ChipType.BHFatherCloth_A, new IconStruct (ChipType.BHFatherCloth_A, ATLAS_TYPE.TRUEAWARD2_ATLAS,"Gift_UnlockDadA",105,105,45,128,105,85,172)},//特工爸爸皮肤
										{ ChipType.MeiXianCloth_A, new IconStruct (ChipType.MeiXianCloth_A, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Gift_MeixianA",105,105,45,128,105,85,172)},//特工美仙皮肤
										{ ChipType.IronFaceManCloth_A , new IconStruct (ChipType.IronFaceManCloth_A, ATLAS_TYPE.TRUEAWARD2_ATLAS,"Gift_UnlockTiemianA",105,105,45,128,105,85,172)},//特工铁面人皮肤
										{ ChipType.SonCloth_S, new IconStruct (ChipType.SonCloth_S, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Gift_UnlockDatouS",105,105,45,128,105,85,172)},//超能大头皮肤
										{ ChipType.MotherCloth_S, new IconStruct (ChipType.MotherCloth_S, ATLAS_TYPE.TRUEAWARD2_ATLAS,"Role_UnlockMumbS",105,105,45,128,105,85,172)},//超能妈妈皮肤
										{ ChipType.XiaoMingCloth_S, new IconStruct (ChipType.XiaoMingCloth_S, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Gift_UnlockXiaomingS" ,105,105,45,128,185,85,172)},//超能小明皮肤
										{ ChipType.SuagrCloth_S, new IconStruct (ChipType.SuagrCloth_S, ATLAS_TYPE.TRUEAWARD2_ATLAS,"Gift_MianhuatangS",105,105,45,128,105,85,172)},//超能棉花糖皮肤
										{ ChipType.PandaCloth_S, new IconStruct (ChipType.PandaCloth_S, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Gift_UnlockDuduS",105,105,45,128,105,85,172)},//超能嘟嘟皮肤
										{ ChipType.BHFatherCloth_S, new IconStruct (ChipType.BHFatherCloth_S, ATLAS_TYPE.TRUEAWARD2_ATLAS,"Gift_UnlockDadS",105,105,45,128,105,85,172)},//超能爸爸皮肤
										{ ChipType.MeiXianCloth_S, new IconStruct (ChipType.MeiXianCloth_S, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Gift_MeixianS",105,105,45,128,105,85,172)},//超能美仙皮肤
										{ ChipType.IronFaceManCloth_S , new IconStruct (ChipType.IronFaceManCloth_S, ATLAS_TYPE.TRUEAWARD2_ATLAS,"Gift_UnlockTiemianS",105,105,45,128,105,85,172)},//超能铁面人皮肤
										{ ChipType.IronFaceManCloth_SS , new IconStruct (ChipType.IronFaceManCloth_SS, ATLAS_TYPE.TRUEAWARD2_ATLAS,"Gift_UnlockTiemianSS",105,105,45,128,105,85,172)},
//铜银金奖章
										{ ChipType.Cu, new IconStruct (ChipType.Cu, ATLAS_TYPE.ADD3_ATLAS,"Icon_Copper",70,105,45,70,105)},//铜币icon
										{ ChipType.Ag , new IconStruct (ChipType.Ag , ATLAS_TYPE.ADD3_ATLAS,"Icon_Silver",70,105,45,70,105)},//银币icon
										{ ChipType.Au , new IconStruct (ChipType.Au , ATLAS_TYPE.ADD3_ATLAS,"Icon_Gold",70,105,45,70,105)},//金币icon

										{ ChipType.PS4, new IconStruct (ChipType.PS4, ATLAS_TYPE.OBSOLETETRUEAWARD_ATLAS,"Reward_Ps4",70,169,106,160,180)},
										{ ChipType.iPhone6s, new IconStruct (ChipType.iPhone6s, ATLAS_TYPE.OBSOLETETRUEAWARD_ATLAS, "Reward_Iphone6s",70,169,106,160,180)},
										{ ChipType.XBoxOne, new IconStruct (ChipType.XBoxOne, ATLAS_TYPE.OBSOLETETRUEAWARD_ATLAS,"Reward_Xbox one",70,169,106,160,180)},
										{ ChipType.Baymax, new IconStruct (ChipType.Baymax, ATLAS_TYPE.TRUEAWARD_ATLAS,"Reward_Dabai",70,169,106,160,180)},
										{ ChipType.Family, new IconStruct (ChipType.Family, ATLAS_TYPE.ADD4_ATLAS,"Icon_One",70,169,106,160,180)},//全家福代码
										{ ChipType.Scooter, new IconStruct (ChipType.Scooter, ATLAS_TYPE.ADD4_ATLAS,"Icon_Two",70,169,106,160,180)},//滑板车
										{ ChipType.PlayGun, new IconStruct (ChipType.PlayGun, ATLAS_TYPE.TRUEAWARD_ATLAS,"Icon_Three",70,169,106,160,180)},//玩具枪
										{ ChipType.CuteBag, new IconStruct (ChipType.CuteBag, ATLAS_TYPE.TRUEAWARD_ATLAS,"Icon_Four",70,169,106,160,180)},//好看的包包
										{ ChipType.MagicGift, new IconStruct (ChipType.MagicGift, ATLAS_TYPE.TRUEAWARD_ATLAS,"Icon_Five",70,169,106,160,180)},//神秘礼物
										{ ChipType.Auditoys, new IconStruct (ChipType.Auditoys, ATLAS_TYPE.TRUEAWARD_ATLAS,"Reward_Audi toys",70,169,106,160,180)},
										{ ChipType.Book, new IconStruct (ChipType.Book, ATLAS_TYPE.TRUEAWARD_ATLAS,"Reward_Book",70,169,106,160,180)},
										{ ChipType.Deformationtoys, new IconStruct (ChipType.Deformationtoys, ATLAS_TYPE.TRUEAWARD_ATLAS, "Reward_Deformation toys",70,169,106,160,180)},
										{ ChipType.Disney, new IconStruct (ChipType.Disney, ATLAS_TYPE.TRUEAWARD_ATLAS,"Reward_Disney",70,169,106,160,180)},
										{ ChipType.Doraemon, new IconStruct (ChipType.Doraemon, ATLAS_TYPE.TRUEAWARD_ATLAS,"Reward_Doraemon",70,169,106,160,180)},
										{ ChipType.DVD, new IconStruct (ChipType.DVD, ATLAS_TYPE.TRUEAWARD_ATLAS,"Reward_DVD",70,169,106,160,180)},
										{ ChipType.Gun, new IconStruct (ChipType.Gun, ATLAS_TYPE.TRUEAWARD_ATLAS,"Reward_gun",70,169,106,160,180)},
										{ ChipType.Hut, new IconStruct (ChipType.Hut, ATLAS_TYPE.TRUEAWARD_ATLAS,"Reward_Hut",70,169,106,160,180)},
										{ ChipType.IceSkate, new IconStruct (ChipType.IceSkate, ATLAS_TYPE.TRUEAWARD_ATLAS,"Reward_ice skates",70,169,106,160,180)},
										{ ChipType.PencilBox, new IconStruct (ChipType.PencilBox, ATLAS_TYPE.TRUEAWARD_ATLAS,"Reward_pencil box",70,169,106,160,180)},
										{ ChipType.Pillow, new IconStruct (ChipType.Pillow, ATLAS_TYPE.TRUEAWARD_ATLAS,"Reward_Pillow",70,169,106,160,180)},
										{ ChipType.SchoolSuit, new IconStruct (ChipType.SchoolSuit, ATLAS_TYPE.TRUEAWARD_ATLAS,"Reward_School suit",70,169,106,160,180)},
										{ ChipType.Skate, new IconStruct (ChipType.Skate, ATLAS_TYPE.TRUEAWARD_ATLAS,"Reward_Skate",70,169,106,160,180)},
										{ ChipType.Wenjutaozhuang, new IconStruct (ChipType.Wenjutaozhuang, ATLAS_TYPE.TRUEAWARD_ATLAS,"Reward_Wenjutaozhuang",70,169,106,160,180)},
										{ ChipType.Jimu, new IconStruct (ChipType.Jimu, ATLAS_TYPE.TRUEAWARD_ATLAS,"Reward_Jimu",70,169,106,160,180)},
										{ ChipType.Pintu, new IconStruct (ChipType.Pintu, ATLAS_TYPE.TRUEAWARD_ATLAS,"Reward_Pintu",70,169,106,160,180)},
										{ ChipType.Qichejimu, new IconStruct (ChipType.Qichejimu, ATLAS_TYPE.TRUEAWARD_ATLAS,"Reward_Qichejimu",70,169,106,160,180)},
										{ ChipType.Baozheng, new IconStruct (ChipType.Baozheng, ATLAS_TYPE.TRUEAWARD_ATLAS,"Reward_Baozheng",70,169,106,160,180)},
										{ ChipType.TF, new IconStruct (ChipType.TF, ATLAS_TYPE.TRUEAWARD_ATLAS,"Reward_TF",70,169,106,160,180)},
										{ ChipType.Shoubiao, new IconStruct (ChipType.Shoubiao, ATLAS_TYPE.TRUEAWARD_ATLAS,"Reward_Shoubiaov",70,169,106,160,180)},
										{ ChipType.Saiche, new IconStruct (ChipType.Saiche, ATLAS_TYPE.TRUEAWARD_ATLAS,"Reward_Saiche",70,169,106,160,180)},
										{ ChipType.Jiqiren, new IconStruct (ChipType.Jiqiren, ATLAS_TYPE.TRUEAWARD_ATLAS,"Reward_Jiqiren",70,169,106,160,180)},
										{ ChipType.Feiji, new IconStruct (ChipType.Feiji, ATLAS_TYPE.TRUEAWARD_ATLAS,"Reward_Feiji",70,169,106,160,180)},
										{ ChipType.Hezi, new IconStruct (ChipType.Hezi, ATLAS_TYPE.TRUEAWARD_ATLAS,"Reward_Hezi",70,169,106,160,180)},
										{ChipType.JDR_5000, new IconStruct(ChipType.JDR_5000, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Reward_JDR", 70,148,75,120,140)},                                                                              
										{ChipType.JDR_3000, new IconStruct(ChipType.JDR_3000, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Reward_JDR", 70,148,75,120,140)},                                                                              
										{ChipType.JDR_2000, new IconStruct(ChipType.JDR_2000, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Reward_JDR", 70,148,75,120,140)},                                                                              
										{ChipType.JDR_1000, new IconStruct(ChipType.JDR_1000, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Reward_JDR", 70,148,75,120,140)},                                                                              
										{ChipType.JDR_500, new IconStruct(ChipType.JDR_500, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Reward_JDR", 70,148,75,120,140)},                                                                                
										{ChipType.JDR_200, new IconStruct(ChipType.JDR_200, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Reward_JDR", 70,148,75,120,140)},
										{ChipType.JDR_100, new IconStruct(ChipType.JDR_100, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Reward_JDR", 70,148,75,120,140)},
										{ChipType.JDR_50, new IconStruct(ChipType.JDR_50, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Reward_JDR", 70,148,75,120,140)},
										{ChipType.JDR_30, new IconStruct(ChipType.JDR_30, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Reward_JDR", 70,148,75,120,140)},
										{ChipType.JDR_20, new IconStruct(ChipType.JDR_20, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Reward_JDR", 70,148,75,120,140)},
										{ChipType.JDR_10, new IconStruct(ChipType.JDR_10, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Reward_JDR", 70,148,75,120,140)},
										{ChipType.JDR_4500, new IconStruct(ChipType.JDR_4500, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Reward_JDR", 70,148,75,120,140)},
										{ChipType.JDR_4000, new IconStruct(ChipType.JDR_4000, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Reward_JDR", 70,148,75,120,140)},
										{ChipType.JDR_3500, new IconStruct(ChipType.JDR_3500, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Reward_JDR", 70,148,75,120,140)},
										{ChipType.JDR_2500, new IconStruct(ChipType.JDR_2500, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Reward_JDR", 70,148,75,120,140)},
										{ChipType.JDR_1500, new IconStruct(ChipType.JDR_1500, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Reward_JDR", 70,148,75,120,140)},
										{ChipType.JDR_900, new IconStruct(ChipType.JDR_900, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Reward_JDR", 70,148,75,120,140)},
										{ChipType.JDR_800, new IconStruct(ChipType.JDR_800, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Reward_JDR", 70,148,75,120,140)},
										{ChipType.JDR_700, new IconStruct(ChipType.JDR_700, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Reward_JDR", 70,148,75,120,140)},
										{ChipType.JDR_600, new IconStruct(ChipType.JDR_600, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Reward_JDR", 70,148,75,120,140)},
										{ChipType.JDR_400, new IconStruct(ChipType.JDR_400, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Reward_JDR", 70,148,75,120,140)},
										{ChipType.JDR_300, new IconStruct(ChipType.JDR_300, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Reward_JDR", 70,148,75,120,140)},
										{ChipType.CR_5000, new IconStruct(ChipType.CR_5000, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Reward_CR", 70,148,75,120,140)},
										{ChipType.CR_3000, new IconStruct(ChipType.CR_3000, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Reward_CR", 70,148,75,120,140)},
										{ChipType.CR_2000, new IconStruct(ChipType.CR_2000, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Reward_CR", 70,148,75,120,140)},
										{ChipType.CR_1000, new IconStruct(ChipType.CR_1000, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Reward_CR", 70,148,75,120,140)},
										{ChipType.CR_500, new IconStruct(ChipType.CR_500, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Reward_CR", 70,148,75,120,140)},
										{ChipType.CR_200, new IconStruct(ChipType.CR_200, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Reward_CR", 70,148,75,120,140)},
										{ChipType.CR_100, new IconStruct(ChipType.CR_100, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Reward_CR", 70,148,75,120,140)},
										{ChipType.CR_50, new IconStruct(ChipType.CR_50, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Reward_CR", 70,148,75,120,140)},
										{ChipType.CR_30, new IconStruct(ChipType.CR_30, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Reward_CR", 70,148,75,120,140)},
										{ChipType.CR_20, new IconStruct(ChipType.CR_20, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Reward_CR", 70,148,75,120,140)},
										{ChipType.CR_400, new IconStruct(ChipType.CR_400, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Reward_CR", 70,148,75,120,140)},
										{ChipType.CR_300, new IconStruct(ChipType.CR_300, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Reward_CR", 70,148,75,120,140)},
										{ChipType.CR_80, new IconStruct(ChipType.CR_80, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Reward_CR", 70,148,75,120,140)},
										{ChipType.CR_60, new IconStruct(ChipType.CR_60, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Reward_CR", 70,148,75,120,140)},
										{ChipType.CR_40, new IconStruct(ChipType.CR_40, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Reward_CR", 70,148,75,120,140)},
										{ChipType.CR_10, new IconStruct(ChipType.CR_10, ATLAS_TYPE.TRUEAWARD2_ATLAS, "Reward_CR", 70,148,75,120,140)},
										// ---邮件系统相关
										{ ChipType.None, new IconStruct (ChipType.None, ATLAS_TYPE.OTHER_ATLAS,"ICON_Label",0,0,70,0,0)},//没有奖励的时候代码

										{ ChipType.Puzzle3D, new IconStruct (ChipType.Puzzle3D, ATLAS_TYPE.TRUEAWARD3_ATLAS, "3DPuzzle",70,149,96,130,170)},
										{ ChipType.BasketballPool, new IconStruct (ChipType.BasketballPool, ATLAS_TYPE.TRUEAWARD3_ATLAS, "BasketballPool",70,149,96,130,170)},
										{ ChipType.Box, new IconStruct (ChipType.Box, ATLAS_TYPE.TRUEAWARD3_ATLAS, "Box",70,149,86,110,170)},
										{ ChipType.Candy, new IconStruct (ChipType.Candy, ATLAS_TYPE.TRUEAWARD3_ATLAS, "Candy",70,159,100,150,170)},
										{ ChipType.Car, new IconStruct (ChipType.Car, ATLAS_TYPE.TRUEAWARD3_ATLAS, "Car",70,160,100,130,170)},
										{ ChipType.ColorOfLead, new IconStruct (ChipType.ColorOfLead, ATLAS_TYPE.TRUEAWARD3_ATLAS, "ColorOfLead",70,149,86,130,170)},
										{ ChipType.Cup, new IconStruct (ChipType.Cup, ATLAS_TYPE.TRUEAWARD3_ATLAS, "Cup",70,149,86,130,170)},
										{ ChipType.Datou, new IconStruct (ChipType.Datou, ATLAS_TYPE.TRUEAWARD3_ATLAS, "Datou",70,149,96,150,170)},
										{ ChipType.GoFishing, new IconStruct (ChipType.GoFishing, ATLAS_TYPE.TRUEAWARD3_ATLAS, "GoFishing",70,149,96,130,170)},
										{ ChipType.Gouda, new IconStruct (ChipType.Gouda, ATLAS_TYPE.TRUEAWARD3_ATLAS, "Gouda",70,160,100,160,200)},
										{ ChipType.Gypsum, new IconStruct (ChipType.Gypsum, ATLAS_TYPE.TRUEAWARD3_ATLAS, "Gypsum",70,149,96,130,170)},
										{ ChipType.Lingshi, new IconStruct (ChipType.Lingshi, ATLAS_TYPE.TRUEAWARD3_ATLAS, "Lingshi",70,149,96,130,170)},
										{ ChipType.Mianhuatang, new IconStruct (ChipType.Mianhuatang, ATLAS_TYPE.TRUEAWARD3_ATLAS, "Mianhuatang",70,149,96,130,170)},
										{ ChipType.Niantu, new IconStruct (ChipType.Niantu, ATLAS_TYPE.TRUEAWARD3_ATLAS, "Niantu",70,149,96,130,170)},
										{ ChipType.Nut, new IconStruct (ChipType.Nut, ATLAS_TYPE.TRUEAWARD3_ATLAS, "Nut",70,149,90,130,170)},
										{ ChipType.Qin, new IconStruct (ChipType.Qin, ATLAS_TYPE.TRUEAWARD3_ATLAS, "Qin",70,149,100,160,200)},
										{ ChipType.Racing, new IconStruct (ChipType.Racing, ATLAS_TYPE.TRUEAWARD3_ATLAS, "Racing",70,149,96,130,170)},
										{ ChipType.Snow, new IconStruct (ChipType.Snow, ATLAS_TYPE.TRUEAWARD3_ATLAS, "Snow",70,149,90,130,170)},
										{ ChipType.SpeedCar, new IconStruct (ChipType.SpeedCar, ATLAS_TYPE.TRUEAWARD3_ATLAS, "SpeedCar",70,149,96,130,170)},
										{ ChipType.Study, new IconStruct (ChipType.Study, ATLAS_TYPE.TRUEAWARD3_ATLAS, "Study",70,149,96,130,170)},
										{ ChipType.Train, new IconStruct (ChipType.Train, ATLAS_TYPE.TRUEAWARD3_ATLAS, "Train",70,160,92,130,170)},
										{ ChipType.WhacAMole, new IconStruct (ChipType.WhacAMole, ATLAS_TYPE.TRUEAWARD3_ATLAS, "WhacAMole",70,149,96,130,170)},
								
								};
						}

						// The first call builds the dictionary; every later call returns that same
						// object without rebuilding it.
						return iconSettingMap;
				}
		}

		/// <summary>
		/// Describes one icon: which atlas and sprite it uses, and how large to draw it in each
		/// display context. Because this is a struct, reading an entry from the dictionary yields a
		/// copy, so changing that copy's fields leaves the stored entry unchanged.
		/// </summary>
		public struct IconStruct
		{
				/// <summary>
				/// A copy of the dictionary key this entry is stored under.
				/// </summary>
				public ChipType AttachType;
				/// <summary>
				/// The atlas that SetSprite passes along with SpriteName, so the sprite name must
				/// exist in this atlas.
				/// </summary>
				public ATLAS_TYPE Atlas;
				public string SpriteName;
				/// <summary>
				/// The size SetSprite uses for ATTACHICON_TYPE.MAIN.
				/// </summary>
				public int MaxSizeWhenMain;
				/// <summary>
				/// The size SetSprite uses for ALONE. ALONE is the only context sent to
				/// SetSpriteDynamicMin instead of SetSpriteDynamicMax.
				/// </summary>
				public int MaxSizeWhenAlone;
				/// <summary>
				/// The size used for any icon type that SetSprite does not match explicitly. It is
				/// also the fallback for RankItemSize.
				/// </summary>
				public int MaxSizeWhenAttach;
				/// <summary>
				/// The size used for PK_SLOT, which is also the default icon type for SetSprite.
				/// </summary>
				public int PKLotterySize;
				/// <summary>
				/// The size used for PK_AWARD.
				/// </summary>
				public int LotteryTipSize;
				/// <summary>
				/// The size used for RANK_ALONE. It equals MaxSizeWhenAttach unless the entry
				/// supplies its own value.
				/// </summary>
				public int RankItemSize;
				/// <summary>
				/// The size used for RANK_DETAIL. It equals MaxSizeWhenAlone unless the entry
				/// supplies its own value.
				/// </summary>
				public int RankDetailSize;//排行榜详情

				/// <summary>
				/// The last two parameters use -1 to mean "not supplied". An explicit -1 is treated
				/// the same way, so a rank size can never be stored as -1.
				/// </summary>
				public IconStruct (ChipType _type, ATLAS_TYPE _atlas, string _spriteName, int _mainSize, int _aloneSize, int _attachSize,int _pkLotterySize,int _lotteryTipSize,int _rankItemSize = -1,int _rankDetailSize = -1)
				{
						AttachType = _type;
						Atlas = _atlas;
						SpriteName = _spriteName;
						MaxSizeWhenMain = _mainSize;
						MaxSizeWhenAlone = _aloneSize;
						MaxSizeWhenAttach = _attachSize;
						PKLotterySize = _pkLotterySize;
						LotteryTipSize = _lotteryTipSize;
						// Coin passes only five sizes, so its RankItemSize becomes its attach
						// size, 45. A skin entry passes 85, and that value is kept.
						RankItemSize = _rankItemSize==-1 ? _attachSize : _rankItemSize;
						// Coin's RankDetailSize falls back to its alone size, 80, while skin
						// entries keep the 172 they pass.
						RankDetailSize = _rankDetailSize==-1 ? _aloneSize : _rankDetailSize;
				}
				public override string ToString ()
				{
						// String concatenation renders the enum by its name, followed by two tabs
						// and then the sprite name.
						return Atlas + "\t\t" + SpriteName;
				}
		}

		/// <summary>
		/// Sets the sprite.
		/// </summary>
		public void SetSprite (ref UISprite _sprite, ChipType _type, ATTACHICON_TYPE _iconType = ATTACHICON_TYPE.PK_SLOT)
		{
				// Each branch indexes IconSettingMap three times, and only the first read ever
				// builds the table. A ChipType with no entry makes the indexer throw
				// KeyNotFoundException before the sprite is changed.
				if (_iconType == ATTACHICON_TYPE.MAIN) {
						// For MAIN, Coin draws at 70, skin entries at 105, and ChipType.None at 0.
						_sprite.SetSpriteDynamicMax (IconSettingMap [_type].Atlas, IconSettingMap [_type].SpriteName, IconSettingMap [_type].MaxSizeWhenMain);
				} else if (_iconType == ATTACHICON_TYPE.ALONE) {
						// ALONE is the only context that calls SetSpriteDynamicMin; every other
						// branch calls SetSpriteDynamicMax. For example, Coin gets 80 and the
						// medal entries get 105.
						_sprite.SetSpriteDynamicMin (IconSettingMap [_type].Atlas, IconSettingMap [_type].SpriteName, IconSettingMap [_type].MaxSizeWhenAlone);
				} else if(_iconType == ATTACHICON_TYPE.PK_SLOT) {
						// PK_SLOT is also the default value of _iconType, so a caller that passes
						// only a sprite and a type gets PKLotterySize. For example, Coin gets 70
						// and skin entries get 128.
						_sprite.SetSpriteDynamicMax (IconSettingMap [_type].Atlas, IconSettingMap [_type].SpriteName, IconSettingMap [_type].PKLotterySize);
				}
				else if(_iconType == ATTACHICON_TYPE.PK_AWARD) {
						// PK_AWARD uses LotteryTipSize. For example, Coin gets 80, skin entries
						// get 105, and the JDR_ and CR_ entries get 140.
						_sprite.SetSpriteDynamicMax (IconSettingMap [_type].Atlas, IconSettingMap [_type].SpriteName, IconSettingMap [_type].LotteryTipSize);
				}
				else if(_iconType == ATTACHICON_TYPE.RANK_ALONE) {
						// RANK_ALONE uses RankItemSize. For entries built with five sizes this
						// equals the attach size, such as 45 for Coin, while skin entries use
						// their explicit 85.
						_sprite.SetSpriteDynamicMax (IconSettingMap [_type].Atlas, IconSettingMap [_type].SpriteName, IconSettingMap [_type].RankItemSize);
				}else if(_iconType == ATTACHICON_TYPE.RANK_DETAIL) {
						// RANK_DETAIL uses RankDetailSize, which falls back to the alone size: 80
						// for Coin and 0 for ChipType.None. Skin entries use their explicit 172.
						_sprite.SetSpriteDynamicMax (IconSettingMap [_type].Atlas, IconSettingMap [_type].SpriteName, IconSettingMap [_type].RankDetailSize);
				}else {
						// Any ATTACHICON_TYPE value not matched above lands here and uses the
						// attach size. For ChipType.None this is 70, one of its only two non-zero
						// sizes; the other is its rank item size, which inherits the same 70.
						_sprite.SetSpriteDynamicMax (IconSettingMap [_type].Atlas, IconSettingMap [_type].SpriteName, IconSettingMap [_type].MaxSizeWhenAttach);
				}
		}

		public void ShowMailIcon (ref UISprite _icon)
		{
				// Always draws the same mailbox sprite from ADD2_ATLAS at size 75, whatever the
				// reward. It does not read IconSettingMap, so it works before the table has been
				// built.
				_icon.SetSpriteDynamicMax (ATLAS_TYPE.ADD2_ATLAS, "Icon_mailbox",75);
 
		}

		public void ShowBoxIcon (ref UISprite _icon, ATTACHICON_TYPE _type = ATTACHICON_TYPE.PK_SLOT)
		{
				// The size is 70 for PK_SLOT, which is also the default, and 100 for every other
				// icon type. Unlike SetSprite, this method has no per-context table and always
				// uses the same gift box sprite from CHARACTER_ATLAS.
				_icon.SetSpriteDynamicMax (ATLAS_TYPE.CHARACTER_ATLAS, "Icon_Gift box1", _type == ATTACHICON_TYPE.PK_SLOT ? 70 : 100);
		}
}

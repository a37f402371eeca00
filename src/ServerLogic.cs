using UnityEngine;
using LitJson;
using MiniJSON;
using System.Security.Cryptography;

/// <summary>
/// Server endpoints plus the request opcodes. Script paths are relative to Url.
/// </summary>
public partial class ServerLogic
{
    public enum OPC
    {
        /// <summary>
        /// 随机名称
        /// </summary>
        RND_NAME = 100,
        /// <summary>
        /// 注册
        /// </summary>
        REGIST = 101,
        /// <summary>
        /// 登录
        /// </summary>
        LOGIN = 102,
        /// <summary>
        /// 设备注册
        /// </summary>
        REGIST_DEVICE = 103,

        /// <summary>
        /// 获取邮件
        /// </summary>
        GET_MAIL = 200,
        /// <summary>
        /// 接受邮件奖励
        /// </summary>
        ACCEPT_MAILAWARD = 201,
        /// <summary>
        /// 删除邮件
        /// </summary>
        DELETE_MAIL = 202,

        /// <summary>
        /// 拉去抽奖数据信息
        /// </summary>
        PK_SLOT = 300,
        /// <summary>
        /// 拉取PK信息
        /// </summary>
        GET_PKINFO = 301,

        /// <summary>
        /// 获取排行榜列表
        /// </summary>
        RANK_LST = 400,
        /// <summary>
        /// 更新排行榜列表
        /// </summary>
        UPDATE_RANKINFO = 401,
        /// <summary>
        /// 获取排行榜基本信息(没有则更新排行榜)
        /// </summary>
        GET_RANKINFO = 402,
        /// <summary>
        /// 获取下个排行榜基本信息
        /// </summary>
        GET_NEXTRANKINFO = 403,
        /// <summary>
        /// 获取排行榜详细信息
        /// </summary>
        GET_DETAILINFO = 404,

        /// <summary>
        /// 获取活动列表
        /// </summary>
        GET_ACTIVITYCONFIG = 500,

        /// <summary>
        /// 滑稽排行榜列表
        /// </summary>
        FUNNY_RANK_LST = 600,
        /// <summary>
        /// 滑稽更新排行榜列表
        /// </summary>
        UPDATE_FUNNY_RANKINFO = 601,
        /// <summary>
        /// 滑稽获取排行榜基本信息(没有则更新排行榜)
        /// </summary>
        GET_FUNNY_RANKINFO = 602,
        /// <summary>
        /// 滑稽获取下个排行榜基本信息
        /// </summary>
        GET_NEXT_FUNNY_RANKINFO = 603,
        /// <summary>
        /// 滑稽获取排行榜详细信息
        /// </summary>
        GET_FUNNY_DETAILINFO = 604,
		
		 /// <summary>
        /// 获取体征列表
        /// </summary>
        ENTITY_LST = 700,

        /// <summary>
        /// 兑换体征
        /// </summary>
        EXCHANGE_ENTITY = 701
    }

    public string AcountPath = "account_system.php";

    public string MailPath = "mail_system.php";

    public string PKPath = "pk_system.php";

    public string RankPath = "rank_system2.1.php";

    public string FunnyRankPath = "funnyrank_system.php";

	public string EntityCollectPath="entitycollect_system.php";

	public string ProjVer="2.0";
    /// <summary>
    /// The scheme follows the EnableSSL project setting; the host is the same in both cases.
    /// </summary>
    string url { get {
		if (Singleton<ProjectConfigInfoControl>.Instance.EnableSSL)
			return "https://game.server.example/"; 
		return "http://game.server.example/"; } }
    public string ActivityPath { get { return "activity_center.php"; } }

    public string HashKey { get { return Singleton<ProjectDataManager>.Instance.KEY; } }

    public string IDG { get { return Singleton<ProjectDataManager>.Instance.IDG; } }

    public DB_ENV Env { get { return Singleton<ProjectDataManager>.Instance.DBEnv; } }
    public string ChannelID { get { return Singleton<ProjectDataManager>.Instance.ChannelID; } }

    /// <summary>
    /// DEV maps to "test", and every other environment to "prd".
    /// </summary>
    public string DBPath { get { return Env == DB_ENV.DEV ? "test" : "prd"; } }

    public string Url { get { return url + ProjVer+ "/" + DBPath +"/" ; } }

    public string Version { get { return Singleton<ProjectDataManager>.Instance.VersionName; } }
}

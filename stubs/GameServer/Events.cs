// Stand-in for the game's server, not the real one: the calendar-driven parts (PK wheels and
// season, activity center and timed events, real-prize exchange) and the control switches.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public class Events
    {
        // Opcodes of ServerLogic.OPC.
        const int PK_SLOT = 300, GET_PKINFO = 301, GET_ACTIVITYCONFIG = 500, ENTITY_LST = 700, EXCHANGE_ENTITY = 701;

        // PK wheels: ticket type, draws a day, then slots of ChipType name, count, weight.
        static readonly object[][] wheels =
        {
            new object[] { "Cu", 5, new object[] { "Coin", 200, 50 }, new object[] { "Coin", 500, 30 }, new object[] { "Gem", 2, 15 }, new object[] { "Ag", 1, 5 } },
            new object[] { "Ag", 3, new object[] { "Coin", 1000, 50 }, new object[] { "Gem", 5, 30 }, new object[] { "Lantern", 2, 15 }, new object[] { "Au", 1, 5 } },
            new object[] { "Au", 1, new object[] { "Gem", 20, 50 }, new object[] { "Lantern", 10, 35 }, new object[] { "Gem", 100, 15 } },
        };
        // Real prizes of an exchange season: ChipType number (PS4, Baymax, Jimu), stock, chips needed.
        public int[][] EntityPrizes = { new[] { 100, 5, 50 }, new[] { 103, 20, 30 }, new[] { 123, 100, 10 } };

        // Control switches (ServerInfo's keys); the program's arguments and tests may change them.
        public Json Switches = new Json
        {
            ["VERSION_CODE"] = 20, ["ENABLE_UPDATE"] = "1", ["ENABLE_SHARE"] = "1", ["BOX_CHAPTER"] = 1,
            ["ENABLE_IAP_TIP"] = 1, ["PAUSE_SELL_VISIBLE"] = 1, ["ACTIVITY_CENTER"] = 1, ["ENABLE_FINGERGUIDE"] = 1,
            ["ENABLE_COMPLAIN"] = 1, ["PG_PAY_CHANNEL"] = "0", ["ENTITY_COLLECT"] = 1, ["ENABLE_PKLOTTERY"] = 1, ["ENABLE_MM"] = 0,
        };

        readonly Server server;
        readonly Random rnd = new Random();
        // Draws taken: "uid|date|ticket" -> count.
        readonly Dictionary<string, int> draws = new Dictionary<string, int>();
        // Prize stock left and who exchanged: "season|index" -> left, "season|index|uid".
        readonly Dictionary<string, int> stock = new Dictionary<string, int>();
        readonly HashSet<string> exchanged = new HashSet<string>();

        public Events(Server _server) { server = _server; }

        DateTime monthStart { get { return new DateTime(server.Now.Year, server.Now.Month, 1); } }

        public string AnswerPK(Request _req)
        {
            switch (_req.Int("opc"))
            {
                case GET_PKINFO:
                    return Server.Reply(new Json
                    {
                        ["pk_award"] = wheels.Select(w => new Json
                        {
                            ["ticket_type"] = w[0], ["daily_count"] = w[1],
                            ["slots"] = w.Skip(2).Cast<object[]>().Select(s => new Json { ["award_type"] = s[0], ["award_count"] = s[1], ["weight"] = s[2] }).ToList(),
                        }).ToList(),
                        // A PK season is a calendar month.
                        ["pk_season"] = new Json
                        {
                            ["season_id"] = monthStart.Year * 100 + monthStart.Month,
                            ["start_time"] = Server.Time(monthStart), ["end_time"] = Server.Time(monthStart.AddMonths(1)),
                        },
                    });
                case PK_SLOT:
                    {
                        Account a = server.Accounts.Auth(_req);
                        object[] wheel = wheels.FirstOrDefault(w => (string)w[0] == _req.Get("ticket_type"));
                        if (wheel == null) throw new RequestError(400, "bad ticket_type");
                        string key = a.UID + "|" + server.Now.Date.ToString("yyyyMMdd") + "|" + wheel[0];
                        int used = draws.GetValueOrDefault(key);
                        if (used >= (int)wheel[1]) throw new RequestError(409, "no draws left today");
                        draws[key] = used + 1;
                        object[][] slots = wheel.Skip(2).Cast<object[]>().ToArray();
                        int roll = rnd.Next(slots.Sum(s => (int)s[2])), index = 0;
                        while (roll >= (int)slots[index][2]) roll -= (int)slots[index++][2];
                        return Server.Reply(new Json
                        {
                            ["ticket_type"] = wheel[0], ["index"] = index, ["award_type"] = slots[index][0],
                            ["award_count"] = slots[index][1], ["left"] = (int)wheel[1] - used - 1,
                        });
                    }
            }
            throw new RequestError(400, "bad opc");
        }

        /// <summary>
        /// The activity center: the running or coming events of the calendar, and the lantern page.
        /// </summary>
        public string AnswerActivityCenter(Request _req)
        {
            if (_req.Int("opc") != GET_ACTIVITYCONFIG) throw new RequestError(400, "bad opc");
            int rank = server.Rank.SeasonAt(server.Now), funny = server.FunnyRank.SeasonAt(server.Now);
            var list = new List<object[]>
            {
                new object[] { "大奖赛", "本周大奖赛进行中，前50名有奖励", server.Rank.Start(rank), server.Rank.End(rank) },
                new object[] { "趣味赛", "趣味赛进行中，前10名有奖励", server.FunnyRank.Start(funny), server.FunnyRank.End(funny) },
                new object[] { "PK赛", "本月PK赛，每日抽奖", monthStart, monthStart.AddMonths(1) },
                new object[] { "限时奖励", "每月1日至3日金币钻石三倍", monthStart, monthStart.AddDays(3) },
                new object[] { "集碎片换大奖", "每月20日起兑换实物大奖", monthStart.AddDays(19), monthStart.AddMonths(1) },
            };
            return Server.Reply(new Json
            {
                ["activity_list"] = list.Where(x => (DateTime)x[3] > server.Now).Select((x, i) => new Json
                {
                    ["id"] = i + 1, ["title"] = x[0], ["content"] = x[1], ["start_time"] = Server.Time((DateTime)x[2]), ["end_time"] = Server.Time((DateTime)x[3]),
                }).ToList(),
                ["lantern_url"] = _req.BaseUrl + "lantern_activity.php",
            });
        }

        /// <summary>
        /// Timed events for ActivityLogic: weekly coin/gem hours, the flash days at each month's
        /// start, super-role days, role-gift windows and the prize-exchange weeks.
        /// </summary>
        public string AnswerActivityConfig(Request _req)
        {
            var weekly = new List<Json>();
            for (int day = 0; day < 7; day++)
            {
                if (day == 0 || day == 6)
                    weekly.Add(weeklyJson(day, weekly.Count + 1, 600, 1440, "COIN:1.5;GEM:1.5"));
                else
                {
                    weekly.Add(weeklyJson(day, weekly.Count + 1, 720, 840, "COIN:2"));
                    weekly.Add(weeklyJson(day, weekly.Count + 1, 1200, 1320, "GEM:2"));
                }
            }
            DateTime next = monthStart.AddMonths(1);
            return Server.Reply(new Json
            {
                ["SuperRole"] = new[] { new Json { ["START_DATE"] = Server.Time(monthStart.AddDays(9)), ["FINISH_DATE"] = Server.Time(monthStart.AddDays(12).AddSeconds(-1)) } },
                ["Weekly"] = weekly,
                ["FlashAward"] = new[] { monthStart, next }.Select(m => new Json
                {
                    ["START_TIME"] = Server.Time(m), ["FINISH_TIME"] = Server.Time(m.AddDays(3).AddSeconds(-1)), ["ACTIVITY_CONTENT"] = "COIN:3;GEM:3",
                }).ToList(),
                // The gifts below are on all Friday and Saturday (ACTIVITY_ID names the gift).
                ["RolesGiftsTime"] = new[] { 5, 6 }.SelectMany(d => new[] { 0, 1, 2, 3, 4 }.Select(g => new Json { ["WEEKDAY_ID"] = d, ["ACTIVITY_ID"] = g, ["START_TIME"] = 0, ["FINISH_TIME"] = 1440 })).ToList(),
                ["RolesGiftsState"] = new[]
                {
                    new Json { ["giftid"] = 0, ["state"] = "A", ["finger"] = 1 },
                    new Json { ["giftid"] = 1, ["state"] = "B", ["finger"] = 0 },
                    new Json { ["giftid"] = 2, ["state"] = "A", ["finger"] = 0 },
                    new Json { ["giftid"] = 3, ["state"] = "A", ["finger"] = 0 },
                    new Json { ["giftid"] = 4, ["state"] = "A", ["finger"] = 0 },
                },
                ["EntityInfo"] = new[] { monthStart, next }.Select(m => new Json
                {
                    ["START_TIME"] = Server.Time(m.AddDays(19)), ["FINISH_TIME"] = Server.Time(m.AddMonths(1)), ["ENTITY_DESC"] = "集碎片换大奖",
                }).ToList(),
                ["CurTime"] = Server.Time(server.Now),
            });
        }

        static Json weeklyJson(int _day, int _id, int _start, int _finish, string _content)
        {
            return new Json { ["WEEKDAY_ID"] = _day, ["ACTIVITY_ID"] = _id, ["START_TIME"] = _start, ["FINISH_TIME"] = _finish, ["ACTIVITY_CONTENT"] = _content };
        }

        /// <summary>
        /// The prizes of this month's exchange season with their stock; an exchange takes one.
        /// </summary>
        public string AnswerEntity(Request _req)
        {
            int season = monthStart.Year * 100 + monthStart.Month;
            int opc = _req.Int("opc");
            if (opc == EXCHANGE_ENTITY)
            {
                Account a = server.Accounts.Auth(_req);
                int index = _req.Int("index");
                if (index < 0 || index >= EntityPrizes.Length) throw new RequestError(400, "bad index");
                if (left(season, index) <= 0) throw new RequestError(409, "sold out");
                if (!exchanged.Add(season + "|" + index + "|" + a.UID)) throw new RequestError(409, "already exchanged");
                stock[season + "|" + index] = left(season, index) - 1;
            }
            else if (opc != ENTITY_LST)
                throw new RequestError(400, "bad opc");
            return Server.Reply(new Json
            {
                ["ENTITY_SEASON"] = season,
                ["ENTITY_DATA"] = EntityPrizes.Select((p, i) => new Json
                {
                    ["INDEX"] = i, ["ENTITY_TYPE"] = p[0], ["LEFT_COUNT"] = left(season, i), ["CONFIG_COUNT"] = p[1], ["NEED_COUNT"] = p[2],
                }).ToList(),
            });
        }

        int left(int _season, int _index)
        {
            return stock.TryGetValue(_season + "|" + _index, out int n) ? n : EntityPrizes[_index][1];
        }

        /// <summary>
        /// The switches with today's pop strategy, unless they hold one: small packs (BILLING_TYPE 2) until
        /// 18:00, big ones (1) after.
        /// </summary>
        public string AnswerControl(Request _req)
        {
            Json j = new Json(Switches);
            DateTime today = server.Now.Date;
            j["URL_DOWNLOAD"] = _req.BaseUrl + "download.php";
            if (!Switches.ContainsKey("PopStrategy"))
                j["PopStrategy"] = new[]
                {
                    new Json { ["StartTime"] = Server.Time(today), ["FinishTime"] = Server.Time(today.AddHours(18)), ["BillingType"] = 2 },
                    new Json { ["StartTime"] = Server.Time(today.AddHours(18)), ["FinishTime"] = Server.Time(today.AddDays(1)), ["BillingType"] = 1 },
                };
            return Server.Reply(j);
        }
    }
}

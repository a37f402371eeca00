// Stand-in for the game's server, not the real one: the championship ladder (rank_system2.1.php)
// and the funny ladder (funnyrank_system.php). Seasons follow the calendar from a first one; lists
// come from the scores players submit; an ended season mails its awards.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public class RankEntry
    {
        public string UID, Equip = "1", Channel = "";
        public int Score, Role, Lv;
        public DateTime Time;
    }

    public class RankBoard
    {
        // Opcodes of ServerLogic.OPC: championship 400-404, funny 600-604.
        const int LST = 0, UPDATE = 1, GET_INFO = 2, GET_NEXT = 3, GET_DETAIL = 4;
        // Seasons are counted from this Monday (season 0, which has no previous one).
        static readonly DateTime epoch = new DateTime(2016, 1, 4);
        // Funny themes (FUNNY_RANK_THEME names) in turn, with the game modes each counts in.
        static readonly string[][] themes = { new[] { "KICK_MONSTER", "RANK_MODE" }, new[] { "ANSWER_QUESTION", "0" } };

        readonly Server server;
        readonly bool funny;
        readonly int seasonDays;
        // Award per placing: first rank, last rank, ChipType name, count.
        readonly object[][] awards;
        readonly Dictionary<int, Dictionary<string, RankEntry>> seasons = new Dictionary<int, Dictionary<string, RankEntry>>();
        readonly HashSet<int> settled = new HashSet<int>();

        public RankBoard(Server _server, bool _funny)
        {
            server = _server;
            funny = _funny;
            // A championship season lasts a week, a funny one three days.
            seasonDays = funny ? 3 : 7;
            awards = funny
                ? new[] { new object[] { 1, 1, "Gem", 100 }, new object[] { 2, 3, "Gem", 50 }, new object[] { 4, 10, "Coin", 3000 } }
                : new[] { new object[] { 1, 1, "Lantern", 50 }, new object[] { 2, 3, "Lantern", 20 }, new object[] { 4, 10, "Gem", 50 }, new object[] { 11, 50, "Coin", 5000 } };
        }

        public int SeasonAt(DateTime _t) { return (int)Math.Floor((_t - epoch).TotalDays / seasonDays); }
        public DateTime Start(int _season) { return epoch.AddDays(_season * seasonDays); }
        public DateTime End(int _season) { return Start(_season + 1); }

        public string Answer(Request _req)
        {
            settle();
            int cur = SeasonAt(server.Now);
            string uid = _req.Get("uid", "");
            switch (_req.Int("opc") % 100)
            {
                case LST:
                    return Server.Reply(listJson(int.TryParse(_req.Get("season_id"), out int s) ? s : cur, uid));
                case UPDATE:
                    {
                        Account a = server.Accounts.Auth(_req);
                        RankEntry e = entries(cur).GetValueOrDefault(a.UID) ?? new RankEntry { UID = a.UID, Score = -1 };
                        int score = _req.Int("score");
                        if (score > e.Score)
                        {
                            e.Score = score;
                            e.Time = server.Now;
                        }
                        e.Role = _req.Int("role");
                        e.Lv = _req.Int("lv");
                        e.Equip = _req.Get("equip", "1");
                        e.Channel = _req.Get("channel", a.Channel);
                        entries(cur)[a.UID] = e;
                        return Server.Reply(listJson(cur, a.UID));
                    }
                case GET_INFO:
                    return Server.Reply(new Json { ["cur_rank"] = seasonJson(cur, uid), ["pre_rank"] = seasonJson(cur - 1, uid) });
                case GET_NEXT:
                    {
                        // The ended season becomes the previous one; the next one only once it has begun.
                        int ended = _req.Int("season_id");
                        Json next = Start(ended + 1) <= server.Now ? seasonJson(ended + 1, uid) : new Json { ["rank_info"] = null };
                        return Server.Reply(new Json { ["pre_rank"] = seasonJson(ended, uid), ["cur_rank"] = next });
                    }
                case GET_DETAIL:
                    {
                        int season = int.TryParse(_req.Get("season_id"), out int sd) ? sd : cur;
                        RankEntry e = entries(season).GetValueOrDefault(uid);
                        if (e == null) throw new RequestError(404, "no entry for " + uid);
                        int preRank = placeOf(season - 1, uid);
                        Json j = new Json
                        {
                            ["role"] = e.Role, ["lv"] = e.Lv, ["equip"] = e.Equip,
                            ["pre_score"] = preRank > 0 ? entries(season - 1)[uid].Score : null,
                            ["pre_rank"] = preRank > 0 ? preRank : null,
                        };
                        if (funny)
                        {
                            // Podium places of the seasons that have ended.
                            for (int place = 1; place <= 3; place++)
                                j[new[] { "count1st", "count2nd", "count3rd" }[place - 1]] = settled.Count(x => placeOf(x, uid) == place);
                        }
                        return Server.Reply(j);
                    }
            }
            throw new RequestError(400, "bad opc");
        }

        Dictionary<string, RankEntry> entries(int _season)
        {
            if (!seasons.ContainsKey(_season)) seasons[_season] = new Dictionary<string, RankEntry>();
            return seasons[_season];
        }

        /// <summary>
        /// Higher score first; on equal scores, who reached it first.
        /// </summary>
        List<RankEntry> ordered(int _season)
        {
            return entries(_season).Values.OrderByDescending(e => e.Score).ThenBy(e => e.Time).ThenBy(e => e.UID).ToList();
        }

        int placeOf(int _season, string _uid)
        {
            return ordered(_season).FindIndex(e => e.UID == _uid) + 1;
        }

        /// <summary>
        /// Mails the awards of each season that has ended, once.
        /// </summary>
        void settle()
        {
            foreach (int season in seasons.Keys.Where(s => End(s) <= server.Now && !settled.Contains(s)).ToList())
            {
                settled.Add(season);
                List<RankEntry> list = ordered(season);
                for (int i = 0; i < list.Count; i++)
                {
                    object[] award = awardFor(i + 1);
                    Account a = server.Accounts.Find(list[i].UID);
                    if (award != null && a != null)
                        server.Accounts.SendMail(a, seasonName(season) + "奖励", "恭喜你在" + seasonName(season) + "获得第" + (i + 1) + "名！",
                            (string)award[2], (int)award[3]);
                }
            }
        }

        object[] awardFor(int _rank)
        {
            return awards.FirstOrDefault(a => (int)a[0] <= _rank && _rank <= (int)a[1]);
        }

        string seasonName(int _season)
        {
            return (funny ? "趣味赛第" : "大奖赛第") + _season + "季";
        }

        Json seasonJson(int _season, string _uid)
        {
            // Before season 0 there is none; the player's own entry stays empty.
            if (_season < 0) return new Json { ["rank_info"] = null, ["u_rank"] = new Json() };
            Json info = new Json
            {
                ["season_id"] = _season, ["start_time"] = Server.Time(Start(_season)),
                ["end_time"] = Server.Time(End(_season)), ["name"] = seasonName(_season),
            };
            if (funny)
            {
                string[] theme = themes[((_season % themes.Length) + themes.Length) % themes.Length];
                info["theme"] = theme[0];
                info["game_mode"] = theme[1];
            }
            Json j = listJson(_season, _uid);
            j.Remove("next_player");
            j["rank_info"] = info;
            j["award_info"] = awards.Select(a => new Json { ["rank_min"] = a[0], ["rank_max"] = a[1], ["award_type"] = a[2], ["award_count"] = a[3] }).ToList();
            return j;
        }

        /// <summary>
        /// The top 50, the player's own entry (rank -1 while unranked, empty without a player) and
        /// the entry just above the player.
        /// </summary>
        Json listJson(int _season, string _uid)
        {
            List<RankEntry> list = ordered(_season);
            int place = placeOf(_season, _uid);
            Json own = new Json();
            Account a = server.Accounts.Find(_uid);
            if (place > 0)
                own = itemJson(_season, list[place - 1], place);
            else if (a != null)
                own = itemJson(_season, new RankEntry { UID = a.UID, Channel = a.Channel, Time = server.Now }, -1);
            // Next to overtake: the one just above, or the last of the list while unranked.
            int above = place > 0 ? place - 1 : list.Count;
            return new Json
            {
                ["rank_list"] = list.Take(50).Select((e, i) => itemJson(_season, e, i + 1)).ToList(),
                ["u_rank"] = own,
                ["next_player"] = above >= 1 ? itemJson(_season, list[above - 1], above) : new Json(),
            };
        }

        Json itemJson(int _season, RankEntry _e, int _rank)
        {
            Account a = server.Accounts.Find(_e.UID);
            return new Json
            {
                ["rank"] = _rank, ["u_id"] = _e.UID, ["name"] = a == null ? "" : a.Name, ["channel"] = _e.Channel,
                ["score"] = Math.Max(_e.Score, 0), ["time"] = Server.Time(_e.Time), ["icon"] = a == null ? "" : a.Icon, ["season_id"] = _season,
            };
        }
    }
}

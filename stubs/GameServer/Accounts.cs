// Stand-in for the game's server, not the real one: players (account_system.php) and their mail
// (mail_system.php), kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public class Account
    {
        public string UID, Name = "", Icon = "", Key, Channel = "", Device = "";
        public List<Mail> Mails = new List<Mail>();
    }

    public class Mail
    {
        public int ID, AwardCount, State;
        public string Title, Content, AwardType;
        public DateTime Time;
    }

    public class Accounts
    {
        // Opcodes of ServerLogic.OPC.
        const int RND_NAME = 100, REGIST = 101, LOGIN = 102, REGIST_DEVICE = 103;
        const int GET_MAIL = 200, ACCEPT_MAILAWARD = 201, DELETE_MAIL = 202;

        static readonly string[] namePart1 = { "快乐的", "勇敢的", "飞奔的", "淘气的", "机灵的", "闪亮的", "无敌的", "迷糊的" };
        static readonly string[] namePart2 = { "大头", "小明", "棉花糖", "嘟嘟", "美仙", "熊猫", "铁面人", "超人" };

        readonly Server server;
        readonly Random rnd = new Random();
        public readonly Dictionary<string, Account> ByUID = new Dictionary<string, Account>();
        int nextUID = 100001, nextMailID = 1;

        public Accounts(Server _server) { server = _server; }

        public Account Find(string _uid)
        {
            Account a;
            return _uid != null && ByUID.TryGetValue(_uid, out a) ? a : null;
        }

        /// <summary>
        /// The account named by uid, whose key must match the one handed out at registration.
        /// </summary>
        public Account Auth(Request _req)
        {
            Account a = Find(_req.Need("uid"));
            if (a == null || a.Key != _req.Get("key")) throw new RequestError(403, "unknown account or wrong key");
            return a;
        }

        public string AnswerAccount(Request _req)
        {
            switch (_req.Int("opc"))
            {
                case RND_NAME:
                    return Server.Reply(new Json { ["name"] = randomName() });
                case REGIST:
                    {
                        string name = _req.Need("name").Trim();
                        if (ByUID.Values.Any(x => x.Name == name)) throw new RequestError(409, "name taken");
                        // A device-registered player keeps the account and gets the name.
                        Account a = _req.Get("uid") != null ? Auth(_req) : create();
                        a.Name = name;
                        a.Icon = _req.Get("icon", "");
                        a.Channel = _req.Get("channel", "");
                        SendMail(a, "欢迎加入", "欢迎来到游戏，送上一份见面礼！", "Gem", 10);
                        return Server.Reply(userJson(a));
                    }
                case LOGIN:
                    return Server.Reply(userJson(Auth(_req)));
                case REGIST_DEVICE:
                    {
                        string device = _req.Need("device");
                        Account a = ByUID.Values.FirstOrDefault(x => x.Device == device);
                        if (a == null)
                        {
                            a = create();
                            a.Device = device;
                            a.Channel = _req.Get("channel", "");
                        }
                        return Server.Reply(new Json { ["u_id"] = a.UID, ["key"] = a.Key, ["name"] = a.Name });
                    }
            }
            throw new RequestError(400, "bad opc");
        }

        public string AnswerMail(Request _req)
        {
            int opc = _req.Int("opc");
            Account a = Auth(_req);
            switch (opc)
            {
                case GET_MAIL:
                    return Server.Reply(new Json
                    {
                        ["mail_list"] = a.Mails.Select(m => new Json
                        {
                            ["mail_id"] = m.ID, ["title"] = m.Title, ["content"] = m.Content, ["award_type"] = m.AwardType,
                            ["award_count"] = m.AwardCount, ["time"] = Server.Time(m.Time), ["state"] = m.State,
                        }).ToList()
                    });
                case ACCEPT_MAILAWARD:
                    {
                        Mail m = findMail(a, _req.Int("mail_id"));
                        if (m.State != 0) throw new RequestError(409, "award already taken");
                        m.State = 1;
                        return Server.Reply(new Json { ["mail_id"] = m.ID, ["award_type"] = m.AwardType, ["award_count"] = m.AwardCount });
                    }
                case DELETE_MAIL:
                    {
                        Mail m = findMail(a, _req.Int("mail_id"));
                        a.Mails.Remove(m);
                        return Server.Reply(new Json { ["mail_id"] = m.ID });
                    }
            }
            throw new RequestError(400, "bad opc");
        }

        // The gift codes the server knows, with their awards ("type:count;..." by ChipType number).
        public readonly Dictionary<string, string> GiftCodes = new Dictionary<string, string>
        {
            ["RUNNER2026"] = "1:5000;2:50",
            ["CHIPS"] = "20:10;21:10",
        };
        // "account|code" of every code redeemed; an account is its uid, or its device before it has one.
        readonly HashSet<string> redeemed = new HashSet<string>();

        /// <summary>
        /// Grants a known code's awards once per account; other codes and a second use answer "Error".
        /// </summary>
        public string AnswerGiftCode(Request _req)
        {
            string who = string.IsNullOrEmpty(_req.Get("uid")) ? "device:" + _req.Need("device") : Auth(_req).UID;
            string code = _req.Need("cdkey").Trim().ToUpperInvariant(), award;
            if (!GiftCodes.TryGetValue(code, out award)) return "Error: unknown code";
            if (!redeemed.Add(who + "|" + code)) return "Error: code already used";
            return award;
        }

        public void SendMail(Account _to, string _title, string _content, string _awardType, int _awardCount)
        {
            _to.Mails.Add(new Mail
            {
                ID = nextMailID++, Title = _title, Content = _content, AwardType = _awardType,
                AwardCount = _awardCount, Time = server.Now,
            });
        }

        static Mail findMail(Account _a, int _id)
        {
            Mail m = _a.Mails.FirstOrDefault(x => x.ID == _id);
            if (m == null) throw new RequestError(404, "no mail " + _id);
            return m;
        }

        Account create()
        {
            Account a = new Account { UID = (nextUID++).ToString(), Key = Guid.NewGuid().ToString("N").Substring(0, 16) };
            ByUID.Add(a.UID, a);
            return a;
        }

        /// <summary>
        /// A name no player has yet, from two word lists and a number.
        /// </summary>
        string randomName()
        {
            while (true)
            {
                string name = namePart1[rnd.Next(namePart1.Length)] + namePart2[rnd.Next(namePart2.Length)] + rnd.Next(1, 1000);
                if (!ByUID.Values.Any(x => x.Name == name)) return name;
            }
        }

        static Json userJson(Account _a)
        {
            return new Json { ["u_id"] = _a.UID, ["u_name"] = _a.Name, ["u_icon"] = _a.Icon, ["key"] = _a.Key };
        }
    }
}

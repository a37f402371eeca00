using LitJson;

namespace MyTools
{
    /// <summary>
    /// One PK lottery wheel: the ticket it takes and how many draws it allows a day. The server
    /// sends one object per wheel: {"ticket_type": "Cu", "daily_count": 5}.
    /// </summary>
    public class Wheel
    {
        public TICKET_TYPE CurTicketType;
        public Int MaxLotteryCountDaily;

        public Wheel() { }

        public Wheel(JsonData _json)
        {
            CurTicketType = _json["ticket_type"].ToString().Convert2EnumType<TICKET_TYPE>();
            MaxLotteryCountDaily = int.Parse(_json["daily_count"].ToString());
        }

        /// <summary>
        /// Takes the settings of another wheel (one read from the server).
        /// </summary>
        public void Init(Wheel _wheel)
        {
            CurTicketType = _wheel.CurTicketType;
            MaxLotteryCountDaily = _wheel.MaxLotteryCountDaily;
        }
    }
}

using System;
using LitJson;

namespace MyTools
{
    /// <summary>
    /// A PK season (pk_season of the PK info reply): running from its start up to its end.
    /// </summary>
    public class SeasonInfo
    {
        public int SeasonID;
        public DateTime StartTime;
        public DateTime EndTime;

        public SeasonInfo(JsonData _json)
        {
            SeasonID = int.Parse(_json["season_id"].ToString());
            StartTime = DateTime.Parse(_json["start_time"].ToString());
            EndTime = DateTime.Parse(_json["end_time"].ToString());
        }

        public bool IsActive(DateTime _curTime)
        {
            return _curTime >= StartTime && _curTime < EndTime;
        }
    }
}

// Stands in for the carrier SDK (PayThreeNet): its exit dialogs, "more games" page and social
// shares. No carrier or social network is here: each call is logged and recorded in
// RequestedCalls, and nothing is reported back to the game.
using System;
using System.Collections.Generic;

public class PayThreeNet
{
    /// <summary>
    /// The calls asked for, by name ("SetPayChannelID 3", "ShareWeixin", ...), in order.
    /// </summary>
    public readonly List<string> RequestedCalls = new List<string>();

    /// <summary>
    /// The pay channel the server's switches named.
    /// </summary>
    public int PayChannelID { get; private set; }

    public void SetPayChannelID(int _id)
    {
        PayChannelID = _id;
        request("SetPayChannelID " + _id);
    }

    public void Exit() { request("Exit"); }
    public void YDExit() { request("YDExit"); }
    public void More() { request("More"); }

    public void ShareWeixin() { request("ShareWeixin"); }
    public void ShareWeixinCIRCLE() { request("ShareWeixinCIRCLE"); }
    public void ShareQQZone() { request("ShareQQZone"); }
    public void ShareTencentWB() { request("ShareTencentWB"); }
    public void ShareSina() { request("ShareSina"); }

    private void request(string _call)
    {
        RequestedCalls.Add(_call);
        Console.WriteLine("[Billing] " + _call + " asked for (no carrier here, nothing reported back)");
    }
}

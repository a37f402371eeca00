/*
 * Sends messages by method name to the PGIOSManager object, as native code would. START turns
 * isMoviePlaying on and raises OnMoviePlayStart, STOP turns it off and raises OnMoviePlayEnd, each
 * exactly once, and a web message is passed on to the method registered with RegistCallback.
 */
using UnityEngine;
using Xunit;

public class PGIOSManagerTests : GameTest
{
    public class WebReceiver : MonoBehaviour
    {
        public string Got;
        /// <summary>
        /// Private, so it is reached only by name through the registered callback.
        /// </summary>
        void OnWeb(string _msg) { Got = _msg; }
    }

    [Fact]
    public void NativeMessagesByNameDriveTheMovieStateAndTheWebCallback()
    {
        int starts = 0, ends = 0;
        PGIOSManager.OnMoviePlayStart += () => starts++;
        PGIOSManager.OnMoviePlayEnd += () => ends++;
        PGIOSManager ios = PGIOSManager.mIns;
        ios.gameObject.SendMessage("OnXcodePlayMovie2Unity", "START movie");
        Assert.True(ios.isMoviePlaying);
        ios.gameObject.SendMessage("OnXcodePlayMovie2Unity", "STOP");
        Assert.False(ios.isMoviePlaying);
        Assert.Equal((1, 1), (starts, ends));

        WebReceiver receiver = new GameObject("web").AddComponent<WebReceiver>();
        PGIOSManager.RegistCallback(receiver, "OnWeb");
        ios.gameObject.SendMessage("OnXcodeWeb2Unity", "page closed");
        Assert.Equal("page closed", receiver.Got);
    }
}

/*
 * Tests the world ranking box and the start-up version check against a game server process.
 * GameServer picks a free port, points Scene.Server at it, and starts GameServer.dll with that
 * port and a version. It blocks until the process prints its first line, and Dispose ends it.
 * Upload opens a fresh scene, adds coins and opens the ranking box so that island's score reaches
 * the server, then returns the island's UID.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Xunit;

// The world ranking and the version check against the game server stand-in, run here as a child process on a free loopback port.
public class RankingTests
{
    private sealed class GameServer : IDisposable
    {
        private readonly Process process;

        public GameServer(string version = "2")
        {
            // Binding to port 0 lets the OS choose a free port. The listener is stopped at once so
            // the server process can bind it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Scene.Server = "127.0.0.1:" + port;
            process = Process.Start(new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "GameServer.dll") + "\" " + port + " " + version)
            {
                RedirectStandardOutput = true,
                UseShellExecute = false,
            });
            // Reading the first output line blocks until the server has started, so no scene talks
            // to it too early.
            Assert.StartsWith("GameServer on", process.StandardOutput.ReadLine());
        }

        public void Dispose()
        {
            // Waiting for exit ensures the process is gone before Dispose returns.
            process.Kill();
            process.WaitForExit();
        }
    }

    private static string Upload(int coins)
    {
        Scene.Open();
        // The three-second wait gives the upload and the list request time to complete.
        Scene.Run("call StaticHelper addUserProfileValue_Coin " + coins, "call MainGame2DUI ShowRankingBox", "wait 3");
        return StaticHelper.GetUID();
    }

    [Fact]
    public void WorldRankingListsBothIslandsInScoreOrderAndMarksThePlayer()
    {
        using (new GameServer())
        {
            // Two fresh scenes upload 500 and then 300 coins. The second is the current player, so
            // it ranks second and carries the self mark.
            string first = Upload(500);
            string player = Upload(300);
            Ranking2DUI ranking = MainGame2DUI.Instance().GetRankingBox();
            Assert.Equal(new[] { first, player }, ranking.rankObjs.Select(r => r.uid));
            Assert.Equal(new[] { "$500", "$300" }, ranking.rankObjs.Select(r => r.txtScore.GetText()));
            Assert.Equal(StaticHelper.GetIslandName(), ranking.rankObjs[1].txtName.txtUnity.text);
            Assert.False(ranking.rankObjs[0].tranSelfMark.gameObject.activeSelf);
            Assert.True(ranking.rankObjs[1].tranSelfMark.gameObject.activeSelf);
            // A vertical normalized position of 1 means the list is scrolled to the top.
            Assert.Equal(1f, ranking.scrollRect.verticalNormalizedPosition);
            Assert.True(ranking.tranSelfScoreBox.gameObject.activeInHierarchy);
            Assert.Equal(player, ranking.selfRankBox.uid);
            Assert.Equal("2", ranking.selfRankBox.txtRank.GetText());
            Assert.False(ranking.imgLoading.gameObject.activeSelf);
        }
    }

    [Fact]
    public void WithTheServerStoppedTheBoxStopsLoadingAndStillCloses()
    {
        // the scene points at a port where the server has stopped
        using (new GameServer())
        {
        }
        // The using block has already ended the server, but Scene.Server still points at its port,
        // so the ranking request gets no reply.
        Scene.Open();
        Scene.Run("call MainGame2DUI ShowRankingBox", "wait 3");
        Ranking2DUI ranking = MainGame2DUI.Instance().GetRankingBox();
        Assert.False(ranking.imgLoading.gameObject.activeSelf);
        Assert.Empty(ranking.rankObjs);
        Assert.False(ranking.tranSelfScoreBox.gameObject.activeSelf);
        Scene.Run("click Ranking2DUI.btnExit", "wait 1");
        Assert.False(ranking.tranMain.gameObject.activeSelf);
        // With Scene.Server cleared, a newly opened scene uses the default server address.
        Scene.Server = "";
        Scene.Open();
        Assert.Equal("127.0.0.1:8080/islandkingdom", GameConfig.SERVER_IP);
    }

    [Theory]
    [InlineData("3", true)]
    [InlineData("2", false)]
    public void VersionAboveTheGamesOpensTheUpdateBox(string version, bool opens)
    {
        using (new GameServer(version))
        {
            // The island is saved past the tutorial and reopened, and the version check on that
            // launch gets 2 s to reply.
            string data = Scene.Open();
            Scene.Run("call StaticHelper SetTutorialFlag 3", "quit");
            Scene.Open(data);
            Scene.Run("wait 2");
            SettingMapper mapper = SettingMapper.GetInstance();
            Assert.Equal(opens, mapper.VersionBox.gameObject.activeSelf);
            if (!opens) return;
            Assert.Equal(GameText.getInstance().langMap[(int)GameText.Dialog.Dialog_VersionUpdate], mapper.Version_txt[0].text);
            Assert.Contains("OpenURL: market://", Scene.Run("click SettingMapper/btnStore", "click SettingMapper/btnClose", "wait 1"));
            Assert.False(mapper.VersionBox.gameObject.activeSelf);
        }
    }
}

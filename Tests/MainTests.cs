/*
 * Exercises the main window after a login made in the constructor: the catalogue tree, playback in
 * the embedded media player, search, the favourites and history lists, the web tabs and the window
 * buttons. xUnit builds a new instance for each test, so every test starts with its own logged-in
 * frmMain and freshly cached tree and player controls. Control work is wrapped in Run. Checks on
 * Messages and on server state are made once that work has returned. clickNode and showTab reach
 * private handlers by name, passing the event arguments those handlers read.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using AxWMPLib;
using Common;
using DevComponents.AdvTree;
using peldetra;
using Xunit;

namespace Tests
{
    public class MainTests : UiTest
    {
        frmMain main;
        AdvTree tree;
        AxWindowsMediaPlayer player;

        /// <summary>
        /// Logs in before creating frmMain, so the window is built for a known user.
        /// </summary>
        public MainTests()
        {
            Login("zhang@school.example", "123456");
            main = ShowMain();
            tree = Get<AdvTree>(main, "categoryTree");
            player = Get<AxWindowsMediaPlayer>(main, "player");
        }

        /// <summary>Clicks a node of the catalogue, opening the categories on its way.</summary>
        void clickNode(string path, MouseButtons button = MouseButtons.Left)
        {
            // Walks the path one segment at a time and expands each node, so children loaded on
            // demand exist before the next Find. The last node is then selected and passed to the
            // click handler with the chosen button, which lets a right click reach the context
            // menu.
            Run(() =>
            {
                Node node = null;
                foreach (string text in path.Split('/'))
                {
                    node = Find(node == null ? tree.Nodes : node.Nodes, text);
                    node.Expand();
                }
                tree.SelectedNode = node;
                Call(main, "categoryTree_NodeClick", tree, new TreeNodeMouseEventArgs(node, button, 0, 0));
            });
        }

        void showTab(string label)
        {
            // The tab labels share labVideoList_Click, so the label to show is passed as the
            // sender.
            Run(() => Call(main, "labVideoList_Click", Get<Label>(main, label), EventArgs.Empty));
        }

        /// <summary>
        /// Favourites and history share this grid; which one it holds depends on the last showTab.
        /// </summary>
        DataGridView list()
        {
            return Get<DataGridView>(main, "dgvFav_His");
        }

        [Fact]
        public void Catalogue_loads_the_top_level_and_a_category_on_expanding()
        {
            // Checked before any Run, so it reflects only the catalogue load started while the
            // constructor ran.
            Assert.False(CursorSetOffThread);
            Run(() =>
            {
                Assert.Equal(new[] { "语文", "数学", "英语" }, new[] { tree.Nodes[0].Text, tree.Nodes[1].Text, tree.Nodes[2].Text });
                // Each subject starts with one placeholder child that expanding replaces with the
                // real subcategories.
                Assert.Equal("待加载..", tree.Nodes[0].Nodes[0].Text);
                tree.Nodes[0].Expand();
                Assert.Equal(new[] { "古诗词", "朗读示范" }, new[] { tree.Nodes[0].Nodes[0].Text, tree.Nodes[0].Nodes[1].Text });
            });
        }

        [Fact]
        public void Failed_catalogue_load_offers_a_reload_node_that_loads_again()
        {
            // Stopping the test server makes the next load fail. The tree is cleared first, so the
            // reload node becomes the only node.
            Server.Program.Stop();
            Run(() =>
            {
                tree.Nodes.Clear();
                Call(main, "loadTree");
            });
            Run(() => Assert.Equal("加载失败，点击重新加载", tree.Nodes[0].Text));
            // Restarting the server with the same data file lets the click on the reload node load
            // the three subjects again.
            Server.Program.Start(Path.Combine(Bin, "data.xml"));
            clickNode("加载失败，点击重新加载");
            Run(() => Assert.Equal(3, tree.Nodes.Count));
        }

        [Fact]
        public void Play_uses_the_servers_answer_and_keeps_the_history()
        {
            clickNode("语文/古诗词/静夜思");
            Run(() =>
            {
                Assert.Equal("http://media.example:8002/video/111.wmv", player.URL);
                Assert.Equal("正在播放", player.status);
            });
            // This entry resolves to MediaType.Three, for which the embedded player is hidden.
            clickNode("语文/朗读示范");
            Run(() =>
            {
                Assert.Equal(MediaType.Three, Get<MediaType>(main, "currentVedioType"));
                Assert.False(player.Visible);
            });
            // The paid video is refused with a message and not recorded, so history holds only the
            // two played entries, newest first.
            clickNode("数学/奥数精讲");
            Assert.Equal("此视频需付费才能观看", Messages[Messages.Count - 1]);
            showTab("labHistory");
            Run(() => Assert.Equal(new[] { "朗读示范", "静夜思" }, new[] { list().Rows[0].Cells["Column1"].Value, list().Rows[1].Cells["Column1"].Value }));
        }

        [Fact]
        public void Player_controls_act_on_the_player()
        {
            clickNode("语文/古诗词/静夜思");
            Run(() =>
            {
                Click(main, "btnPlay_Click");
                Assert.Equal("已暂停", player.status);
                Click(main, "btnPlay_Click");
                Assert.Equal("正在播放", player.status);
                // The progress handler takes a fraction of the length: 0.5 of the 60-second test
                // video puts the position at 30 s and the label at 00:30/01:00.
                Call(main, "playProgress_OnValueChanged", null, 0.5f);
                Assert.Equal(30, player.Ctlcontrols.currentPosition, 0);
                Assert.Equal("00:30/01:00", Get<Label>(main, "labTime").Text);
                // Volume also takes a fraction: 0.8 becomes 80 on the player's 0 to 100 scale.
                Call(main, "volumeCtrol_OnValueChanged", null, 0.8f);
                Assert.Equal(80, player.settings.volume);
                Click(main, "btnFullScreen_Click");
                Assert.True(player.fullScreen);
                // Full screen is switched off again, so later clicks act on the windowed player.
                player.fullScreen = false;
                // btnLast_Click moves from video 111 to 112, and btnFirst_Click moves back to 111.
                Click(main, "btnLast_Click");
                Assert.Equal("http://media.example:8002/video/112.wmv", player.URL);
                Click(main, "btnFirst_Click");
                Assert.Equal("http://media.example:8002/video/111.wmv", player.URL);
                Click(main, "btnStop_Click");
                Assert.Equal("已停止", player.status);
                Click(main, "btnPlay_Click");
                // Seeking to just before the 60-second end lets the video finish. WaitFor then
                // checks that playback moved on to video 112 by itself.
                player.Ctlcontrols.currentPosition = 59.9;
            });
            WaitFor(() => player.URL.EndsWith("112.wmv") && player.status == "正在播放");
        }

        [Fact]
        public void Local_video_plays_in_the_player_and_a_missing_one_says_so()
        {
            // An empty file is enough because only its path reaches the player.
            string video = Path.Combine(Bin, "local.wmv");
            File.WriteAllText(video, "");
            // The open-file dialog is answered by typing the path into its editable combo box and
            // pressing its accept button.
            Forms["DialogForm"] = form =>
            {
                form.Controls.OfType<ComboBox>().First(box => box.DropDownStyle == ComboBoxStyle.DropDown).Text = video;
                ((Button)form.AcceptButton).PerformClick();
            };
            Run(() => Click(main, "打开本地视频ToolStripMenuItem_Click"));
            Run(() =>
            {
                Assert.Equal(video, player.URL);
                Assert.Equal("正在播放", player.status);
            });
            // A path that does not exist gets the missing-media message instead of playing. The
            // filter keeps only that message.
            Run(() => Call(main, "startPlayNativeVideo", video + ".missing"));
            Assert.Equal(new[] { "媒体可能已不存在，无法播放" }, Messages.FindAll(m => m.StartsWith("媒体")));
        }

        [Fact]
        public void Search_shows_the_results_and_closing_it_restores_the_catalogue()
        {
            Run(() =>
            {
                Get<TextBox>(main, "txtSearch").Text = "春";
                // Return in the search box and the search button both run a search. Results
                // replace the tree with a single results node holding the matches.
                Call(main, "txtSearch_KeyDown", null, new KeyEventArgs(Keys.Return));
                Assert.Equal("查询结果", tree.Nodes[0].Text);
                Assert.Equal("春晓", tree.Nodes[0].Nodes[0].Text);
                Assert.True(Get<PictureBox>(main, "btnCloseSearch").Visible);
                Get<TextBox>(main, "txtSearch").Text = "没有这个";
                // The search with no match only adds a message, checked after Run. Closing the
                // search brings back the three subjects.
                Click(main, "btnSearch_Click");
                Click(main, "btnCloseSearch_Click");
                Assert.Equal(3, tree.Nodes.Count);
            });
            Assert.Contains("没有找到满足条件的视频！", Messages);
        }

        [Fact]
        public void Favourites_are_added_listed_played_and_deleted()
        {
            // A right click selects the video, so the context menu's favourite command acts on it.
            clickNode("语文/古诗词/春晓", MouseButtons.Right);
            Run(() => Click(main, "收藏ToolStripMenuItem_Click"));
            showTab("labFavorite");
            Run(() =>
            {
                Assert.Equal("春晓", list().Rows[0].Cells["Column1"].Value);
                list().CurrentCell = list().Rows[0].Cells[0];
                // Double-clicking a row plays its video.
                Call(main, "dgvFav_His_CellDoubleClick", null, new DataGridViewCellEventArgs(0, 0));
                Assert.Equal("http://media.example:8002/video/112.wmv", player.URL);
            });
            // The delete confirmation is answered Yes. Column 1 of the grid is the delete cell.
            Replies["您真的要删除此条信息吗？"] = DialogResult.Yes;
            Run(() => Call(main, "dgvFav_His_CellClick", null, new DataGridViewCellEventArgs(1, 0)));
            Run(() => Assert.Equal(0, list().Rows.Count));
            // The server's own favourites list must be empty too, which shows the delete reached
            // the server.
            Assert.Equal("{\"list\":[]}", InternetHelper.PostInfo("http://media.example:8002/api/collect/list.ashx", "user=1001"));
        }

        [Fact]
        public void History_is_listed_newest_first_deleted_and_saved_on_close()
        {
            clickNode("语文/古诗词/静夜思");
            clickNode("数学/分数的认识");
            clickNode("数学/几何入门");
            showTab("labHistory");
            Replies["您真的要删除此条信息吗？"] = DialogResult.Yes;
            Run(() =>
            {
                // Rows are newest first: row 0 is the last played video and row 2 the first.
                Assert.Equal("几何入门", list().Rows[0].Cells["Column1"].Value);
                list().CurrentCell = list().Rows[2].Cells[0];
                Call(main, "dgvFav_His_CellDoubleClick", null, new DataGridViewCellEventArgs(0, 2));
                Assert.Equal("http://media.example:8002/video/111.wmv", player.URL);
                // The grid keeps its order after the replay, so row 1 is still 分数的认识. The saved
                // history lists 静夜思 first because replaying it made it the newest entry.
                Call(main, "dgvFav_His_CellClick", null, new DataGridViewCellEventArgs(1, 1));
                // Closing the window saves the history, which a new HistoryManager reads back.
                main.Close();
            });
            DataTable saved = new HistoryManager().ToTable();
            Assert.Equal(new[] { "静夜思", "几何入门" }, new[] { saved.Rows[0]["videoname"], saved.Rows[1]["videoname"] });
        }

        [Fact]
        public void Web_tabs_open_their_pages_which_are_served()
        {
            Run(() =>
            {
                // Each tab shows the browser named after its suffix, so tabZX shows webZX and
                // labZJ shows webZJ, and it hides the player area.
                foreach (string tab in new[] { "tabZX", "tabBK", "labZJ", "tabWK" })
                {
                    Click(main, tab + "_Click");
                    Assert.True(Get<WebBrowser>(main, "web" + tab.Substring(3)).Visible);
                    Assert.False(Get<SplitContainer>(main, "splitContainer1").Visible);
                }
                // GetUserID returns the id set at login.
                Assert.Equal("1001", main.GetUserID());
                Click(main, "tabBFQ_Click");
                Assert.True(Get<SplitContainer>(main, "splitContainer1").Visible);
            });
            // The news page served by the test server contains a script call to
            // window.external.Play with a video id.
            Assert.Contains("window.external.Play('111')", new WebClient().DownloadString("http://media.example:8002/page/news.html"));
        }

        [Fact]
        public void Window_buttons_title_menu_and_list_collapse()
        {
            FormControlBar bar = null;
            Run(() => bar = Get<FormControlBar>(main, "formControlBar1"));
            // btnMax_Click from the minimized state sets Maximized, because only Maximized toggles
            // back to Normal. Both state changes are polled with WaitFor.
            Run(() => Click(bar, "btnMin_Click"));
            WaitFor(() => main.WindowState == FormWindowState.Minimized);
            Run(() => Click(bar, "btnMax_Click"));
            WaitFor(() => main.WindowState != FormWindowState.Minimized);
            Run(() =>
            {
                // The collapse handler collapses the second panel of splitContainer1.
                Call(main, "btnTreeCollapsedClick", null, EventArgs.Empty);
                Assert.True(Get<SplitContainer>(main, "splitContainer1").Panel2Collapsed);
                // The exit menu item disposes the window, which WaitFor checks outside Run.
                Click(main, "退出ToolStripMenuItem_Click");
            });
            WaitFor(() => main.IsDisposed);
        }
    }
}

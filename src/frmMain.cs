/*
 * Main window of a video client that plays server-listed videos and hosts four web-page tabs. A
 * lazily loaded category tree, a search box, and favorite and history lists all lead to Play. Play
 * asks the server for an encrypted playback descriptor and routes the result to the embedded media
 * player, to an embedded browser, or to a login or payment prompt. The isPlay flag, btnPlay_Click
 * (used as a toggle) and timer1 keep the play button, the progress bar and the player's own state
 * changes in step. currTab and currLeftTab record which top tab and which side tab are showing,
 * and setCurrentWindow and setCurrentTab change visibility from them.
 */
using AxWMPLib;
using Common;
using DevComponents.DotNetBar;
using Microsoft.Win32;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using System.Resources;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using peldetra.Properties;

namespace peldetra
{
	/// <summary>
	/// COM visibility lets pages in the browsers, which use this form as ObjectForScripting, call
	/// its public methods such as Play and GetUserID through window.external.
	/// </summary>
	[ComVisible(true)]
	public class frmMain : Form
	{
		private IContainer components;

		/// <summary>
		/// Held by btnFirst_Click and btnLast_Click so that moving the tree selection and starting
		/// playback run as one step.
		/// </summary>
		private object locker = new object();

		private object locker2 = new object();

		private Panel panelTitle;

		private FlowLayoutPanel flowLayoutPanel1;

		private Label tabBFQ;

		private Label tabZX;

		private Label tabBK;

		private Shape shape1;

		private TextBox txtSearch;

		private PictureBox btnSearch;

		private FormControlBar formControlBar1;

		private Label splitLine;

		private SplitContainer splitContainer1;

		private Panel panelContent;

		private Panel panel1;

		private Label labTime;

		private ProgressCtlBar playProgress;

		private Panel panel2;

		private Panel panelPlayControl;

		private ProgressCtlBar volumeCtrol;

		private Timer timer1;

		private Label tabZJ;

		private Label tabWK;

		private DevComponents.AdvTree.AdvTree categoryTree;

		private DevComponents.AdvTree.NodeConnector nodeConnector1;

		private DevComponents.DotNetBar.ElementStyle elementStyle1;

		private WebBrowser webZX = new WebBrowser();

		private WebBrowser webZJ = new WebBrowser();

		private WebBrowser webWK = new WebBrowser();

		private WebBrowser webBK;

		private PictureBox btnPlay;

		private PictureBox btnLast;

		private PictureBox btnStop;

		private PictureBox btnVolume;

		private PictureBox btnFirst;

		private PictureBox pictureBox1;

		private PictureBox pictureBox3;

		private Label labTileName;

		private PictureBox btnMsg2;

		private PictureBox btnLogin2;

		private DevComponents.DotNetBar.ElementStyle elementStyle2;

		private DevComponents.AdvTree.NodeConnector nodeConnector2;

		private ContextMenuStrip contextMenuStrip1;

		private ToolStripMenuItem 打开本地视频ToolStripMenuItem;

		private ToolStripMenuItem 退出ToolStripMenuItem;

		private PictureBox btnFullScreen;

		private Label labStatus;

		private Label labLoading;

		private WebBrowser webVideo = new WebBrowser();

		private PictureBox btnRefresh;

		private Panel panel3;

		private Panel panel4;

		private Shape tabFavorite;

		private Shape tabVideoList;

		private Label labVideoList;

		private Shape tabHistory;

		private Label labHistory;

		private Label labFavorite;

		private Label label4;

		private DataGridView dgvFav_His;

		private ContextMenuStrip contextMenuStrip2;

		private ToolStripMenuItem 收藏ToolStripMenuItem;

		/// <summary>
		/// Backing table for the favorites grid, with columns id, videoname and videoid added in
		/// frmMain_Load; setCurrentTab refills it each time the favorites tab opens.
		/// </summary>
		private DataTable favoriteData = new DataTable();

		/// <summary>
		/// Watch history: Play adds to it, the history tab shows ToTable(), rows are removed by
		/// video id, and it is saved when the form closes.
		/// </summary>
		private HistoryManager history = new HistoryManager();

		/// <summary>
		/// Name shown in labStatus once buffering is complete.
		/// </summary>
		private string playingMediaName = "";

		/// <summary>
		/// Set from the descriptor's url rather than from the video id, and used as context when a
		/// missing-media error is logged.
		/// </summary>
		private string playingMediaId = "";

		private DataGridViewTextBoxColumn Column1;

		private DataGridViewImageColumn operate;

		private DataGridViewTextBoxColumn id;

		private PictureBox btnTreeCollapsed = new PictureBox();

		private Label labUserName;

		/// <summary>
		/// Top tab controls, in the same order as the currTab values 0 to 4, so setCurrentWindow
		/// can highlight one by name.
		/// </summary>
		private Control[] topTabs;

		/// <summary>
		/// Side tab shapes that setCurrentTab resets to the dark fill before highlighting the
		/// selected one.
		/// </summary>
		private Shape[] leftTabs;

		/// <summary>
		/// Active top tab: 0 player, 1 news page, 2 course page, 3 exam page, 4 library page, as
		/// used by the navigation buttons.
		/// </summary>
		private int currTab;

		/// <summary>
		/// True from the start of a native playback until the first timer tick with a known
		/// duration, so the missing-media message is shown at most once per start.
		/// </summary>
		private bool isCaching = true;

		/// <summary>
		/// Set for files opened from disk, which hides the buffering status in timer1_Tick; Play
		/// clears it for server videos.
		/// </summary>
		private bool isLocalVideo;

		private ToolTip toolTip1;

		/// <summary>
		/// Tracks whether the side panel is collapsed; btnTreeCollapsedClick flips it and swaps the
		/// button image.
		/// </summary>
		private bool isTreeCollapsed;

		private PictureBox btnCloseSearch;

		private PictureBox btnBack;

		private PictureBox btnHome;

		private ContextMenuStrip contextMenuStrip3;

		private ToolStripMenuItem 修改密码ToolStripMenuItem;

		private ToolStripMenuItem 退出登录ToolStripMenuItem;

		private PictureBox picLoading;

		private DataGridViewTextBoxColumn Column2;

		private DataGridViewTextBoxColumn VideoId;

		/// <summary>
		/// Selects what the player tab shows: Native shows the media player and its control bar,
		/// Three shows the webVideo browser.
		/// </summary>
		private MediaType currentVedioType = MediaType.Native;

		private DateTime playStartTime;

		/// <summary>
		/// Mouse-down point in the title bar's client coordinates, used to drag the borderless
		/// window.
		/// </summary>
		private Point beginPoint;

		private Point windowPoint;

		private bool isMouseDown = false;

		/// <summary>
		/// Active side tab: 0 video tree, 1 favorites, 2 history.
		/// </summary>
		private int currLeftTab;

		/// <summary>
		/// Whether the app treats the media as playing; btnPlay_Click toggles it and the play-state
		/// handler keeps it aligned with the control.
		/// </summary>
		private bool isPlay;

		private AxWindowsMediaPlayer player;

		/// <summary>
		/// Before building the UI, writes 1 to the media player's UseUDP and UseTCP preferences
		/// when they are missing or 0. If the preferences subkey does not exist, OpenSubKey returns
		/// null and the exception is logged, so startup continues. The four page browsers get this
		/// form as their script object with script errors suppressed. The player starts on ad.swf
		/// from the startup folder. A 12-pixel collapse button and webVideo are added to the player
		/// side of the split container in code.
		/// </summary>
		public frmMain()
		{
			try
			{
				RegistryKey currentUser = Registry.CurrentUser;
				RegistryKey registry = currentUser.OpenSubKey("Software\\Microsoft\\MediaPlayer\\Preferences", true);
				object useUdp = registry.GetValue("UseUDP");
				object useTcp = registry.GetValue("UseTCP");
				if (useUdp == null || useUdp.ToString() == "0")
				{
					registry.SetValue("UseUDP", 1);
				}
				if (useTcp == null || useTcp.ToString() == "0")
				{
					registry.SetValue("UseTCP", 1);
				}
				registry.Close();
				currentUser.Close();
			}
			catch (Exception exception)
			{
				Log.WriteLog(exception, "设置流媒体协议", null);
			}
			this.InitializeComponent();
			this.MaximumSize = new System.Drawing.Size(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
			this.topTabs = new Control[] { this.tabBFQ, this.tabZX, this.tabBK, this.tabZJ, this.tabWK };
			this.leftTabs = new Shape[] { this.tabVideoList, this.tabFavorite, this.tabHistory };
			this.webBK.ObjectForScripting = this;
			this.webZX.ObjectForScripting = this;
			this.webWK.ObjectForScripting = this;
			this.webZJ.ObjectForScripting = this;
			this.webZX.ScriptErrorsSuppressed = true;
			this.webBK.ScriptErrorsSuppressed = true;
			this.webZJ.ScriptErrorsSuppressed = true;
			this.webWK.ScriptErrorsSuppressed = true;
			this.webVideo.ScriptErrorsSuppressed = true;
			this.player.URL = Application.StartupPath + "\\ad.swf";
			this.player.stretchToFit = true;
			this.btnTreeCollapsed.Image = Resources.Collapse;
			this.btnTreeCollapsed.SizeMode = PictureBoxSizeMode.CenterImage;
			this.btnTreeCollapsed.Visible = true;
			this.btnTreeCollapsed.Dock = DockStyle.Right;
			this.btnTreeCollapsed.BackColor = Color.FromArgb(255, 0, 0, 0);
			this.btnTreeCollapsed.Width = 12;
			this.btnTreeCollapsed.Click += new EventHandler(this.btnTreeCollapsedClick);
			this.splitContainer1.Panel1.Controls.Add(this.webVideo);
			this.splitContainer1.Panel1.Controls.Add(this.btnTreeCollapsed);
		}

		/// <summary>
		/// Goes back one page in the browser of the current top tab; on the player tab (0) nothing
		/// happens.
		/// </summary>
		private void btnBack_Click(object sender, EventArgs e)
		{
			if (this.currTab == 1)
			{
				this.webZX.Document.Window.History.Back(1);
				return;
			}
			if (this.currTab == 2)
			{
				this.webBK.Document.Window.History.Back(1);
				return;
			}
			if (this.currTab == 3)
			{
				this.webZJ.Document.Window.History.Back(1);
				return;
			}
			if (this.currTab == 4)
			{
				this.webWK.Document.Window.History.Back(1);
			}
		}

		private void btnCloseSearch_Click(object sender, EventArgs e)
		{
			this.btnCloseSearch.Visible = false;
			this.loadTree();
		}

		/// <summary>
		/// Steps the selection to the previous sibling and plays it. Only tree video nodes (tag
		/// "2") qualify, so search results (tag "3") and the first child of a category do nothing.
		/// </summary>
		private void btnFirst_Click(object sender, EventArgs e)
		{
			lock (this.locker)
			{
				if (this.categoryTree.SelectedNode != null && this.categoryTree.SelectedNode.Tag.ToString() == "2" && this.categoryTree.SelectedNode.PrevNode != null)
				{
					this.categoryTree.SelectedNode = this.categoryTree.SelectedNode.PrevNode;
					this.Play(this.categoryTree.SelectedNode.Name, this.categoryTree.SelectedNode.Text, true);
				}
			}
		}

		/// <summary>
		/// Full screen is only allowed while the player's status text begins with its playing or
		/// paused wording, so an empty or loading player is never switched.
		/// </summary>
		private void btnFullScreen_Click(object sender, EventArgs e)
		{
			if (this.player.status.StartsWith("正在播放") || this.player.status.StartsWith("已暂停"))
			{
				this.player.fullScreen = true;
			}
		}

		/// <summary>
		/// Reloads the home page of the current tab's browser; these are the same pages the tab
		/// handlers load on first visit.
		/// </summary>
		private void btnHome_Click(object sender, EventArgs e)
		{
			if (this.currTab == 1)
			{
				this.webZX.Url = new System.Uri("http://media.example:8002/page/news.html");
				return;
			}
			if (this.currTab == 2)
			{
				this.webBK.Url = new System.Uri("http://media.example:8002/page/course.html");
				return;
			}
			if (this.currTab == 3)
			{
				this.webZJ.Url = new System.Uri("http://exam.example:9089/");
				return;
			}
			if (this.currTab == 4)
			{
				this.webWK.Url = new System.Uri("http://media.example:8002/page/library.html");
			}
		}

		/// <summary>
		/// Mirror of btnFirst_Click that moves to the next sibling instead; a video with no next
		/// sibling is left as it is.
		/// </summary>
		private void btnLast_Click(object sender, EventArgs e)
		{
			lock (this.locker)
			{
				if (this.categoryTree.SelectedNode != null && this.categoryTree.SelectedNode.Tag.ToString() == "2" && this.categoryTree.SelectedNode.NextNode != null)
				{
					this.categoryTree.SelectedNode = this.categoryTree.SelectedNode.NextNode;
					this.Play(this.categoryTree.SelectedNode.Name, this.categoryTree.SelectedNode.Text, true);
				}
			}
		}

		/// <summary>
		/// Opens the account menu (change password, log out) at a screen point 165 pixels left of
		/// the form width, e.g. x 835 for a width of 1000.
		/// </summary>
		private void btnLogin2_Click(object sender, EventArgs e)
		{
			this.contextMenuStrip3.Show(base.Width - 165, 40);
		}

		private void btnMsg2_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Toggle used both by the button and by code. Pausing stops timer1 so the progress bar
		/// freezes; playing restarts it. Callers that need a known outcome set isPlay first, as
		/// startPlayNativeVideo does.
		/// </summary>
		private void btnPlay_Click(object sender, EventArgs e)
		{
			if (this.isPlay)
			{
				this.isPlay = false;
				this.player.Ctlcontrols.pause();
				this.btnPlay.Image = Resources.icon_播放默认状态__2_;
				this.timer1.Stop();
				return;
			}
			this.isPlay = true;
			this.player.Ctlcontrols.play();
			this.btnPlay.Image = Resources.icon_播放点击状态__2_;
			this.timer1.Start();
		}

		/// <summary>
		/// Assigning a browser's own Url back to it makes it navigate to that address again, which
		/// reloads the page.
		/// </summary>
		private void btnRefresh_Click(object sender, EventArgs e)
		{
			if (this.currTab == 1)
			{
				this.webZX.Url = this.webZX.Url;
				return;
			}
			if (this.currTab == 2)
			{
				this.webBK.Url = this.webBK.Url;
				return;
			}
			if (this.currTab == 3)
			{
				this.webZJ.Url = this.webZJ.Url;
				return;
			}
			if (this.currTab == 4)
			{
				this.webWK.Url = this.webWK.Url;
			}
		}

		private void btnSearch_Click(object sender, EventArgs e)
		{
			if (this.txtSearch.Text.Trim() != "")
			{
				this.search(this.txtSearch.Text);
			}
		}

		/// <summary>
		/// If playing, toggles through btnPlay_Click first so the button image and isPlay match the
		/// paused state, then stops the player and zeroes the progress bar.
		/// </summary>
		private void btnStop_Click(object sender, EventArgs e)
		{
			if (this.isPlay)
			{
				this.btnPlay_Click(null, null);
			}
			this.player.Ctlcontrols.stop();
			this.timer1.Stop();
			this.playProgress.Value = 0f;
		}

		/// <summary>
		/// Collapses or restores the side panel. The image is chosen from the state before
		/// flipping: a collapsed panel gets the Collapse image back when it reopens.
		/// </summary>
		private void btnTreeCollapsedClick(object sender, EventArgs e)
		{
			this.btnTreeCollapsed.Image = (this.isTreeCollapsed ? Resources.Collapse : Resources.expand);
			this.splitContainer1.Panel2Collapsed = !this.isTreeCollapsed;
			this.isTreeCollapsed = !this.isTreeCollapsed;
		}

		private void btnVolume_Click(object sender, EventArgs e)
		{
		}

		private void button1_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Loads children on demand. This happens when the only child is the "unknow" placeholder
		/// made by loadTreeNode, or when a category (tag "1") has no children at all. Loading
		/// replaces the placeholder only if the server returns nodes.
		/// </summary>
		private void categoryTree_BeforeExpand(object sender, DevComponents.AdvTree.AdvTreeNodeCancelEventArgs e)
		{
			DevComponents.AdvTree.Node node = e.Node;
			if (node.Nodes.Count > 0 && node.Nodes[0].Name == "unknow" || node.Nodes.Count == 0 && node.Tag.ToString() == "1")
			{
				this.loadTreeNode(node.Nodes, node.Name);
			}
		}

		private void categoryTree_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Dispatch by node tag. "1" categories toggle expansion, "2" tree videos and "3" search
		/// results play on left click and open the favorite menu on right click, and "99" reloads
		/// the tree. Null-tagged nodes and the search header do nothing.
		/// </summary>
		private void categoryTree_NodeClick(object sender, DevComponents.AdvTree.TreeNodeMouseEventArgs e)
		{
			if (e.Node.Tag == null || e.Node.Tag.ToString() == "searchresult")
			{
				return;
			}
			if (e.Node.Tag.ToString() == "1")
			{
				e.Node.Expanded = !e.Node.Expanded;
				return;
			}
			if (e.Node.Tag.ToString() == "2")
			{
				if (e.Button == System.Windows.Forms.MouseButtons.Right)
				{
					this.contextMenuStrip2.Show(this.categoryTree.PointToScreen(new System.Drawing.Point(e.X, e.Y)));
					return;
				}
				this.Play(e.Node.Name, e.Node.Text, true);
				return;
			}
			if (e.Node.Tag.ToString() == "3")
			{
				if (e.Button == System.Windows.Forms.MouseButtons.Right)
				{
					this.contextMenuStrip2.Show(this.categoryTree.PointToScreen(new System.Drawing.Point(e.X, e.Y)));
					return;
				}
				this.Play(e.Node.Name, e.Node.Text, true);
				return;
			}
			if (e.Node.Tag.ToString() == "99")
			{
				this.loadTree();
			}
		}

		/// <summary>
		/// Switches the player area. true shows the media player with the loading picture on top
		/// and navigates webVideo to about:blank, so a web video stops sounding. false shows
		/// webVideo full size, hides the player and its control bar, and collapses the side panel
		/// if it is open. Any exception is ignored.
		/// </summary>
		private void changeFace(bool isPlay)
		{
			try
			{
				if (isPlay)
				{
					this.picLoading.Visible = true;
					this.panel1.Visible = true;
					this.webVideo.Visible = false;
					this.webVideo.Navigate("about:blank");
					this.player.Visible = true;
					this.player.BringToFront();
					this.picLoading.BringToFront();
				}
				else
				{
					this.webVideo.Visible = true;
					this.webVideo.BringToFront();
					this.webVideo.Dock = DockStyle.Fill;
					this.panel1.Visible = false;
					this.player.Visible = false;
					this.picLoading.Visible = false;
					if (!this.splitContainer1.Panel2Collapsed)
					{
						this.btnTreeCollapsedClick(null, null);
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Runs on the background thread from task. It posts the version from version.txt with
		/// trailing CR/LF trimmed. When the reply has type "1" and the user agrees, it writes the
		/// note and file list into updateinfo, starts update.exe and exits. An empty reply or
		/// unparsable JSON ends quietly. A missing version.txt is created with "1.0" for the next
		/// run.
		/// </summary>
		private void checkNewVer()
		{
			try
			{
				string version = "";
				using (StreamReader reader = new StreamReader(GlobalVar.AppPath + "\\version.txt", Encoding.Default))
				{
					version = reader.ReadToEnd().TrimEnd('\n').TrimEnd('\r');
				}
				string str = InternetHelper.PostInfo("http://media.example:8002/api/soft/upgrade.ashx", "version=" + version);
				if (str == "")
				{
					return;
				}
				ServerNotifyVerInfo verInfo = Json.Parse<ServerNotifyVerInfo>(str);
				if (verInfo == null)
				{
					return;
				}
				if (verInfo.type == "1" && System.Windows.Forms.MessageBox.Show("发现新版本，请升级！", "升级提示", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
				{
					using (StreamWriter noteWriter = new StreamWriter(GlobalVar.AppPath + "\\updateinfo\\updatenote.txt", false))
					{
						if (verInfo.message != null)
						{
							noteWriter.Write(verInfo.message);
						}
					}
					using (StreamWriter listWriter = new StreamWriter(GlobalVar.AppPath + "\\updateinfo\\updatefilelist.txt", false))
					{
						foreach (string fileName in verInfo.list)
						{
							listWriter.WriteLine(fileName);
						}
					}
					Process.Start(GlobalVar.AppPath + "\\update.exe");
					System.Windows.Forms.Application.Exit();
				}
			}
			catch (FileNotFoundException)
			{
				try
				{
					using (StreamWriter versionWriter = new StreamWriter(GlobalVar.AppPath + "\\version.txt", false))
					{
						versionWriter.WriteLine("1.0");
					}
				}
				catch (Exception)
				{
				}
			}
			catch (Exception exception)
			{
				Log.WriteLog(exception, "新版本检查", null);
			}
		}

		/// <summary>
		/// Column 1 is the operate column with the delete icon. A favorite row is removed locally
		/// only after the server's delete call returns a non-empty reply. A history row is removed
		/// from the history by its videoid and from the grid.
		/// </summary>
		private void dgvFav_His_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.ColumnIndex == 1 && System.Windows.Forms.MessageBox.Show("您真的要删除此条信息吗？", "提示", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
			{
				if (this.currLeftTab == 1)
				{
					if (InternetHelper.PostInfo("http://media.example:8002/api/collect/del.ashx", "id=" + this.dgvFav_His.Rows[e.RowIndex].Cells["id"].Value.ToString()) != "")
					{
						this.history.Remove(int.Parse(this.dgvFav_His.Rows[e.RowIndex].Cells["id"].Value.ToString()));
						this.favoriteData.Rows.RemoveAt(e.RowIndex);
						return;
					}
				}
				else if (this.currLeftTab == 2)
				{
					this.history.Remove(int.Parse(this.dgvFav_His.Rows[e.RowIndex].Cells["videoid"].Value.ToString()));
					this.dgvFav_His.Rows.RemoveAt(e.RowIndex);
					return;
				}
			}
		}

		/// <summary>
		/// Plays the row's VideoId with no name; Play takes the display name from the server reply.
		/// </summary>
		private void dgvFav_His_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			this.Play(this.dgvFav_His.CurrentRow.Cells["VideoId"].Value.ToString(), "", true);
		}

		/// <summary>
		/// Puts the delete icon into every new row, from RowIndex through RowIndex+RowCount-1; e.g.
		/// RowIndex 3 with RowCount 2 fills rows 3 and 4.
		/// </summary>
		private void dgvFav_His_RowsAdded(object sender, System.Windows.Forms.DataGridViewRowsAddedEventArgs e)
		{
			for (int i = e.RowIndex; i < e.RowCount + e.RowIndex; i++)
			{
				this.dgvFav_His.Rows[i].Cells["operate"].Value = Resources.删除;
			}
		}

		/// <summary>
		/// Right-aligns the user label 20 pixels from the form edge. An empty user name shows the
		/// login icon and tooltip. A logged-in user gets the logged-in icon and a fresh title from
		/// setTitle.
		/// </summary>
		private void dispCurrUser()
		{
			this.labUserName.Text = "当前用户:" + GlobalVar.CurrentUserName;
			this.labUserName.Left = base.Width - this.labUserName.Width - 20;
			if (GlobalVar.CurrentUserName == "")
			{
				this.btnLogin2.Image = Resources.icon_用户;
				this.toolTip1.SetToolTip(this.btnLogin2, "登录");
				return;
			}
			this.btnLogin2.Image = Resources.登录状态;
			this.toolTip1.SetToolTip(this.btnLogin2, "当前用户" + GlobalVar.CurrentUserName);
			this.setTitle();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Returns focus to the player whenever the window is activated, so keyboard input goes to
		/// the media control.
		/// </summary>
		private void frmMain_Activated(object sender, EventArgs e)
		{
			this.player.Focus();
		}

		private void panelTitle_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.isMouseDown = true;
			this.beginPoint = e.Location;
		}

		/// <summary>
		/// The offset is measured in the title bar's coordinates. Because the bar moves with the
		/// form, moving the form by that offset keeps the pointer on the same spot of the bar.
		/// </summary>
		private void panelTitle_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (this.isMouseDown)
			{
				int x = e.X - this.beginPoint.X;
				int y = e.Y - this.beginPoint.Y;
				base.Location = new System.Drawing.Point(base.Location.X + x, base.Location.Y + y);
			}
		}

		private void panelTitle_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.isMouseDown = false;
		}

		/// <summary>
		/// Keeps the transport buttons centered; e.g. a 1000-pixel bar and a 310-pixel control
		/// panel give Left 345.
		/// </summary>
		private void panel2_SizeChanged(object sender, EventArgs e)
		{
			this.panelPlayControl.Left = (this.panel2.Width - this.panelPlayControl.Width) / 2;
		}

		private void player_Enter(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Keeps isPlay and the button in step with state changes the control makes itself. On
		/// state 8 while playing, it advances to the next tree video without forcing the player tab
		/// (needChangeFace false), or else resets the progress and toggles off. On state 2 while
		/// playing it toggles off. On state 3 while not playing, with controls enabled, it toggles
		/// on.
		/// </summary>
		private void player_PlayStateChange(object sender, AxWMPLib._WMPOCXEvents_PlayStateChangeEvent e)
		{
			Console.WriteLine(e.newState);
			if (e.newState == 8 && this.isPlay)
			{
				if (this.categoryTree.SelectedNode != null && this.categoryTree.SelectedNode.Tag.ToString() == "2" && this.categoryTree.SelectedNode.NextNode != null)
				{
					this.categoryTree.SelectedNode = this.categoryTree.SelectedNode.NextNode;
					this.Play(this.categoryTree.SelectedNode.Name, this.categoryTree.SelectedNode.Text, false);
					return;
				}
				this.timer1.Stop();
				this.playProgress.Value = 0f;
				this.btnPlay_Click(null, null);
				return;
			}
			if (e.newState == 2 && this.isPlay)
			{
				this.btnPlay_Click(null, null);
				return;
			}
			if (e.newState == 3 && !this.isPlay && this.btnPlay.Enabled)
			{
				this.btnPlay_Click(null, null);
			}
		}

		/// <summary>
		/// Refreshes the time label when the position jumps, such as after a seek, between timer
		/// ticks.
		/// </summary>
		private void player_PositionChange(object sender, AxWMPLib._WMPOCXEvents_PositionChangeEvent e)
		{
			this.labTime.Text = this.player.Ctlcontrols.currentPositionString + "/" + this.player.currentMedia.durationString;
		}

		/// <summary>
		/// Keeps the loading picture covering exactly the player's area.
		/// </summary>
		private void player_SizeChanged(object sender, EventArgs e)
		{
			this.picLoading.Top = this.player.Top;
			this.picLoading.Left = this.player.Left;
			this.picLoading.Height = this.player.Height;
			this.picLoading.Width = this.player.Width;
		}

		/// <summary>
		/// Walks the player's error queue on every status change. Two codes show the media-missing
		/// message once per start, guarded by isCaching. All codes except two are logged with their
		/// context. One code also shows its description to the user. labStatus mirrors the player
		/// status only while the controls are enabled.
		/// </summary>
		private void player_StatusChange(object sender, EventArgs e)
		{
			for (int i = 0; i < this.player.Error.errorCount; i++)
			{
				Console.WriteLine(this.player.Error[i].errorCode);
				Console.WriteLine(this.player.Error[i].errorDescription);
				Console.WriteLine(this.player.Error[i].errorContext);
				if ((this.player.Error[i].errorCode == -1072885353 || this.player.Error[i].errorCode == -1072885352) && this.isCaching)
				{
					this.isCaching = false;
					Log.WriteLog("媒体文件格式错误", this.playingMediaId);
					System.Windows.Forms.MessageBox.Show("媒体可能已不存在，无法播放");
				}
				else if (this.player.Error[i].errorCode != -1072885328 && this.player.Error[i].errorCode != 1072885327)
				{
					Exception exception = new Exception(this.player.Error[i].errorDescription);
					string str = "errorCode=" + this.player.Error[i].errorCode + " errorContext=" + this.player.Error[i].errorContext;
					Log.WriteLog(exception, str, null);
				}
				if (this.player.Error[i].errorCode == -1072885304)
				{
					System.Windows.Forms.MessageBox.Show("媒体播放异常：" + this.player.Error[i].errorDescription);
				}
			}
			if (this.btnPlay.Enabled)
			{
				this.labStatus.Text = this.player.status;
			}
		}

		/// <summary>
		/// percent is used as a fraction of the duration; e.g. 0.25 on a 120-second item seeks to
		/// 30 seconds. With no current item it does nothing.
		/// </summary>
		private void playProgress_OnValueChanged(object sender, float percent)
		{
			if (this.player.Ctlcontrols.currentItem == null)
			{
				return;
			}
			this.player.Ctlcontrols.currentPosition = this.player.Ctlcontrols.currentItem.duration * percent;
		}

		/// <summary>
		/// Public so hosted pages can start playback. It posts the user and video ids,
		/// base64-decrypts the reply and parses a VideoUrlInfo. Type 2 plays in the media player
		/// and type 3 in the webVideo browser, and both record history. Type 4 needs a login:
		/// anonymous users may log in and then retry, while logged-in users are told payment is
		/// needed. Any other type returns silently. An empty reply, a failed decryption or a null
		/// parse each show a message.
		/// </summary>
		public void Play(string videoId, string videoName = "", bool needChangeFace = true)
		{
			this.UseWaitCursor = true;
			string str = InternetHelper.PostInfo("http://media.example:8002/api/user/authority.ashx", "typeid=1&userid=" + GlobalVar.CurrentUserId + "&videoid=" + videoId);
			this.UseWaitCursor = false;
			if (str == "")
			{
				System.Windows.Forms.MessageBox.Show("网络请求异常");
				return;
			}
			try
			{
				str = Common.Tools.DecryptStringFromBase64(str);
			}
			catch (Exception exception)
			{
				Log.WriteLog(exception, "解密", str);
				System.Windows.Forms.MessageBox.Show("收到信息异常");
				return;
			}
			// The player tab is selected before the reply is parsed, so it shows even when
			// playback is then refused. Auto-advance passes false to stay on the current tab.
			if (this.currTab != 0 && needChangeFace)
			{
				this.currTab = 0;
				this.setCurrentWindow(this.tabBFQ.Name);
			}
			VideoUrlInfo videoUrlInfo = Json.Parse<VideoUrlInfo>(str);
			if (videoUrlInfo == null)
			{
				System.Windows.Forms.MessageBox.Show("网络请求异常");
				return;
			}
			this.playingMediaName = videoUrlInfo.name;
			this.playingMediaId = videoUrlInfo.url;
			if (videoUrlInfo.type == 2)
			{
				this.history.Add(new HistoryInfo()
				{
					VideoId = int.Parse(videoId),
					CreateTime = DateTime.Now,
					VideoName = videoUrlInfo.name
				});
				this.isLocalVideo = false;
				Console.WriteLine(videoUrlInfo.url);
				this.startPlayNativeVideo(videoUrlInfo.url);
				return;
			}
			if (videoUrlInfo.type == 3)
			{
				this.history.Add(new HistoryInfo()
				{
					VideoId = int.Parse(videoId),
					CreateTime = DateTime.Now,
					VideoName = videoUrlInfo.name
				});
				this.startPlayThreeVideo(videoUrlInfo.url);
				return;
			}
			if (videoUrlInfo.type != 4)
			{
				return;
			}
			// Both "" and "0" mean no user is logged in; logging out sets "0".
			if (GlobalVar.CurrentUserId == "" || GlobalVar.CurrentUserId == "0")
			{
				if (System.Windows.Forms.MessageBox.Show("此视频需登录才能观看,是否现在登录？", "登录提示", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
				{
					frmLogin _frmLogin = new frmLogin();
					_frmLogin.ShowDialog();
					_frmLogin.Dispose();
					this.dispCurrUser();
					if (GlobalVar.CurrentUserId != "" && GlobalVar.CurrentUserId != "0")
					{
						// Retries only after a successful login, so cancelling the dialog ends the
						// call without playing.
						this.Play(videoId, videoName, needChangeFace);
					}
				}
			}
			else
			{
				System.Windows.Forms.MessageBox.Show("此视频需付费才能观看");
			}
		}

		/// <summary>
		/// Persists the watch history; the menu's exit item also ends here through Close.
		/// </summary>
		private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			this.history.Save();
		}

		/// <summary>
		/// Controls stay disabled until a native video starts. The grid is moved out of
		/// categoryTree into panel3 so it can show while the tree is hidden. BeginInvoke delays the
		/// blocking tree load until the form has finished loading. The version check runs on its
		/// own thread.
		/// </summary>
		private void frmMain_Load(object sender, EventArgs e)
		{
			this.dispCurrUser();
			this.setTitle();
			this.setCtlEnable(false);
			this.volumeCtrol.Value = this.player.settings.volume;
			this.dgvFav_His.Parent.Controls.Remove(this.dgvFav_His);
			this.panel3.Controls.Add(this.dgvFav_His);
			this.setCurrentTab(this.labVideoList);
			base.BeginInvoke(new System.Windows.Forms.MethodInvoker(this.loadTree));
			System.Threading.Thread taskThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.task));
			taskThread.Start();
			this.favoriteData.Columns.Add("id");
			this.favoriteData.Columns.Add("videoname");
			this.favoriteData.Columns.Add("videoid");
			this.dgvFav_His.AutoGenerateColumns = false;
			this.dgvFav_His.DataSource = this.favoriteData;
		}

		private void getFaviter()
		{
			lock (this.dgvFav_His)
			{
				try
				{
					FavoriteList favoriteList = Json.Parse<FavoriteList>(InternetHelper.PostInfo("http://media.example:8002/api/collect/list.ashx", "user=" + GlobalVar.CurrentUserId));
					if (favoriteList.list != null)
					{
						foreach (TreeNodeInfo treeNodeInfo in favoriteList.list)
						{
							this.favoriteData.Rows.Add(new object[] { treeNodeInfo.id, treeNodeInfo.name });
						}
					}
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// Fetches the children of parentId, where "0" means the root. Any exception is logged with
		/// the raw reply and turns into null, which callers treat like an empty list.
		/// </summary>
		private List<TreeNodeInfo> getNodes(string parentId)
		{
			string str = null;
			List<TreeNodeInfo> treeNodeInfos;
			try
			{
				str = InternetHelper.PostInfo("http://media.example:8002/api/video/list.ashx", "typeid=1&id=" + parentId);
				treeNodeInfos = Json.Parse<List<TreeNodeInfo>>(str);
			}
			catch (Exception exception)
			{
				Log.WriteLog(exception, "", str);
				treeNodeInfos = null;
			}
			return treeNodeInfos;
		}

		/// <summary>
		/// Same contract as getNodes for the search API: null on any failure.
		/// </summary>
		private List<TreeNodeInfo> getSearchResult(string condition)
		{
			List<TreeNodeInfo> treeNodeInfos;
			try
			{
				treeNodeInfos = Json.Parse<List<TreeNodeInfo>>(InternetHelper.PostInfo("http://media.example:8002/api/video/search.ashx", "key=" + condition));
			}
			catch (Exception exception)
			{
				Log.WriteLog(exception, "", null);
				treeNodeInfos = null;
			}
			return treeNodeInfos;
		}

		/// <summary>
		/// Lets hosted pages read the current user id through window.external; "0" or empty means
		/// anonymous.
		/// </summary>
		public string GetUserID()
		{
			return GlobalVar.CurrentUserId;
		}

		/// <summary>
		/// Designer layout. It builds the title bar with tabs, search box and buttons; a split
		/// container with the player on one side and the tree, grid and side tabs on the other; and
		/// the bottom progress and transport bar. It also wires all the event handlers. The news,
		/// exam, library and webVideo browsers are not created here but in field initializers.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(peldetra.frmMain));
			DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
			this.panelTitle = new Panel();
			this.labUserName = new Label();
			this.splitLine = new Label();
			this.formControlBar1 = new FormControlBar();
			this.flowLayoutPanel1 = new FlowLayoutPanel();
			this.pictureBox3 = new PictureBox();
			this.labTileName = new Label();
			this.tabBFQ = new Label();
			this.tabZX = new Label();
			this.tabBK = new Label();
			this.tabZJ = new Label();
			this.tabWK = new Label();
			this.btnMsg2 = new PictureBox();
			this.shape1 = new Shape();
			this.txtSearch = new TextBox();
			this.btnSearch = new PictureBox();
			this.btnHome = new PictureBox();
			this.btnBack = new PictureBox();
			this.btnRefresh = new PictureBox();
			this.btnLogin2 = new PictureBox();
			this.splitContainer1 = new SplitContainer();
			this.picLoading = new PictureBox();
			this.player = new AxWindowsMediaPlayer();
			this.panel3 = new Panel();
			this.categoryTree = new DevComponents.AdvTree.AdvTree();
			this.btnCloseSearch = new PictureBox();
			this.dgvFav_His = new DataGridView();
			this.Column1 = new DataGridViewTextBoxColumn();
			this.operate = new DataGridViewImageColumn();
			this.id = new DataGridViewTextBoxColumn();
			this.Column2 = new DataGridViewTextBoxColumn();
			this.VideoId = new DataGridViewTextBoxColumn();
			this.labLoading = new Label();
			this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
			this.elementStyle2 = new DevComponents.DotNetBar.ElementStyle();
			this.label4 = new Label();
			this.panel4 = new Panel();
			this.tabVideoList = new Shape();
			this.labVideoList = new Label();
			this.tabHistory = new Shape();
			this.labHistory = new Label();
			this.tabFavorite = new Shape();
			this.labFavorite = new Label();
			this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
			this.panelContent = new Panel();
			this.panel1 = new Panel();
			this.labTime = new Label();
			this.playProgress = new ProgressCtlBar();
			this.panel2 = new Panel();
			this.labStatus = new Label();
			this.panelPlayControl = new Panel();
			this.btnLast = new PictureBox();
			this.btnStop = new PictureBox();
			this.btnVolume = new PictureBox();
			this.btnFirst = new PictureBox();
			this.btnPlay = new PictureBox();
			this.volumeCtrol = new ProgressCtlBar();
			this.btnFullScreen = new PictureBox();
			this.pictureBox1 = new PictureBox();
			this.webBK = new WebBrowser();
			this.timer1 = new Timer(this.components);
			this.nodeConnector2 = new DevComponents.AdvTree.NodeConnector();
			this.contextMenuStrip1 = new ContextMenuStrip(this.components);
			this.打开本地视频ToolStripMenuItem = new ToolStripMenuItem();
			this.退出ToolStripMenuItem = new ToolStripMenuItem();
			this.contextMenuStrip2 = new ContextMenuStrip(this.components);
			this.收藏ToolStripMenuItem = new ToolStripMenuItem();
			this.toolTip1 = new ToolTip(this.components);
			this.contextMenuStrip3 = new ContextMenuStrip(this.components);
			this.修改密码ToolStripMenuItem = new ToolStripMenuItem();
			this.退出登录ToolStripMenuItem = new ToolStripMenuItem();
			this.panelTitle.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			((ISupportInitialize)this.pictureBox3).BeginInit();
			((ISupportInitialize)this.btnMsg2).BeginInit();
			this.shape1.SuspendLayout();
			((ISupportInitialize)this.btnSearch).BeginInit();
			((ISupportInitialize)this.btnHome).BeginInit();
			((ISupportInitialize)this.btnBack).BeginInit();
			((ISupportInitialize)this.btnRefresh).BeginInit();
			((ISupportInitialize)this.btnLogin2).BeginInit();
			((ISupportInitialize)this.splitContainer1).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			((ISupportInitialize)this.picLoading).BeginInit();
			((ISupportInitialize)this.player).BeginInit();
			this.panel3.SuspendLayout();
			((ISupportInitialize)this.categoryTree).BeginInit();
			this.categoryTree.SuspendLayout();
			((ISupportInitialize)this.btnCloseSearch).BeginInit();
			((ISupportInitialize)this.dgvFav_His).BeginInit();
			this.panel4.SuspendLayout();
			this.tabVideoList.SuspendLayout();
			this.tabHistory.SuspendLayout();
			this.tabFavorite.SuspendLayout();
			this.panelContent.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panelPlayControl.SuspendLayout();
			((ISupportInitialize)this.btnLast).BeginInit();
			((ISupportInitialize)this.btnStop).BeginInit();
			((ISupportInitialize)this.btnVolume).BeginInit();
			((ISupportInitialize)this.btnFirst).BeginInit();
			((ISupportInitialize)this.btnPlay).BeginInit();
			((ISupportInitialize)this.btnFullScreen).BeginInit();
			((ISupportInitialize)this.pictureBox1).BeginInit();
			this.contextMenuStrip1.SuspendLayout();
			this.contextMenuStrip2.SuspendLayout();
			this.contextMenuStrip3.SuspendLayout();
			base.SuspendLayout();
			this.panelTitle.BackColor = Color.FromArgb(31, 31, 31);
			this.panelTitle.Controls.Add(this.labUserName);
			this.panelTitle.Controls.Add(this.splitLine);
			this.panelTitle.Controls.Add(this.formControlBar1);
			this.panelTitle.Controls.Add(this.flowLayoutPanel1);
			this.panelTitle.Controls.Add(this.btnMsg2);
			this.panelTitle.Controls.Add(this.shape1);
			this.panelTitle.Controls.Add(this.btnHome);
			this.panelTitle.Controls.Add(this.btnBack);
			this.panelTitle.Controls.Add(this.btnRefresh);
			this.panelTitle.Controls.Add(this.btnLogin2);
			this.panelTitle.Dock = DockStyle.Top;
			this.panelTitle.Location = new System.Drawing.Point(0, 0);
			this.panelTitle.Name = "panelTitle";
			this.panelTitle.Size = new System.Drawing.Size(1000, 48);
			this.panelTitle.TabIndex = 3;
			this.panelTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelTitle_MouseDown);
			this.panelTitle.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelTitle_MouseMove);
			this.panelTitle.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelTitle_MouseUp);
			this.labUserName.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.labUserName.AutoSize = true;
			this.labUserName.Font = new System.Drawing.Font("宋体", 7.5f, FontStyle.Italic | FontStyle.Underline, GraphicsUnit.Point, 134);
			this.labUserName.ForeColor = Color.White;
			this.labUserName.Location = new System.Drawing.Point(913, 1);
			this.labUserName.Name = "labUserName";
			this.labUserName.Size = new System.Drawing.Size(35, 10);
			this.labUserName.TabIndex = 10;
			this.labUserName.Text = "label1";
			this.labUserName.Visible = false;
			this.splitLine.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.splitLine.BackColor = Color.White;
			this.splitLine.Location = new System.Drawing.Point(910, 1);
			this.splitLine.Name = "splitLine";
			this.splitLine.Size = new System.Drawing.Size(1, 46);
			this.splitLine.TabIndex = 8;
			this.splitLine.Paint += new PaintEventHandler(this.splitLine_Paint);
			this.formControlBar1.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.formControlBar1.BackColor = Color.FromArgb(31, 31, 31);
			this.formControlBar1.Location = new System.Drawing.Point(917, 8);
			this.formControlBar1.Name = "formControlBar1";
			this.formControlBar1.Size = new System.Drawing.Size(83, 30);
			this.formControlBar1.TabIndex = 7;
			this.flowLayoutPanel1.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.flowLayoutPanel1.Controls.Add(this.pictureBox3);
			this.flowLayoutPanel1.Controls.Add(this.labTileName);
			this.flowLayoutPanel1.Controls.Add(this.tabBFQ);
			this.flowLayoutPanel1.Controls.Add(this.tabZX);
			this.flowLayoutPanel1.Controls.Add(this.tabBK);
			this.flowLayoutPanel1.Controls.Add(this.tabZJ);
			this.flowLayoutPanel1.Controls.Add(this.tabWK);
			this.flowLayoutPanel1.Location = new System.Drawing.Point(2, 3);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Size = new System.Drawing.Size(567, 42);
			this.flowLayoutPanel1.TabIndex = 5;
			this.flowLayoutPanel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelTitle_MouseDown);
			this.flowLayoutPanel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelTitle_MouseMove);
			this.flowLayoutPanel1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelTitle_MouseUp);
			this.pictureBox3.Image = (Image)componentResourceManager.GetObject("pictureBox3.Image");
			this.pictureBox3.Location = new System.Drawing.Point(3, 8);
			this.pictureBox3.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.Size = new System.Drawing.Size(26, 25);
			this.pictureBox3.SizeMode = PictureBoxSizeMode.Zoom;
			this.pictureBox3.TabIndex = 10;
			this.pictureBox3.TabStop = false;
			this.labTileName.AutoSize = true;
			this.labTileName.Font = new System.Drawing.Font("宋体", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.labTileName.ForeColor = Color.WhiteSmoke;
			this.labTileName.Image = (Image)componentResourceManager.GetObject("labTileName.Image");
			this.labTileName.ImageAlign = ContentAlignment.MiddleRight;
			this.labTileName.Location = new System.Drawing.Point(32, 12);
			this.labTileName.Margin = new System.Windows.Forms.Padding(0, 12, 3, 0);
			this.labTileName.Name = "labTileName";
			this.labTileName.Size = new System.Drawing.Size(72, 16);
			this.labTileName.TabIndex = 1;
			this.labTileName.Text = "校视通  ";
			this.labTileName.Click += new EventHandler(this.labTileName_Click);
			this.tabBFQ.BackColor = Color.FromArgb(102, 106, 110);
			this.tabBFQ.Font = new System.Drawing.Font("宋体", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.tabBFQ.ForeColor = Color.White;
			this.tabBFQ.Location = new System.Drawing.Point(130, 8);
			this.tabBFQ.Margin = new System.Windows.Forms.Padding(23, 8, 0, 0);
			this.tabBFQ.Name = "tabBFQ";
			this.tabBFQ.Size = new System.Drawing.Size(72, 34);
			this.tabBFQ.TabIndex = 7;
			this.tabBFQ.Text = "播放器";
			this.tabBFQ.TextAlign = ContentAlignment.MiddleCenter;
			this.tabBFQ.Click += new EventHandler(this.tabBFQ_Click);
			this.tabZX.BackColor = Color.FromArgb(51, 51, 51);
			this.tabZX.Font = new System.Drawing.Font("宋体", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.tabZX.ForeColor = Color.White;
			this.tabZX.Location = new System.Drawing.Point(203, 8);
			this.tabZX.Margin = new System.Windows.Forms.Padding(1, 8, 0, 0);
			this.tabZX.Name = "tabZX";
			this.tabZX.Size = new System.Drawing.Size(72, 34);
			this.tabZX.TabIndex = 5;
			this.tabZX.Text = "资讯";
			this.tabZX.TextAlign = ContentAlignment.MiddleCenter;
			this.tabZX.Click += new EventHandler(this.tabZX_Click);
			this.tabBK.BackColor = Color.FromArgb(51, 51, 51);
			this.tabBK.Font = new System.Drawing.Font("宋体", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.tabBK.ForeColor = Color.White;
			this.tabBK.Location = new System.Drawing.Point(276, 8);
			this.tabBK.Margin = new System.Windows.Forms.Padding(1, 8, 3, 0);
			this.tabBK.Name = "tabBK";
			this.tabBK.Size = new System.Drawing.Size(72, 34);
			this.tabBK.TabIndex = 9;
			this.tabBK.Text = "课程";
			this.tabBK.TextAlign = ContentAlignment.MiddleCenter;
			this.tabBK.Click += new EventHandler(this.tabBK_Click);
			this.tabZJ.BackColor = Color.FromArgb(51, 51, 51);
			this.tabZJ.Font = new System.Drawing.Font("宋体", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.tabZJ.ForeColor = Color.White;
			this.tabZJ.Location = new System.Drawing.Point(352, 8);
			this.tabZJ.Margin = new System.Windows.Forms.Padding(1, 8, 3, 0);
			this.tabZJ.Name = "tabZJ";
			this.tabZJ.Size = new System.Drawing.Size(72, 34);
			this.tabZJ.TabIndex = 11;
			this.tabZJ.Text = "组卷";
			this.tabZJ.TextAlign = ContentAlignment.MiddleCenter;
			this.tabZJ.Click += new EventHandler(this.labZJ_Click);
			this.tabWK.BackColor = Color.FromArgb(51, 51, 51);
			this.tabWK.Font = new System.Drawing.Font("宋体", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.tabWK.ForeColor = Color.White;
			this.tabWK.Location = new System.Drawing.Point(428, 8);
			this.tabWK.Margin = new System.Windows.Forms.Padding(1, 8, 3, 0);
			this.tabWK.Name = "tabWK";
			this.tabWK.Size = new System.Drawing.Size(72, 34);
			this.tabWK.TabIndex = 13;
			this.tabWK.Text = "文库";
			this.tabWK.TextAlign = ContentAlignment.MiddleCenter;
			this.tabWK.Click += new EventHandler(this.tabWK_Click);
			this.btnMsg2.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.btnMsg2.Image = (Image)componentResourceManager.GetObject("btnMsg2.Image");
			this.btnMsg2.Location = new System.Drawing.Point(871, 14);
			this.btnMsg2.Name = "btnMsg2";
			this.btnMsg2.Size = new System.Drawing.Size(20, 20);
			this.btnMsg2.SizeMode = PictureBoxSizeMode.StretchImage;
			this.btnMsg2.TabIndex = 9;
			this.btnMsg2.TabStop = false;
			this.btnMsg2.Click += new EventHandler(this.btnMsg2_Click);
			this.shape1.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.shape1.BorderColor = SystemColors.ControlDarkDark;
			this.shape1.Controls.Add(this.txtSearch);
			this.shape1.Controls.Add(this.btnSearch);
			this.shape1.FillColor = System.Drawing.Color.FromArgb(5, 5, 5);
			this.shape1.Location = new System.Drawing.Point(585, 9);
			this.shape1.Name = "shape1";
			this.shape1.Size = new System.Drawing.Size(241, 30);
			this.shape1.TabIndex = 6;
			this.txtSearch.BackColor = System.Drawing.Color.FromArgb(5, 5, 5);
			this.txtSearch.BorderStyle = BorderStyle.None;
			this.txtSearch.ForeColor = Color.White;
			this.txtSearch.Location = new System.Drawing.Point(16, 8);
			this.txtSearch.Name = "txtSearch";
			this.txtSearch.Size = new System.Drawing.Size(174, 14);
			this.txtSearch.TabIndex = 2;
			this.txtSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSearch_KeyDown);
			this.btnSearch.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.btnSearch.BackColor = System.Drawing.Color.FromArgb(5, 5, 5);
			this.btnSearch.Image = (Image)componentResourceManager.GetObject("btnSearch.Image");
			this.btnSearch.Location = new System.Drawing.Point(208, 4);
			this.btnSearch.Name = "btnSearch";
			this.btnSearch.Size = new System.Drawing.Size(24, 24);
			this.btnSearch.SizeMode = PictureBoxSizeMode.AutoSize;
			this.btnSearch.TabIndex = 1;
			this.btnSearch.TabStop = false;
			this.toolTip1.SetToolTip(this.btnSearch, "搜索");
			this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
			this.btnHome.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.btnHome.Image = (Image)componentResourceManager.GetObject("btnHome.Image");
			this.btnHome.Location = new System.Drawing.Point(735, 14);
			this.btnHome.Name = "btnHome";
			this.btnHome.Size = new System.Drawing.Size(20, 20);
			this.btnHome.SizeMode = PictureBoxSizeMode.StretchImage;
			this.btnHome.TabIndex = 9;
			this.btnHome.TabStop = false;
			this.toolTip1.SetToolTip(this.btnHome, "首页");
			this.btnHome.Click += new EventHandler(this.btnHome_Click);
			this.btnBack.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.btnBack.Image = (Image)componentResourceManager.GetObject("btnBack.Image");
			this.btnBack.Location = new System.Drawing.Point(764, 14);
			this.btnBack.Name = "btnBack";
			this.btnBack.Size = new System.Drawing.Size(20, 20);
			this.btnBack.SizeMode = PictureBoxSizeMode.StretchImage;
			this.btnBack.TabIndex = 9;
			this.btnBack.TabStop = false;
			this.toolTip1.SetToolTip(this.btnBack, "后退");
			this.btnBack.Visible = false;
			this.btnBack.Click += new EventHandler(this.btnBack_Click);
			this.btnRefresh.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.btnRefresh.Image = (Image)componentResourceManager.GetObject("btnRefresh.Image");
			this.btnRefresh.Location = new System.Drawing.Point(793, 14);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Size = new System.Drawing.Size(20, 20);
			this.btnRefresh.SizeMode = PictureBoxSizeMode.StretchImage;
			this.btnRefresh.TabIndex = 9;
			this.btnRefresh.TabStop = false;
			this.toolTip1.SetToolTip(this.btnRefresh, "刷新");
			this.btnRefresh.Visible = false;
			this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
			this.btnLogin2.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.btnLogin2.Image = (Image)componentResourceManager.GetObject("btnLogin2.Image");
			this.btnLogin2.Location = new System.Drawing.Point(842, 14);
			this.btnLogin2.Name = "btnLogin2";
			this.btnLogin2.Size = new System.Drawing.Size(20, 20);
			this.btnLogin2.SizeMode = PictureBoxSizeMode.StretchImage;
			this.btnLogin2.TabIndex = 9;
			this.btnLogin2.TabStop = false;
			this.toolTip1.SetToolTip(this.btnLogin2, "登录");
			this.btnLogin2.Click += new EventHandler(this.btnLogin2_Click);
			this.splitContainer1.BackColor = System.Drawing.Color.FromArgb(53, 53, 53);
			this.splitContainer1.Dock = DockStyle.Fill;
			this.splitContainer1.FixedPanel = FixedPanel.Panel2;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Panel1.Controls.Add(this.picLoading);
			this.splitContainer1.Panel1.Controls.Add(this.player);
			this.splitContainer1.Panel1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
			this.splitContainer1.Panel2.Controls.Add(this.panel3);
			this.splitContainer1.Panel2.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
			this.splitContainer1.Size = new System.Drawing.Size(1000, 506);
			this.splitContainer1.SplitterDistance = 764;
			this.splitContainer1.SplitterWidth = 1;
			this.splitContainer1.TabIndex = 5;
			this.picLoading.BackColor = Color.Black;
			this.picLoading.BackgroundImageLayout = ImageLayout.Center;
			this.picLoading.Image = (Image)componentResourceManager.GetObject("picLoading.Image");
			this.picLoading.Location = new System.Drawing.Point(161, 8);
			this.picLoading.Name = "picLoading";
			this.picLoading.Size = new System.Drawing.Size(466, 337);
			this.picLoading.SizeMode = PictureBoxSizeMode.CenterImage;
			this.picLoading.TabIndex = 1;
			this.picLoading.TabStop = false;
			this.picLoading.Visible = false;
			this.player.Dock = DockStyle.Fill;
			this.player.Enabled = true;
			this.player.Location = new System.Drawing.Point(0, 0);
			this.player.Name = "player";
			this.player.OcxState = (AxHost.State)componentResourceManager.GetObject("player.OcxState");
			this.player.Size = new System.Drawing.Size(764, 505);
			this.player.TabIndex = 0;
			this.player.PlayStateChange += new AxWMPLib._WMPOCXEvents_PlayStateChangeEventHandler(this.player_PlayStateChange);
			this.player.StatusChange += new EventHandler(this.player_StatusChange);
			this.player.PositionChange += new AxWMPLib._WMPOCXEvents_PositionChangeEventHandler(this.player_PositionChange);
			this.player.SizeChanged += new EventHandler(this.player_SizeChanged);
			this.player.Enter += new EventHandler(this.player_Enter);
			this.panel3.Controls.Add(this.categoryTree);
			this.panel3.Controls.Add(this.label4);
			this.panel3.Controls.Add(this.panel4);
			this.panel3.Dock = DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(235, 505);
			this.panel3.TabIndex = 1;
			this.categoryTree.AllowDrop = true;
			this.categoryTree.BackColor = SystemColors.Window;
			this.categoryTree.BackgroundStyle.BackColor = System.Drawing.Color.FromArgb(22, 22, 22);
			this.categoryTree.BackgroundStyle.BorderColor = System.Drawing.Color.FromArgb(22, 22, 22);
			this.categoryTree.BackgroundStyle.Class = "TreeBorderKey";
			this.categoryTree.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.categoryTree.Controls.Add(this.btnCloseSearch);
			this.categoryTree.Controls.Add(this.dgvFav_His);
			this.categoryTree.Controls.Add(this.labLoading);
			this.categoryTree.Dock = DockStyle.Fill;
			this.categoryTree.ExpandButtonSize = new System.Drawing.Size(12, 12);
			this.categoryTree.ExpandButtonType = DevComponents.AdvTree.eExpandButtonType.Image;
			this.categoryTree.ExpandImage = (Image)componentResourceManager.GetObject("categoryTree.ExpandImage");
			this.categoryTree.ExpandImageCollapse = (Image)componentResourceManager.GetObject("categoryTree.ExpandImageCollapse");
			this.categoryTree.ExpandLineColor = Color.White;
			this.categoryTree.ExpandWidth = 14;
			this.categoryTree.Font = new System.Drawing.Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.categoryTree.Location = new System.Drawing.Point(0, 38);
			this.categoryTree.Margin = new System.Windows.Forms.Padding(0);
			this.categoryTree.Name = "categoryTree";
			this.categoryTree.NodeStyle = this.elementStyle1;
			this.categoryTree.NodeStyleSelected = this.elementStyle2;
			this.categoryTree.PathSeparator = ";";
			this.categoryTree.Size = new System.Drawing.Size(238, 467);
			this.categoryTree.Styles.Add(this.elementStyle1);
			this.categoryTree.Styles.Add(this.elementStyle2);
			this.categoryTree.TabIndex = 0;
			this.categoryTree.Text = "advTree1";
			this.categoryTree.Visible = false;
			this.categoryTree.BeforeExpand += new DevComponents.AdvTree.AdvTreeNodeCancelEventHandler(this.categoryTree_BeforeExpand);
			this.categoryTree.NodeClick += new DevComponents.AdvTree.TreeNodeMouseEventHandler(this.categoryTree_NodeClick);
			this.btnCloseSearch.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.btnCloseSearch.BackColor = Color.Transparent;
			this.btnCloseSearch.Image = (Image)componentResourceManager.GetObject("btnCloseSearch.Image");
			this.btnCloseSearch.Location = new System.Drawing.Point(205, 1);
			this.btnCloseSearch.Name = "btnCloseSearch";
			this.btnCloseSearch.Size = new System.Drawing.Size(16, 16);
			this.btnCloseSearch.SizeMode = PictureBoxSizeMode.Zoom;
			this.btnCloseSearch.TabIndex = 2;
			this.btnCloseSearch.TabStop = false;
			this.toolTip1.SetToolTip(this.btnCloseSearch, "关闭查询结果窗口");
			this.btnCloseSearch.Visible = false;
			this.btnCloseSearch.Click += new EventHandler(this.btnCloseSearch_Click);
			this.dgvFav_His.AllowUserToAddRows = false;
			this.dgvFav_His.AllowUserToDeleteRows = false;
			this.dgvFav_His.AllowUserToResizeColumns = false;
			this.dgvFav_His.AllowUserToResizeRows = false;
			this.dgvFav_His.BackgroundColor = System.Drawing.Color.FromArgb(22, 22, 22);
			dataGridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle.BackColor = SystemColors.Control;
			dataGridViewCellStyle.Font = new System.Drawing.Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
			dataGridViewCellStyle.ForeColor = SystemColors.WindowText;
			dataGridViewCellStyle.SelectionBackColor = SystemColors.Highlight;
			dataGridViewCellStyle.SelectionForeColor = SystemColors.HighlightText;
			dataGridViewCellStyle.WrapMode = DataGridViewTriState.True;
			this.dgvFav_His.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle;
			this.dgvFav_His.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvFav_His.ColumnHeadersVisible = false;
			this.dgvFav_His.Columns.AddRange(new DataGridViewColumn[] { this.Column1, this.operate, this.id, this.Column2, this.VideoId });
			dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(22, 22, 22);
			dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
			dataGridViewCellStyle1.ForeColor = Color.White;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(91, 91, 91);
			dataGridViewCellStyle1.SelectionForeColor = Color.White;
			dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
			this.dgvFav_His.DefaultCellStyle = dataGridViewCellStyle1;
			this.dgvFav_His.GridColor = System.Drawing.Color.FromArgb(22, 22, 22);
			this.dgvFav_His.Location = new System.Drawing.Point(2, 135);
			this.dgvFav_His.Name = "dgvFav_His";
			this.dgvFav_His.ReadOnly = true;
			dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = SystemColors.Control;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
			dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
			dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
			this.dgvFav_His.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
			this.dgvFav_His.RowHeadersVisible = false;
			this.dgvFav_His.RowTemplate.Height = 23;
			this.dgvFav_His.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.dgvFav_His.Size = new System.Drawing.Size(225, 150);
			this.dgvFav_His.TabIndex = 1;
			this.dgvFav_His.CellClick += new DataGridViewCellEventHandler(this.dgvFav_His_CellClick);
			this.dgvFav_His.CellDoubleClick += new DataGridViewCellEventHandler(this.dgvFav_His_CellDoubleClick);
			this.dgvFav_His.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dgvFav_His_RowsAdded);
			this.Column1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			this.Column1.DataPropertyName = "videoname";
			this.Column1.HeaderText = "视频";
			this.Column1.Name = "Column1";
			this.Column1.ReadOnly = true;
			this.operate.HeaderText = "操作";
			this.operate.ImageLayout = DataGridViewImageCellLayout.Zoom;
			this.operate.Name = "operate";
			this.operate.ReadOnly = true;
			this.operate.Width = 16;
			this.id.DataPropertyName = "id";
			this.id.HeaderText = "id";
			this.id.Name = "id";
			this.id.ReadOnly = true;
			this.id.Visible = false;
			this.Column2.HeaderText = "Column2";
			this.Column2.Name = "Column2";
			this.Column2.ReadOnly = true;
			this.Column2.Width = 5;
			this.VideoId.DataPropertyName = "videoId";
			this.VideoId.HeaderText = "Column3";
			this.VideoId.Name = "VideoId";
			this.VideoId.ReadOnly = true;
			this.VideoId.Visible = false;
			this.labLoading.AutoSize = true;
			this.labLoading.BackColor = Color.Transparent;
			this.labLoading.ForeColor = Color.White;
			this.labLoading.Location = new System.Drawing.Point(23, 82);
			this.labLoading.Name = "labLoading";
			this.labLoading.Size = new System.Drawing.Size(149, 12);
			this.labLoading.TabIndex = 0;
			this.labLoading.Text = "正在加载数据请稍候......";
			this.elementStyle1.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.elementStyle1.Name = "elementStyle1";
			this.elementStyle1.TextColor = Color.White;
			this.elementStyle2.BackColor = System.Drawing.Color.FromArgb(83, 83, 83);
			this.elementStyle2.BorderColor = System.Drawing.Color.FromArgb(83, 83, 83);
			this.elementStyle2.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.elementStyle2.Font = new System.Drawing.Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.elementStyle2.Name = "elementStyle2";
			this.label4.BackColor = Color.Black;
			this.label4.Dock = DockStyle.Top;
			this.label4.Location = new System.Drawing.Point(0, 36);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(235, 2);
			this.label4.TabIndex = 2;
			this.panel4.Controls.Add(this.tabVideoList);
			this.panel4.Controls.Add(this.tabHistory);
			this.panel4.Controls.Add(this.tabFavorite);
			this.panel4.Dock = DockStyle.Top;
			this.panel4.Location = new System.Drawing.Point(0, 0);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(235, 36);
			this.panel4.TabIndex = 1;
			this.tabVideoList.BorderColor = SystemColors.ControlDarkDark;
			this.tabVideoList.Controls.Add(this.labVideoList);
			this.tabVideoList.FillColor = System.Drawing.Color.FromArgb(5, 5, 5);
			this.tabVideoList.Location = new System.Drawing.Point(6, 8);
			this.tabVideoList.Name = "tabVideoList";
			this.tabVideoList.Size = new System.Drawing.Size(84, 22);
			this.tabVideoList.TabIndex = 8;
			this.labVideoList.BackColor = Color.Transparent;
			this.labVideoList.Dock = DockStyle.Fill;
			this.labVideoList.ForeColor = Color.White;
			this.labVideoList.Location = new System.Drawing.Point(0, 0);
			this.labVideoList.Name = "labVideoList";
			this.labVideoList.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
			this.labVideoList.Size = new System.Drawing.Size(84, 22);
			this.labVideoList.TabIndex = 0;
			this.labVideoList.Text = "视频列表";
			this.labVideoList.TextAlign = ContentAlignment.MiddleCenter;
			this.labVideoList.Click += new EventHandler(this.labVideoList_Click);
			this.tabHistory.BorderColor = SystemColors.ControlDarkDark;
			this.tabHistory.Controls.Add(this.labHistory);
			this.tabHistory.FillColor = System.Drawing.Color.FromArgb(5, 5, 5);
			this.tabHistory.Location = new System.Drawing.Point(174, 8);
			this.tabHistory.Name = "tabHistory";
			this.tabHistory.Size = new System.Drawing.Size(68, 22);
			this.tabHistory.TabIndex = 0;
			this.labHistory.BackColor = Color.Transparent;
			this.labHistory.Dock = DockStyle.Fill;
			this.labHistory.ForeColor = Color.White;
			this.labHistory.Location = new System.Drawing.Point(0, 0);
			this.labHistory.Name = "labHistory";
			this.labHistory.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
			this.labHistory.Size = new System.Drawing.Size(68, 22);
			this.labHistory.TabIndex = 1;
			this.labHistory.Text = "历史";
			this.labHistory.TextAlign = ContentAlignment.MiddleCenter;
			this.labHistory.Click += new EventHandler(this.labVideoList_Click);
			this.tabFavorite.BorderColor = SystemColors.ControlDarkDark;
			this.tabFavorite.Controls.Add(this.labFavorite);
			this.tabFavorite.FillColor = System.Drawing.Color.FromArgb(5, 5, 5);
			this.tabFavorite.Location = new System.Drawing.Point(98, 8);
			this.tabFavorite.Name = "tabFavorite";
			this.tabFavorite.Size = new System.Drawing.Size(68, 22);
			this.tabFavorite.TabIndex = 0;
			this.labFavorite.BackColor = Color.Transparent;
			this.labFavorite.Dock = DockStyle.Fill;
			this.labFavorite.ForeColor = Color.White;
			this.labFavorite.Location = new System.Drawing.Point(0, 0);
			this.labFavorite.Name = "labFavorite";
			this.labFavorite.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
			this.labFavorite.Size = new System.Drawing.Size(68, 22);
			this.labFavorite.TabIndex = 0;
			this.labFavorite.Text = "收藏";
			this.labFavorite.TextAlign = ContentAlignment.MiddleCenter;
			this.labFavorite.Click += new EventHandler(this.labVideoList_Click);
			this.nodeConnector1.LineColor = SystemColors.ControlText;
			this.panelContent.Controls.Add(this.splitContainer1);
			this.panelContent.Controls.Add(this.panel1);
			this.panelContent.Controls.Add(this.webBK);
			this.panelContent.Dock = DockStyle.Fill;
			this.panelContent.Location = new System.Drawing.Point(0, 48);
			this.panelContent.Name = "panelContent";
			this.panelContent.Size = new System.Drawing.Size(1000, 570);
			this.panelContent.TabIndex = 6;
			this.panel1.BackColor = System.Drawing.Color.FromArgb(4, 4, 4);
			this.panel1.Controls.Add(this.labTime);
			this.panel1.Controls.Add(this.playProgress);
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Dock = DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 506);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(1000, 64);
			this.panel1.TabIndex = 7;
			this.labTime.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.labTime.ForeColor = Color.White;
			this.labTime.Location = new System.Drawing.Point(859, 0);
			this.labTime.Name = "labTime";
			this.labTime.Size = new System.Drawing.Size(129, 23);
			this.labTime.TabIndex = 7;
			this.labTime.Text = "00:00 / 00:00";
			this.labTime.TextAlign = ContentAlignment.MiddleCenter;
			this.playProgress.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.playProgress.Enabled = false;
			this.playProgress.Location = new System.Drawing.Point(10, 0);
			this.playProgress.Name = "playProgress";
			this.playProgress.Size = new System.Drawing.Size(848, 23);
			this.playProgress.TabIndex = 6;
			this.playProgress.Text = "progressCtlBar1";
			this.playProgress.Value = 0f;
			this.playProgress.OnValueChanged += new ProgressCtlBar.ValueChangedHandle(this.playProgress_OnValueChanged);
			this.panel2.BackColor = System.Drawing.Color.FromArgb(57, 59, 61);
			this.panel2.Controls.Add(this.labStatus);
			this.panel2.Controls.Add(this.panelPlayControl);
			this.panel2.Controls.Add(this.btnFullScreen);
			this.panel2.Controls.Add(this.pictureBox1);
			this.panel2.Dock = DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(0, 23);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(1000, 41);
			this.panel2.TabIndex = 5;
			this.panel2.SizeChanged += new EventHandler(this.panel2_SizeChanged);
			this.labStatus.AutoSize = true;
			this.labStatus.ForeColor = Color.White;
			this.labStatus.Location = new System.Drawing.Point(12, 15);
			this.labStatus.Name = "labStatus";
			this.labStatus.Size = new System.Drawing.Size(0, 12);
			this.labStatus.TabIndex = 3;
			this.panelPlayControl.Controls.Add(this.btnLast);
			this.panelPlayControl.Controls.Add(this.btnStop);
			this.panelPlayControl.Controls.Add(this.btnVolume);
			this.panelPlayControl.Controls.Add(this.btnFirst);
			this.panelPlayControl.Controls.Add(this.btnPlay);
			this.panelPlayControl.Controls.Add(this.volumeCtrol);
			this.panelPlayControl.Location = new System.Drawing.Point(197, 2);
			this.panelPlayControl.Name = "panelPlayControl";
			this.panelPlayControl.Size = new System.Drawing.Size(310, 38);
			this.panelPlayControl.TabIndex = 0;
			this.btnLast.Enabled = false;
			this.btnLast.Image = (Image)componentResourceManager.GetObject("btnLast.Image");
			this.btnLast.Location = new System.Drawing.Point(176, 11);
			this.btnLast.Name = "btnLast";
			this.btnLast.Size = new System.Drawing.Size(16, 16);
			this.btnLast.SizeMode = PictureBoxSizeMode.AutoSize;
			this.btnLast.TabIndex = 2;
			this.btnLast.TabStop = false;
			this.btnLast.Click += new EventHandler(this.btnLast_Click);
			this.btnStop.Enabled = false;
			this.btnStop.Image = (Image)componentResourceManager.GetObject("btnStop.Image");
			this.btnStop.Location = new System.Drawing.Point(3, 11);
			this.btnStop.Name = "btnStop";
			this.btnStop.Size = new System.Drawing.Size(16, 16);
			this.btnStop.SizeMode = PictureBoxSizeMode.AutoSize;
			this.btnStop.TabIndex = 2;
			this.btnStop.TabStop = false;
			this.btnStop.Click += new EventHandler(this.btnStop_Click);
			this.btnVolume.Image = (Image)componentResourceManager.GetObject("btnVolume.Image");
			this.btnVolume.Location = new System.Drawing.Point(217, 11);
			this.btnVolume.Name = "btnVolume";
			this.btnVolume.Size = new System.Drawing.Size(16, 16);
			this.btnVolume.SizeMode = PictureBoxSizeMode.AutoSize;
			this.btnVolume.TabIndex = 2;
			this.btnVolume.TabStop = false;
			this.btnVolume.Click += new EventHandler(this.btnVolume_Click);
			this.btnFirst.Enabled = false;
			this.btnFirst.Image = (Image)componentResourceManager.GetObject("btnFirst.Image");
			this.btnFirst.Location = new System.Drawing.Point(44, 11);
			this.btnFirst.Name = "btnFirst";
			this.btnFirst.Size = new System.Drawing.Size(16, 16);
			this.btnFirst.SizeMode = PictureBoxSizeMode.AutoSize;
			this.btnFirst.TabIndex = 2;
			this.btnFirst.TabStop = false;
			this.btnFirst.Click += new EventHandler(this.btnFirst_Click);
			this.btnPlay.Enabled = false;
			this.btnPlay.Image = (Image)componentResourceManager.GetObject("btnPlay.Image");
			this.btnPlay.Location = new System.Drawing.Point(85, 2);
			this.btnPlay.Name = "btnPlay";
			this.btnPlay.Size = new System.Drawing.Size(66, 35);
			this.btnPlay.SizeMode = PictureBoxSizeMode.AutoSize;
			this.btnPlay.TabIndex = 2;
			this.btnPlay.TabStop = false;
			this.btnPlay.Click += new EventHandler(this.btnPlay_Click);
			this.volumeCtrol.Location = new System.Drawing.Point(237, 8);
			this.volumeCtrol.Name = "volumeCtrol";
			this.volumeCtrol.Size = new System.Drawing.Size(75, 23);
			this.volumeCtrol.TabIndex = 1;
			this.volumeCtrol.Text = "progressCtlBar2";
			this.volumeCtrol.Value = 30f;
			this.volumeCtrol.OnValueChanged += new ProgressCtlBar.ValueChangedHandle(this.volumeCtrol_OnValueChanged);
			this.btnFullScreen.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.btnFullScreen.Enabled = false;
			this.btnFullScreen.Image = (Image)componentResourceManager.GetObject("btnFullScreen.Image");
			this.btnFullScreen.Location = new System.Drawing.Point(946, 13);
			this.btnFullScreen.Name = "btnFullScreen";
			this.btnFullScreen.Size = new System.Drawing.Size(16, 16);
			this.btnFullScreen.SizeMode = PictureBoxSizeMode.AutoSize;
			this.btnFullScreen.TabIndex = 2;
			this.btnFullScreen.TabStop = false;
			this.toolTip1.SetToolTip(this.btnFullScreen, "全屏");
			this.btnFullScreen.Click += new EventHandler(this.btnFullScreen_Click);
			this.pictureBox1.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.pictureBox1.Image = (Image)componentResourceManager.GetObject("pictureBox1.Image");
			this.pictureBox1.Location = new System.Drawing.Point(972, 13);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(16, 16);
			this.pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
			this.pictureBox1.TabIndex = 2;
			this.pictureBox1.TabStop = false;
			this.webBK.Location = new System.Drawing.Point(101, 230);
			this.webBK.Name = "webBK";
			this.webBK.Size = new System.Drawing.Size(319, 255);
			this.webBK.TabIndex = 1;
			this.webBK.Visible = false;
			this.timer1.Tick += new EventHandler(this.timer1_Tick);
			this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] { this.打开本地视频ToolStripMenuItem, this.退出ToolStripMenuItem });
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(158, 48);
			this.打开本地视频ToolStripMenuItem.Name = "打开本地视频ToolStripMenuItem";
			this.打开本地视频ToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
			this.打开本地视频ToolStripMenuItem.Text = "打开本地视频...";
			this.打开本地视频ToolStripMenuItem.Click += new EventHandler(this.打开本地视频ToolStripMenuItem_Click);
			this.退出ToolStripMenuItem.Name = "退出ToolStripMenuItem";
			this.退出ToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
			this.退出ToolStripMenuItem.Text = "退出";
			this.退出ToolStripMenuItem.Click += new EventHandler(this.退出ToolStripMenuItem_Click);
			this.contextMenuStrip2.Items.AddRange(new ToolStripItem[] { this.收藏ToolStripMenuItem });
			this.contextMenuStrip2.Name = "contextMenuStrip2";
			this.contextMenuStrip2.Size = new System.Drawing.Size(101, 26);
			this.收藏ToolStripMenuItem.Name = "收藏ToolStripMenuItem";
			this.收藏ToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
			this.收藏ToolStripMenuItem.Text = "收藏";
			this.收藏ToolStripMenuItem.Click += new EventHandler(this.收藏ToolStripMenuItem_Click);
			this.contextMenuStrip3.Items.AddRange(new ToolStripItem[] { this.修改密码ToolStripMenuItem, this.退出登录ToolStripMenuItem });
			this.contextMenuStrip3.Name = "contextMenuStrip3";
			this.contextMenuStrip3.Size = new System.Drawing.Size(125, 48);
			this.修改密码ToolStripMenuItem.Name = "修改密码ToolStripMenuItem";
			this.修改密码ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
			this.修改密码ToolStripMenuItem.Text = "修改密码";
			this.修改密码ToolStripMenuItem.Click += new EventHandler(this.修改密码ToolStripMenuItem_Click);
			this.退出登录ToolStripMenuItem.Name = "退出登录ToolStripMenuItem";
			this.退出登录ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
			this.退出登录ToolStripMenuItem.Text = "退出登录";
			this.退出登录ToolStripMenuItem.Click += new EventHandler(this.退出登录ToolStripMenuItem_Click);
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(1000, 618);
			base.Controls.Add(this.panelContent);
			base.Controls.Add(this.panelTitle);
			base.FormBorderStyle = FormBorderStyle.None;
			base.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
			base.Name = "frmMain";
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "校视通";
			base.WindowState = FormWindowState.Maximized;
			base.Activated += new EventHandler(this.frmMain_Activated);
			base.FormClosing += new FormClosingEventHandler(this.frmMain_FormClosing);
			base.Load += new EventHandler(this.frmMain_Load);
			this.panelTitle.ResumeLayout(false);
			this.panelTitle.PerformLayout();
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			((ISupportInitialize)this.pictureBox3).EndInit();
			((ISupportInitialize)this.btnMsg2).EndInit();
			this.shape1.ResumeLayout(false);
			this.shape1.PerformLayout();
			((ISupportInitialize)this.btnSearch).EndInit();
			((ISupportInitialize)this.btnHome).EndInit();
			((ISupportInitialize)this.btnBack).EndInit();
			((ISupportInitialize)this.btnRefresh).EndInit();
			((ISupportInitialize)this.btnLogin2).EndInit();
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			((ISupportInitialize)this.splitContainer1).EndInit();
			this.splitContainer1.ResumeLayout(false);
			((ISupportInitialize)this.picLoading).EndInit();
			((ISupportInitialize)this.player).EndInit();
			this.panel3.ResumeLayout(false);
			((ISupportInitialize)this.categoryTree).EndInit();
			this.categoryTree.ResumeLayout(false);
			this.categoryTree.PerformLayout();
			((ISupportInitialize)this.btnCloseSearch).EndInit();
			((ISupportInitialize)this.dgvFav_His).EndInit();
			this.panel4.ResumeLayout(false);
			this.tabVideoList.ResumeLayout(false);
			this.tabHistory.ResumeLayout(false);
			this.tabFavorite.ResumeLayout(false);
			this.panelContent.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.panelPlayControl.ResumeLayout(false);
			this.panelPlayControl.PerformLayout();
			((ISupportInitialize)this.btnLast).EndInit();
			((ISupportInitialize)this.btnStop).EndInit();
			((ISupportInitialize)this.btnVolume).EndInit();
			((ISupportInitialize)this.btnFirst).EndInit();
			((ISupportInitialize)this.btnPlay).EndInit();
			((ISupportInitialize)this.btnFullScreen).EndInit();
			((ISupportInitialize)this.pictureBox1).EndInit();
			this.contextMenuStrip1.ResumeLayout(false);
			this.contextMenuStrip2.ResumeLayout(false);
			this.contextMenuStrip3.ResumeLayout(false);
			base.ResumeLayout(false);
		}

		/// <summary>
		/// Opens the app menu (open local video, exit) 50 pixels left of and 5 pixels below the
		/// label's computed screen point.
		/// </summary>
		private void labTileName_Click(object sender, EventArgs e)
		{
			Point point = this.labTileName.PointToScreen(this.labTileName.Location);
			this.contextMenuStrip1.Show(point.X - 50, point.Y + this.labTileName.Height + 5);
		}

		/// <summary>
		/// Shared by all three side tab labels; setCurrentTab tells them apart by the sender's
		/// Name.
		/// </summary>
		private void labVideoList_Click(object sender, EventArgs e)
		{
			this.setCurrentTab((Control)sender);
		}

		/// <summary>
		/// The browser is added, docked and sent to its home page only on the first visit, while
		/// its Url is still null. Later visits keep the page where the user left it. currTab must
		/// be set first because setCurrentWindow switches on it.
		/// </summary>
		private void labZJ_Click(object sender, EventArgs e)
		{
			this.currTab = 3;
			if (this.webZJ.Url == null)
			{
				this.panelContent.Controls.Add(this.webZJ);
				this.webZJ.Dock = DockStyle.Fill;
				this.webZJ.BringToFront();
				this.webZJ.Url = new System.Uri("http://exam.example:9089/");
			}
			this.setCurrentWindow(this.tabZJ.Name);
		}

		/// <summary>
		/// Loads the top level (parent "0"). If nothing arrives, it adds a single retry node tagged
		/// "99" that categoryTree_NodeClick turns into another loadTree call.
		/// </summary>
		private void loadTree()
		{
			this.loadTreeNode(this.categoryTree.Nodes, "0");
			if (this.categoryTree.Nodes.Count == 0)
			{
				this.categoryTree.Nodes.Add(new DevComponents.AdvTree.Node("加载失败，点击重新加载"));
				this.categoryTree.Nodes[0].Tag = "99";
			}
		}

		/// <summary>
		/// Fills one level of the tree and shows the wait state while the blocking request runs.
		/// The collection is cleared only when the fetch returns nodes, so a failed fetch leaves
		/// the old children, including any "待加载.." placeholder. Each node keeps the server id in
		/// Name and the type in Tag. Categories (type 1) get an "unknow" child so they can be
		/// expanded and loaded later.
		/// </summary>
		private void loadTreeNode(DevComponents.AdvTree.NodeCollection nodeCollection, string parentId)
		{
			this.setLoadTreeWaitState(true);
			List<TreeNodeInfo> nodes = this.getNodes(parentId);
			if (nodes == null || nodes.Count == 0)
			{
				this.setLoadTreeWaitState(false);
				return;
			}
			nodeCollection.Clear();
			foreach (TreeNodeInfo nodeInfo in nodes)
			{
				DevComponents.AdvTree.Node node = new DevComponents.AdvTree.Node()
				{
					Text = nodeInfo.name,
					Name = nodeInfo.id.ToString(),
					Tag = nodeInfo.type
				};
				if (nodeInfo.type == 1)
				{
					DevComponents.AdvTree.Node loadingNode = new DevComponents.AdvTree.Node()
					{
						Name = "unknow",
						Text = "待加载.."
					};
					node.Nodes.Add(loadingNode);
				}
				nodeCollection.Add(node);
				this.setLoadTreeWaitState(false);
			}
		}

		/// <summary>
		/// Opens the side panel if collapsed, then runs the server search. A null or empty list is
		/// reported as a network problem, and a first result with id 0 means no match. An existing
		/// "searchresult" header at the top is reused; otherwise the tree is cleared and a new
		/// header added with the close button shown. Results are tagged 3, and the side view
		/// switches back to the tree tab.
		/// </summary>
		private void search(string condition)
		{
			if (this.splitContainer1.Panel2Collapsed)
			{
				this.btnTreeCollapsedClick(null, null);
			}
			List<TreeNodeInfo> searchResult = this.getSearchResult(condition);
			if (searchResult == null || searchResult.Count == 0)
			{
				System.Windows.Forms.MessageBox.Show("网络异常，请重试。");
				return;
			}
			if (searchResult[0].id == 0)
			{
				System.Windows.Forms.MessageBox.Show("没有找到满足条件的视频！");
				return;
			}
			DevComponents.AdvTree.Node item = null;
			if (this.categoryTree.Nodes.Count > 0 && this.categoryTree.Nodes[0].Tag.ToString() == "searchresult")
			{
				item = this.categoryTree.Nodes[0];
			}
			else
			{
				item = new DevComponents.AdvTree.Node("查询结果");
				item.Tag = "searchresult";
				this.categoryTree.Nodes.Clear();
				this.btnCloseSearch.Visible = true;
				this.categoryTree.Nodes.Insert(0, item);
			}
			item.Nodes.Clear();
			foreach (TreeNodeInfo treeNodeInfo in searchResult)
			{
				DevComponents.AdvTree.Node node = new DevComponents.AdvTree.Node()
				{
					Text = treeNodeInfo.name,
					Name = treeNodeInfo.id.ToString(),
					Tag = 3
				};
				item.Nodes.Add(node);
			}
			item.Expand();
			this.categoryTree.Focus();
			if (this.currLeftTab != 0)
			{
				this.setCurrentTab(this.labVideoList);
			}
		}

		/// <summary>
		/// Enables or disables the seek bar and the transport buttons together; the volume control
		/// is not included.
		/// </summary>
		private void setCtlEnable(bool isEnable)
		{
			this.playProgress.Enabled = isEnable;
			this.btnFirst.Enabled = isEnable;
			this.btnLast.Enabled = isEnable;
			this.btnPlay.Enabled = isEnable;
			this.btnStop.Enabled = isEnable;
			this.btnFullScreen.Enabled = isEnable;
		}

		/// <summary>
		/// Favorites are fetched from the server each time the tab opens. DoEvents lets the cleared
		/// grid repaint before the blocking request. Each row is (id, name, video), matching
		/// favoriteData's columns id, videoname and videoid. History rebinds the grid to a fresh
		/// table from HistoryManager. A control with any other name only resets the tab colors.
		/// </summary>
		private void setCurrentTab(Control currTabCtl)
		{
			for (int i = 0; i < this.leftTabs.Length; i++)
			{
				this.leftTabs[i].FillColor = System.Drawing.Color.FromArgb(255, 32, 32, 32);
			}
			string name = currTabCtl.Name;
			if (name == "labVideoList")
			{
				this.tabVideoList.FillColor = System.Drawing.Color.FromArgb(255, 102, 106, 110);
				this.categoryTree.BringToFront();
				this.categoryTree.Visible = true;
				this.dgvFav_His.Visible = false;
				this.currLeftTab = 0;
				return;
			}
			if (name == "labFavorite")
			{
				this.tabFavorite.FillColor = System.Drawing.Color.FromArgb(255, 102, 106, 110);
				this.dgvFav_His.Visible = true;
				this.categoryTree.Visible = false;
				this.dgvFav_His.BringToFront();
				this.dgvFav_His.Dock = DockStyle.Fill;
				this.currLeftTab = 1;
				this.favoriteData.Rows.Clear();
				System.Windows.Forms.Application.DoEvents();
				try
				{
					FavoriteList favoriteList = Json.Parse<FavoriteList>(InternetHelper.PostInfo("http://media.example:8002/api/collect/list.ashx", "user=" + GlobalVar.CurrentUserId));
					if (favoriteList.list != null)
					{
						foreach (TreeNodeInfo treeNodeInfo in favoriteList.list)
						{
							this.favoriteData.Rows.Add(new object[] { treeNodeInfo.id, treeNodeInfo.name, treeNodeInfo.video });
						}
					}
				}
				catch (Exception)
				{
					System.Windows.Forms.MessageBox.Show("网络请求异常");
				}
				this.dgvFav_His.DataSource = this.favoriteData;
				return;
			}
			if (name != "labHistory")
			{
				return;
			}
			this.tabHistory.FillColor = System.Drawing.Color.FromArgb(255, 102, 106, 110);
			this.dgvFav_His.Visible = true;
			this.categoryTree.Visible = false;
			this.dgvFav_His.BringToFront();
			this.dgvFav_His.Dock = DockStyle.Fill;
			this.currLeftTab = 2;
			lock (this.dgvFav_His)
			{
				this.dgvFav_His.DataSource = this.history.ToTable();
			}
		}

		/// <summary>
		/// Shows the content for currTab and hides the rest. The player tab shows webVideo for
		/// Three and the search box plus control bar for Native. Each page tab shows its own
		/// browser with refresh and back buttons. The top tab whose Name equals currCtlName is then
		/// highlighted.
		/// </summary>
		private void setCurrentWindow(string currCtlName)
		{
			switch (this.currTab)
			{
				case 0:
				{
					this.webVideo.Visible = (this.currentVedioType == MediaType.Three);
					this.shape1.Visible = (this.currentVedioType == MediaType.Native);
					this.splitContainer1.Visible = true;
					this.panel1.Visible = (this.currentVedioType == MediaType.Native);
					this.webZX.Visible = false;
					this.webBK.Visible = false;
					this.webZJ.Visible = false;
					this.webWK.Visible = false;
					this.btnRefresh.Visible = false;
					this.btnBack.Visible = false;
					this.categoryTree.Visible = true;
					this.panel3.Visible = true;
					break;
				}
				case 1:
				{
					this.webVideo.Visible = false;
					this.shape1.Visible = false;
					this.splitContainer1.Visible = false;
					this.panel1.Visible = false;
					this.webZX.Visible = true;
					this.categoryTree.Visible = false;
					this.webBK.Visible = false;
					this.webZJ.Visible = false;
					this.webWK.Visible = false;
					this.webZX.BringToFront();
					this.btnRefresh.Visible = true;
					this.btnBack.Visible = true;
					this.panel3.Visible = false;
					break;
				}
				case 2:
				{
					this.webVideo.Visible = false;
					this.shape1.Visible = false;
					this.splitContainer1.Visible = false;
					this.panel1.Visible = false;
					this.webZX.Visible = false;
					this.webBK.Visible = true;
					this.webZJ.Visible = false;
					this.webWK.Visible = false;
					this.categoryTree.Visible = false;
					this.webBK.BringToFront();
					this.btnRefresh.Visible = true;
					this.btnBack.Visible = true;
					this.panel3.Visible = false;
					break;
				}
				case 3:
				{
					this.webVideo.Visible = false;
					this.shape1.Visible = false;
					this.splitContainer1.Visible = false;
					this.panel1.Visible = false;
					this.webZX.Visible = false;
					this.webZJ.Visible = true;
					this.webWK.Visible = false;
					this.categoryTree.Visible = false;
					this.webBK.Visible = false;
					this.webZJ.BringToFront();
					this.btnRefresh.Visible = true;
					this.btnBack.Visible = true;
					this.panel3.Visible = false;
					break;
				}
				case 4:
				{
					this.webVideo.Visible = false;
					this.shape1.Visible = false;
					this.splitContainer1.Visible = false;
					this.panel1.Visible = false;
					this.webZX.Visible = false;
					this.webBK.Visible = false;
					this.webZJ.Visible = false;
					this.webWK.Visible = true;
					this.categoryTree.Visible = false;
					this.webWK.BringToFront();
					this.btnRefresh.Visible = true;
					this.btnBack.Visible = true;
					this.panel3.Visible = false;
					break;
				}
			}
			// webBK is placed by the designer at a fixed size and position; it is docked to fill
			// the content area only while nothing is playing.
			if (!this.isPlay)
			{
				this.webBK.Dock = DockStyle.Fill;
			}
			for (int i = 0; i < this.topTabs.Length; i++)
			{
				if (this.topTabs[i].Name == currCtlName)
				{
					this.topTabs[i].BackColor = System.Drawing.Color.FromArgb(255, 102, 106, 110);
				}
				else
				{
					this.topTabs[i].BackColor = System.Drawing.Color.FromArgb(255, 51, 51, 51);
				}
			}
		}

		private void setLabLoadingVisibile(bool isVisibile)
		{
			this.labLoading.Visible = isVisibile;
			if (isVisibile)
			{
				this.labLoading.BringToFront();
			}
		}

		/// <summary>
		/// Sets the wait cursor on the form, tree and player. The loading label is changed through
		/// BeginInvoke, so it updates when the message loop runs rather than during the blocking
		/// request.
		/// </summary>
		private void setLoadTreeWaitState(bool isWait)
		{
			this.UseWaitCursor = isWait;
			this.categoryTree.UseWaitCursor = isWait;
			this.player.UseWaitCursor = isWait;
			this.labLoading.BeginInvoke(new frmMain.setCtlProperty(this.setLabLoadingVisibile), new object[] { isWait });
		}

		/// <summary>
		/// Reads the title from the raw reply by string offsets instead of JSON parsing. A reply
		/// containing type":0 past index 0 keeps the default title. Otherwise the text starts 10
		/// characters after "message", and the last 4 characters of the reply are dropped. E.g.
		/// with length 30 and "message" at 12, start is 22 and 30-4-22 = 4 characters are taken.
		/// Blank results and any exception fall back to the default, and the trailing spaces are
		/// always appended.
		/// </summary>
		private void setTitle()
		{
			try
			{
				string str = InternetHelper.PostInfo("http://media.example:8002/api/user/group.ashx", "user=" + GlobalVar.CurrentUserId);
				if (str.IndexOf("type\":0") > 0)
				{
					this.labTileName.Text = "校视通   ";
				}
				else
				{
					int start = str.IndexOf("message") + 10;
					this.labTileName.Text = str.Substring(start, str.Length - 4 - start) + "   ";
					if (this.labTileName.Text.Trim() == "")
					{
						this.labTileName.Text = "校视通   ";
					}
				}
			}
			catch (Exception)
			{
				this.labTileName.Text = "校视通   ";
			}
		}

		/// <summary>
		/// Paints the 1-pixel divider with a gradient from near-opaque black at the top-left to
		/// translucent grey at the bottom-right.
		/// </summary>
		private void splitLine_Paint(object sender, PaintEventArgs e)
		{
			LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new System.Drawing.Point(0, 0), new System.Drawing.Point(this.splitLine.Width, this.splitLine.Height), System.Drawing.Color.FromArgb(230, 0, 0, 0), System.Drawing.Color.FromArgb(150, 150, 150, 150));
			e.Graphics.FillRectangle(linearGradientBrush, e.ClipRectangle);
			linearGradientBrush.Dispose();
		}

		/// <summary>
		/// Sets isPlay to false before calling btnPlay_Click so the toggle always takes its play
		/// branch and starts timer1. The error queue is cleared and isCaching re-armed, so only
		/// errors for this media reach the missing-media check.
		/// </summary>
		private void startPlayNativeVideo(string url)
		{
			this.picLoading.Visible = true;
			this.currentVedioType = MediaType.Native;
			this.changeFace(true);
			this.isPlay = false;
			this.player.URL = url;
			this.playStartTime = System.DateTime.Now;
			this.player.Error.clearErrorQueue();
			this.isCaching = true;
			this.btnPlay_Click(null, null);
			this.setCtlEnable(true);
		}

		/// <summary>
		/// A native video still playing is stopped first, so its audio does not continue behind the
		/// web video.
		/// </summary>
		private void startPlayThreeVideo(string url)
		{
			this.currentVedioType = MediaType.Three;
			if (this.isPlay)
			{
				this.btnStop_Click(null, null);
			}
			this.changeFace(false);
			this.webVideo.Url = new System.Uri(url);
		}

		private void tabBFQ_Click(object sender, EventArgs e)
		{
			this.currTab = 0;
			this.setCurrentWindow(this.tabBFQ.Name);
		}

		/// <summary>
		/// Same lazy first-visit setup as labZJ_Click. webBK is already in panelContent from the
		/// designer, and adding it again moves it to the end of the collection.
		/// </summary>
		private void tabBK_Click(object sender, EventArgs e)
		{
			this.currTab = 2;
			if (this.webBK.Url == null)
			{
				this.panelContent.Controls.Add(this.webBK);
				this.webBK.Dock = DockStyle.Fill;
				this.webBK.BringToFront();
				this.webBK.Url = new System.Uri("http://media.example:8002/page/course.html");
			}
			this.setCurrentWindow(this.tabBK.Name);
		}

		private void tabWK_Click(object sender, EventArgs e)
		{
			this.currTab = 4;
			if (this.webWK.Url == null)
			{
				this.panelContent.Controls.Add(this.webWK);
				this.webWK.Dock = DockStyle.Fill;
				this.webWK.BringToFront();
				this.webWK.Url = new System.Uri("http://media.example:8002/page/library.html");
			}
			this.setCurrentWindow(this.tabWK.Name);
		}

		private void tabZX_Click(object sender, EventArgs e)
		{
			this.currTab = 1;
			if (this.webZX.Url == null)
			{
				this.panelContent.Controls.Add(this.webZX);
				this.webZX.Dock = DockStyle.Fill;
				this.webZX.BringToFront();
				this.webZX.Url = new System.Uri("http://media.example:8002/page/news.html");
			}
			this.setCurrentWindow(this.tabZX.Name);
		}

		/// <summary>
		/// Thread body for the version check; any exception is swallowed so it never ends the
		/// process from a worker thread.
		/// </summary>
		private void task()
		{
			try
			{
				this.checkNewVer();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Skips ticks until the item reports a duration of at least 0.01 seconds, which also
		/// avoids dividing by zero. The progress is the percent played; e.g. 30 of 120 seconds
		/// gives 25. For streamed media below 100% buffered, the status shows the buffer percentage
		/// and the loading picture stays up; otherwise it shows the media name.
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e)
		{
			if (this.player.Ctlcontrols.currentItem == null || this.player.Ctlcontrols.currentItem.duration < 0.01)
			{
				return;
			}
			this.playProgress.Value = (int)(100.0 * this.player.Ctlcontrols.currentPosition / this.player.Ctlcontrols.currentItem.duration);
			this.isCaching = false;
			this.labTime.Text = this.player.Ctlcontrols.currentPositionString + "/" + this.player.currentMedia.durationString;
			if (this.player.network.bufferingProgress < 100 && !this.isLocalVideo)
			{
				this.labStatus.Text = "正在缓冲,已完成 " + this.player.network.bufferingProgress.ToString() + "%";
				this.picLoading.Visible = true;
				return;
			}
			this.labStatus.Text = this.playingMediaName;
			this.picLoading.Visible = false;
		}

		private void txtSearch_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return && this.txtSearch.Text.Trim() != "")
			{
				this.search(this.txtSearch.Text);
			}
		}

		/// <summary>
		/// Maps the control's fraction to the player's 0-100 volume; e.g. 0.3 becomes 30.
		/// </summary>
		private void volumeCtrol_OnValueChanged(object sender, float percent)
		{
			this.player.settings.volume = (int)(percent * 100f);
		}

		private void 修改密码ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			frmUpdatePwd _frmUpdatePwd = new frmUpdatePwd();
			_frmUpdatePwd.ShowDialog();
			_frmUpdatePwd.Dispose();
		}

		/// <summary>
		/// A local file switches to the player tab if needed and is marked local so no buffering
		/// status is shown.
		/// </summary>
		private void 打开本地视频ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Filter = "*.wmv|*.wmv|*.mpeg|*.mpeg|*.avi|*.avi|全部文件|*.*";
			if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				if (this.currTab != 0)
				{
					this.currTab = 0;
					this.setCurrentWindow(this.tabBFQ.Name);
				}
				this.isLocalVideo = true;
				this.startPlayNativeVideo(openFileDialog.FileName);
			}
		}

		/// <summary>
		/// Adds the selected tree node's id to the user's favorites. An anonymous user is offered a
		/// login and the call returns if it is declined or fails. An empty reply means the add
		/// failed.
		/// </summary>
		private void 收藏ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty(GlobalVar.CurrentUserId) || GlobalVar.CurrentUserId == "0")
			{
				if (System.Windows.Forms.MessageBox.Show("收藏信息需要先登录服务器，是否现在登录?", "登录提示", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
				{
					frmLogin _frmLogin = new frmLogin();
					_frmLogin.ShowDialog();
					_frmLogin.Dispose();
					this.dispCurrUser();
					if (GlobalVar.CurrentUserId == "" || GlobalVar.CurrentUserId == "0")
					{
						return;
					}
				}
				else
				{
					return;
				}
			}
			if (InternetHelper.PostInfo("http://media.example:8002/api/collect/add.ashx", "user=" + GlobalVar.CurrentUserId + "&id=" + this.categoryTree.SelectedNode.Name) == "")
			{
				System.Windows.Forms.MessageBox.Show("收藏失败");
			}
		}

		private void 退出ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Clears the session, then requires a new login. Closing the dialog without logging in
		/// exits the application.
		/// </summary>
		private void 退出登录ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (!string.IsNullOrEmpty(GlobalVar.CurrentUserId) && GlobalVar.CurrentUserId != "0")
			{
				GlobalVar.CurrentUserId = "0";
				GlobalVar.CurrentUserName = "";
				this.labUserName.Text = "";
				this.btnLogin2.Image = Resources.icon_用户;
			}
			frmLogin _frmLogin = new frmLogin();
			_frmLogin.ShowDialog();
			_frmLogin.Dispose();
			if (string.IsNullOrEmpty(GlobalVar.CurrentUserId) || GlobalVar.CurrentUserId == "0")
			{
				System.Windows.Forms.Application.Exit();
			}
			this.dispCurrUser();
		}

		/// <summary>
		/// Signature used with BeginInvoke in setLoadTreeWaitState to set the loading label's
		/// visibility on the UI thread.
		/// </summary>
		private delegate void setCtlProperty(bool isVisibile);
	}
}

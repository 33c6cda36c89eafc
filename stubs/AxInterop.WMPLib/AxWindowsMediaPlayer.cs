// Stand-in for the Windows Media Player ActiveX control (AxInterop.WMPLib.dll). Windows Media Player
// is a Windows renderer: this control decodes nothing. It keeps the URL and the play state, runs the
// position while playing over a fixed stand-in length of 60 seconds for every media, raises the
// player's events (PlayStateChange 9 opening a media, 3 playing, 2 paused, 1 stopped, 8 then 9 at the
// end; StatusChange; PositionChange on a seek), queues error -1072885353 when asked to play a local
// file that does not exist, and draws the media's name and position. Only the members that frmMain
// calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace AxWMPLib
{
    public class _WMPOCXEvents_PlayStateChangeEvent
    {
        public int newState;

        public _WMPOCXEvents_PlayStateChangeEvent(int newState)
        {
            this.newState = newState;
        }
    }

    public delegate void _WMPOCXEvents_PlayStateChangeEventHandler(object sender, _WMPOCXEvents_PlayStateChangeEvent e);

    public class _WMPOCXEvents_PositionChangeEvent
    {
        public double oldPosition;
        public double newPosition;

        public _WMPOCXEvents_PositionChangeEvent(double oldPosition, double newPosition)
        {
            this.oldPosition = oldPosition;
            this.newPosition = newPosition;
        }
    }

    public delegate void _WMPOCXEvents_PositionChangeEventHandler(object sender, _WMPOCXEvents_PositionChangeEvent e);

    public class Media
    {
        public string name { get; internal set; }
        public double duration { get; internal set; }

        public string durationString
        {
            get { return AxWindowsMediaPlayer.TimeString(duration); }
        }
    }

    public class Settings
    {
        public int volume { get; set; }
    }

    public class Network
    {
        /// <summary>
        /// Always 100 in this stub, so every media reads as fully buffered. The real Windows Media
        /// Player control reports the actual buffering progress of a network stream, from 0 to 100.
        /// </summary>
        public int bufferingProgress
        {
            get { return 100; }
        }
    }

    public class ErrorItem
    {
        public int errorCode { get; internal set; }
        public string errorDescription { get; internal set; }
        public string errorContext { get; internal set; }
    }

    public class ErrorQueue
    {
        internal List<ErrorItem> items = new List<ErrorItem>();

        public int errorCount
        {
            get { return items.Count; }
        }

        public ErrorItem this[int index]
        {
            get { return items[index]; }
        }

        public void clearErrorQueue()
        {
            items.Clear();
        }
    }

    public class PlayerControls
    {
        private AxWindowsMediaPlayer player;

        internal PlayerControls(AxWindowsMediaPlayer player)
        {
            this.player = player;
        }

        public Media currentItem
        {
            get { return player.currentMedia; }
        }

        public double currentPosition
        {
            get { return player.position; }
            set { player.Seek(value); }
        }

        public string currentPositionString
        {
            get { return AxWindowsMediaPlayer.TimeString(player.position); }
        }

        public void play()
        {
            player.Play();
        }

        public void pause()
        {
            if (player.playState == 3)
            {
                player.SetState(2, "已暂停");
            }
        }

        public void stop()
        {
            player.position = 0;
            player.SetState(1, "已停止");
        }
    }

    public class AxWindowsMediaPlayer : Control, ISupportInitialize
    {
        /// <summary>
        /// The stand-in length of every media, in seconds.
        /// </summary>
        public const double Length = 60;

        internal double position;
        internal int playState = 1;
        private string url = "";
        private DateTime lastTick;
        private Timer clock = new Timer();
        private Form screen;

        public AxWindowsMediaPlayer()
        {
            Ctlcontrols = new PlayerControls(this);
            settings = new Settings { volume = 50 };
            network = new Network();
            Error = new ErrorQueue();
            status = "";
            BackColor = Color.Black;
            ForeColor = Color.White;
            DoubleBuffered = true;
            clock.Interval = 200;
            clock.Tick += clock_Tick;
        }

        public event _WMPOCXEvents_PlayStateChangeEventHandler PlayStateChange;
        public event EventHandler StatusChange;
        public event _WMPOCXEvents_PositionChangeEventHandler PositionChange;

        /// <summary>
        /// A plain property in this stub, so a saved state assigned here changes nothing. In a real
        /// AxHost control, OcxState carries persisted state that is applied to the ActiveX control.
        /// </summary>
        public AxHost.State OcxState { get; set; }
        public PlayerControls Ctlcontrols { get; private set; }
        public Settings settings { get; private set; }
        public Network network { get; private set; }
        public ErrorQueue Error { get; private set; }
        public string status { get; private set; }
        public bool stretchToFit { get; set; }

        public string URL
        {
            get { return url; }
            // Setting the URL here only stops the clock and resets the position and state, and
            // playback waits for Ctlcontrols.play. The real control has settings.autoStart true by
            // default, so it starts opening and playing the new media as soon as the URL is set.
            set
            {
                clock.Stop();
                url = value ?? "";
                position = 0;
                playState = 1;
                redraw();
            }
        }

        public Media currentMedia
        {
            get
            {
                if (url == "")
                {
                    return null;
                }
                return new Media { name = Path.GetFileNameWithoutExtension(url.Replace('\\', '/')), duration = Length };
            }
        }

        public bool fullScreen
        {
            get { return screen != null; }
            set
            {
                if (value == fullScreen)
                {
                    return;
                }
                if (value)
                {
                    screen = new Form { FormBorderStyle = FormBorderStyle.None, WindowState = FormWindowState.Maximized, BackColor = Color.Black, ForeColor = Color.White, KeyPreview = true };
                    screen.Paint += (s, e) => draw(e.Graphics, screen.ClientRectangle);
                    screen.KeyDown += (s, e) => fullScreen = e.KeyCode != Keys.Escape;
                    screen.DoubleClick += (s, e) => fullScreen = false;
                    screen.Show();
                }
                else
                {
                    Form old = screen;
                    screen = null;
                    old.Close();
                }
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        internal static string TimeString(double seconds)
        {
            int whole = (int)seconds;
            return (whole / 60).ToString("00") + ":" + (whole % 60).ToString("00");
        }

        internal void Play()
        {
            if (url == "" || playState == 3)
            {
                return;
            }
            if (!url.Contains("://") && !File.Exists(url))
            {
                Error.items.Add(new ErrorItem { errorCode = -1072885353, errorDescription = "找不到指定的文件。", errorContext = url });
                OnStatusChange();
                return;
            }
            if (playState == 1)
            {
                OnPlayStateChange(9);
            }
            lastTick = DateTime.Now;
            SetState(3, "正在播放");
        }

        internal void Seek(double value)
        {
            double old = position;
            position = Math.Max(0, Math.Min(Length, value));
            if (PositionChange != null)
            {
                PositionChange(this, new _WMPOCXEvents_PositionChangeEvent(old, position));
            }
            redraw();
        }

        internal void SetState(int state, string text)
        {
            playState = state;
            status = text;
            if (state == 3)
            {
                clock.Start();
            }
            else
            {
                clock.Stop();
            }
            redraw();
            OnPlayStateChange(state);
            OnStatusChange();
        }

        private void clock_Tick(object sender, EventArgs e)
        {
            DateTime now = DateTime.Now;
            position += (now - lastTick).TotalSeconds;
            lastTick = now;
            if (position >= Length)
            {
                position = 0;
                playState = 1;
                status = "已停止";
                clock.Stop();
                OnPlayStateChange(8);
                OnPlayStateChange(9);
                OnStatusChange();
            }
            redraw();
        }

        private void OnPlayStateChange(int state)
        {
            if (PlayStateChange != null)
            {
                PlayStateChange(this, new _WMPOCXEvents_PlayStateChangeEvent(state));
            }
        }

        private void OnStatusChange()
        {
            if (StatusChange != null)
            {
                StatusChange(this, EventArgs.Empty);
            }
        }

        private void redraw()
        {
            Invalidate();
            if (screen != null)
            {
                screen.Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            draw(e.Graphics, ClientRectangle);
        }

        private void draw(Graphics g, Rectangle bounds)
        {
            Media media = currentMedia;
            string text = media == null ? "" : media.name + "\r\n" + TimeString(position) + " / " + media.durationString + "\r\n" + status;
            TextRenderer.DrawText(g, text, Font, bounds, Color.White, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}

/*
 * Runs the scan on a worker thread and shows the result. The scan button starts a ScanThread with
 * fresh events, progress comes back through updateProgressDelegate invoked on the UI thread, and a
 * 100 ms timer polls finishedEvent. When the event is set, the timer writes the report to a fixed
 * file in the user's documents folder, loads that file into the browser and resets the event so
 * later ticks do nothing. The save button copies the last report to a file the user picks.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace AccessScanner
{
    public delegate void UpdateProgressCallback(String step, int progress);

    public partial class MainForm : Form
    {
        private ScanThread worker;
        private Thread workerThread;
        private ManualResetEvent stopEvent;
        private ManualResetEvent finishedEvent;
        public UpdateProgressCallback updateProgressDelegate;

        public MainForm()
        {
            InitializeComponent();

            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Enabled = true;
            timer.Interval = 100;
            timer.Tick += new EventHandler(this.TimerEvent);
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            webBrowser.AllowWebBrowserDrop = false;
        }

        /// <summary>
        /// Called through Invoke from the worker, so it runs on the UI thread; a null step leaves
        /// the status text unchanged. progress must lie within the bar's range, which is 0 to 100
        /// by default.
        /// </summary>
        private void UpdateProgress(String step, int progress)
        {
            if (step != null)
                statusLabel.Text = step;
            scanProgress.Value = progress;
        }

        private void TimerEvent(Object sender, EventArgs e)
        {
            // WaitOne with a zero timeout only tests the event, so the UI thread never blocks
            // here.
            if ((finishedEvent != null) && (finishedEvent.WaitOne(0, true)))
            {
                if (!worker.scanner.SaveReport(
                    Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\AccessScanner-Report.html",
                    hideUninterestingCheckBox.Checked,
                    hideSystemAccountsCheckBox.Checked,
                    true))
                    statusLabel.Text = "Error: Cannot write the report";
                webBrowser.Url = new System.Uri(
                    Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\AccessScanner-Report.html");
                finishedEvent.Reset();
            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (workerThread != null)
                workerThread.Abort();
        }

        private void scanButton_Click(object sender, EventArgs e)
        {
            if (workerThread != null)
                workerThread.Abort();
            // New events are created for each scan, so an earlier worker that is still running
            // only signals its own event, which is no longer polled.
            finishedEvent = new ManualResetEvent(false);
            stopEvent = new ManualResetEvent(false);
            finishedEvent.Reset();
            stopEvent.Reset();
            updateProgressDelegate = new UpdateProgressCallback(UpdateProgress);
            worker = new ScanThread(this, stopEvent, finishedEvent, scanFolderTextBox.Text, scanOwnersCheckBox.Checked);
            workerThread = new Thread(worker.Run);
            workerThread.Start();
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            // There is nothing to save before the first scan; ReSaveReport also returns false
            // until the timer has written a report once.
            if (worker == null)
                return;
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.AddExtension = true;
            sfd.DefaultExt = "html";
            sfd.Filter = "HTML file (*.html)|*.html|All files (*.*)|*.*";
            sfd.FilterIndex = 0;
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                if (!worker.scanner.ReSaveReport(sfd.FileName))
                    statusLabel.Text = "Error: Cannot write the report";
            }
        }
        public class DirectoryData
        {
            public String text;
            public int count;

            public DirectoryData()
            {
                text = "";
                count = 0;
            }

            public DirectoryData(int c, String t)
            {
                count = c;
                text = t;
            }
        }
    }
}

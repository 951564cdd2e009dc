/*
 * Prints queued files one at a time on a background thread, and uses two named system events to
 * coordinate archive mode and print completion across processes. startArchivePrint signals archive
 * mode and starts the worker once, and insertAndStartQueueElements fills the queue. For each file,
 * the worker prints it through the shell, waits until setPrintJobfinished signals that the job is
 * done, and then posts AnlagenChangedEvent to the captured context. The handler refreshes the main
 * form and calls stopArchivePrint once neither recording mode is active.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace ZallaZa
{
    class DragDropPrint
    {
        /// <summary>
        /// Named events are visible machine-wide, so separate instances can see archive mode and
        /// job completion.
        /// </summary>
        const string SIGNALARCHIVMODE = "ZallaZa_ArchiveMode";
        static EventWaitHandle evntArchivePrintMode = null;
        const string SIGNALPRINTJOBFINISHED = "ZallaZa_PrintJobFinished";
        static EventWaitHandle evnPrintJobFinished = null;

        public delegate void ChangedEvent();
        public static event ChangedEvent AnlagenChangedEvent;
        static SynchronizationContext sc;

        static Thread _thread = null;

        static Queue myPrintFileQueue = null;

        public static bool bAufnahmeModusManual = false;

        public static bool bAufnahmeModusAuto()
        {
            // Automatic recording counts as active only while files are still waiting in the
            // queue.
            return myPrintFileQueue != null && myPrintFileQueue.Count > 0;
        }

        private static void _worker()
        {
            while (true)
            {
                var bPrintSuccess = true;
                // With an empty queue bPrintSuccess stays true, so the worker still blocks in
                // waitOnPrintJobFinished until some caller sets the event.
                if (myPrintFileQueue != null && myPrintFileQueue.Count > 0)
                    if(bPrinterExists(FormMain.PrinterName))
                        bPrintSuccess = PrintDocument((string)myPrintFileQueue.Dequeue(), FormMain.PrinterName);
                    else
                    {
                        // A missing printer drops every queued file and skips the wait, so the
                        // loop only sleeps and checks again.
                        bPrintSuccess = false;
                        myPrintFileQueue.Clear();
                        MessageBox.Show(global::ZallaZa.Program.MainWindowHandle, string.Format(Resource.DVN487020, FormMain.PrinterName), Resource.IDS_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                if (bPrintSuccess)
                    waitOnPrintJobFinished();
                // Every pass posts the event to the captured context, so handlers run on that
                // thread rather than on the worker.
                if (sc != null)
                    sc.Post(e => { if (AnlagenChangedEvent != null) AnlagenChangedEvent.Invoke(); }, null);
                Thread.Sleep(1000);
            }
        }

        public static bool isArchivePrintActive()
        {
            EventWaitHandle evntObj = null;
            var bActive = false;
            if(EventWaitHandle.TryOpenExisting(SIGNALARCHIVMODE, out evntObj))
            {
                // WaitOne(0) tests the signaled state without blocking; if no process holds the
                // event, the result stays false.
                bActive = evntObj.WaitOne(0);
                evntObj.Close();
                evntObj.Dispose();
            }
            return bActive;
        }

        public static void insertAndStartQueueElements(string[] FileElements)
        {
            if(startArchivePrint())
            {
                // The first batch creates a synchronized queue because the worker dequeues from
                // another thread; later batches are appended.
                if (myPrintFileQueue == null)
                    myPrintFileQueue = Queue.Synchronized(new Queue(FileElements));
                else
                    foreach (string FileElement in FileElements)
                        myPrintFileQueue.Enqueue(FileElement);
                // Setting the event wakes a worker that is waiting in waitOnPrintJobFinished, so
                // new files start without a finished job.
                if (evnPrintJobFinished != null)
                    evnPrintJobFinished.Set();
            }
        }

        public static bool startArchivePrint()
        {
            // No handle here but a signaled named event means archive mode was started elsewhere,
            // so this call refuses.
            if (evntArchivePrintMode == null && isArchivePrintActive())
            {
                MessageBox.Show(global::ZallaZa.Program.MainWindowHandle, string.Format(Resource.DVN487030, Resource.IDS_TITLE), Resource.IDS_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            // Manual reset keeps the event signaled until stopArchivePrint resets it, which
            // isArchivePrintActive tests.
            if (evntArchivePrintMode == null)
                evntArchivePrintMode = new EventWaitHandle(true, EventResetMode.ManualReset, SIGNALARCHIVMODE);
            else
                evntArchivePrintMode.Set();

            // Setup happens once per start/stop cycle; the captured context belongs to the calling
            // thread, where the handler's form calls then run.
            if (_thread == null)
            {
                _thread = new Thread(_worker);
                _thread.Start();
                AnlagenChangedEvent += DragDropPrint_AnlagenChangedEvent;
                sc = SynchronizationContext.Current;
            }
            return true;
        }

        static void DragDropPrint_AnlagenChangedEvent()
        {
            FormMain.me.btnAnlagenAktuallisieren_Click(null, null);
            if (!DragDropPrint.bAufnahmeModusAuto() && !DragDropPrint.bAufnahmeModusManual)
            {
                DragDropPrint.stopArchivePrint();
                FormMain.me.setRecordBlinker();
            }
        }

        public static void waitOnPrintJobFinished(int msWait = -1)
        {
            // The first call opens or creates the event; later calls reset it first, so only a new
            // Set releases the wait. msWait -1 waits without limit.
            if(evnPrintJobFinished == null)
            {
                if (!EventWaitHandle.TryOpenExisting(SIGNALPRINTJOBFINISHED, out evnPrintJobFinished))
                    evnPrintJobFinished = new EventWaitHandle(false, EventResetMode.ManualReset, SIGNALPRINTJOBFINISHED);
            }
            else
                evnPrintJobFinished.Reset();
            evnPrintJobFinished.WaitOne(msWait);
        }

        public static void setPrintJobfinished()
        {
            EventWaitHandle evntObj = null;
            // Does nothing when no process has created the event; the local handle is closed after
            // signaling.
            if (EventWaitHandle.TryOpenExisting(SIGNALPRINTJOBFINISHED, out evntObj))
            {
                evntObj.Set();
                evntObj.Close();
            }
        }

        public static void stopArchivePrint(bool bForceStop = false)
        {
            // Unless forced, this returns while manual mode or queued files keep archive mode in
            // use.
            if (!bForceStop && (bAufnahmeModusManual || bAufnahmeModusAuto())) return;
            if (_thread != null)
            {
                _thread.Abort();
                _thread = null;
            }
            if (evntArchivePrintMode != null)
            {
                // Resetting before closing makes other instances still holding the event see
                // archive mode as inactive.
                evntArchivePrintMode.Reset();
                evntArchivePrintMode.Close();
                evntArchivePrintMode.Dispose();
                evntArchivePrintMode = null;
            }
            AnlagenChangedEvent -= DragDropPrint_AnlagenChangedEvent;
            if (myPrintFileQueue != null) myPrintFileQueue.Clear();
            bAufnahmeModusManual = false;
        }

       public static bool bPrinterExists(string PrinterName = "IxmeZa Fax")
        {
            var bPrinterFound = false;
            // The match against installed printer names is exact and case-sensitive.
            foreach (string Printer in PrinterSettings.InstalledPrinters)
                if (PrinterName.Equals(Printer))
                {
                    bPrinterFound = true;
                    break;
                }
            return bPrinterFound;
        }

        public static bool PrintDocument(string documentFileName, string PrinterName = "IxmeZa Fax")
        {
            var bSuccess = true;

            if (!bPrinterExists(PrinterName))
            {
                bSuccess = false;
                MessageBox.Show(global::ZallaZa.Program.MainWindowHandle, string.Format(Resource.DVN487020, PrinterName), Resource.IDS_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                FileInfo fileInfo = new FileInfo(documentFileName);
                if (!fileInfo.Exists)
                {
                    bSuccess = false;
                    MessageBox.Show(global::ZallaZa.Program.MainWindowHandle, string.Format(Resource.DVN487021, fileInfo.Name, fileInfo.Extension), Resource.IDS_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return bSuccess;
                }
                try
                {
                    Process printProcess = new Process();
                    // PrintTo hands the quoted printer name to the application registered for the
                    // file type; success only means that process started.
                    printProcess.StartInfo.FileName = documentFileName;
                    printProcess.StartInfo.UseShellExecute = true;
                    printProcess.StartInfo.Verb = "PrintTo";
                    printProcess.StartInfo.Arguments = "\"" + PrinterName + "\"";
                    printProcess.Start();
                }
                catch (Exception ex)
                {
                    bSuccess = false;
                    MessageBox.Show(global::ZallaZa.Program.MainWindowHandle, string.Format(Resource.DVN487022, fileInfo.Name, fileInfo.Extension, ex.Message), Resource.IDS_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            return bSuccess;
        }
    }
}

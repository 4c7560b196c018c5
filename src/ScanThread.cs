/*
 * Wraps a Scanner so that its Scan can serve as a thread body, and passes the three caught
 * exception kinds to the form's status line through Invoke.
 */
using System;
using System.Threading;

namespace AccessScanner
{
    class ScanThread
    {
        private ManualResetEvent stopEvent;
        private ManualResetEvent finishedEvent;
        private MainForm parentForm;
        public Scanner scanner;

        public ScanThread(MainForm f, ManualResetEvent se, ManualResetEvent fe, String folderName, bool scanOwner)
        {
            parentForm = f;
            stopEvent = se;
            finishedEvent = fe;
            scanner = new Scanner(folderName, scanOwner, parentForm, finishedEvent);
        }

        public void Run()
        {
            try
            {
                scanner.Scan();
            }
            catch (ArgumentException e)
            {
                parentForm.Invoke(parentForm.updateProgressDelegate, "Error: " + e.Message, 0);
            }
            catch (System.IO.DirectoryNotFoundException e)
            {
                parentForm.Invoke(parentForm.updateProgressDelegate, "Error: " + e.Message, 0);
            }
            catch (InvalidOperationException e)
            {
                parentForm.Invoke(parentForm.updateProgressDelegate, "Error: Cannot find directory (" + e.Message + ")", 0);
            }
            // Reached after a normal return or any of the caught exceptions, and lets the form's
            // timer write the report. After a caught error, root is still null and the report says
            // the list is empty.
            finishedEvent.Set();
        }
    }
}

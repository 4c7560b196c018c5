/*
 * Builds a DirectoryEntry tree for one folder and renders it as an HTML report. Scan walks the
 * folders depth first, reads each folder's access rules and, if asked, its owner, and reports
 * progress to the form through Invoke. SaveReport must come after Scan: it computes the tree's
 * counts, writes the whole page into a memory stream and copies the page to a file. ReSaveReport
 * copies the same stream to any other file. Without a parent form, every progress call is skipped.
 */
using System;
using System.Threading;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Web;

namespace AccessScanner
{
    class Scanner
    {
        String folder;
        DirectoryEntry root;
        bool scanOwner;
        MainForm parentForm;
        ManualResetEvent finishedEvent;
        MemoryStream ms;
        TextWriter mw;

        public Scanner(String folderName, bool so)
        {
            folder = folderName;
            scanOwner = so;
        }

        public Scanner(String folderName, bool so, MainForm pf, ManualResetEvent fe)
        {
            folder = folderName;
            scanOwner = so;
            parentForm = pf;
            finishedEvent = fe;
        }

        /// <summary>
        /// Returns false when the file cannot be written; the report is still kept for ReSaveReport.
        /// </summary>
        public bool SaveReport(String fileName, bool hideDirectories, bool hideAccounts, bool hideInheritedPermissions)
        {
            // The page is built in memory first so ReSaveReport can write it again without
            // rescanning; 100000 is only the starting capacity, and the stream grows as needed.
            ms = new MemoryStream(100000);
            mw = new StreamWriter(ms);

            mw.WriteLine("<html>");
            mw.WriteLine("<head><title>AccessScanner</title><style type=\"text/css\">");
            mw.WriteLine("table { border-width: 0px 1px 1px 1px; border-style: solid; margin: 4px 4px 4px 0px; border-color: black; }");
            mw.WriteLine("td { margin: 0px; font-family: arial; font-size: 9pt; }");
            mw.WriteLine("div { margin: 0px; font-family: arial; font-size: 9pt; }");
            mw.WriteLine("ul { vertical-align: bottom; list-style-type: square; }");
            mw.WriteLine(".dirname { font-weight: bold; }");
            mw.WriteLine("ul.accesslist { padding: 2px 20px 2px 20px; margin: 0px; }");
            mw.WriteLine("td.title { border-top: 1px solid black }");
            mw.WriteLine("div.owner { background: #E0FFA0; padding: 2px; }");
            mw.WriteLine(".accesslist { background: #C0C0FF; }");
            mw.WriteLine(".error { background: #FF8060; padding: 3px;}");
            mw.WriteLine(".missed { color: #C00000; }");
            mw.WriteLine(".noinheritance { background: #B080FF; font-size: 12pt; padding: 4px;}");
            mw.WriteLine(".toolong { background: #FFFF60; }");
            mw.WriteLine("</style>");
            mw.WriteLine("<script language=\"JavaScript\">");
            mw.WriteLine("function showhide(id) { if (document.getElementById) document.getElementById(id).style.display = document.getElementById(id).style.display == 'none' ? 'block' : 'none'; else document.all.id.style.display = document.all.id.style.display == 'none' ? 'block' : 'none'; }");
            mw.WriteLine("function hidediv(id) { if (document.getElementById) document.getElementById(id).style.display = 'none'; else document.all.id.style.display = 'none'; }");
            mw.WriteLine("function showdiv(id) { if (document.getElementById) document.getElementById(id).style.display = 'block'; else document.all.id.style.display = 'block'; }");
            mw.WriteLine("</script></head>");
            mw.WriteLine("<body>");
            mw.WriteLine("<div><a href=\"#\" onclick=\"showhide('legend'); return;\">Legend</a></div>");
            mw.WriteLine("<div id=\"legend\" style=\"width: 200px; display: none;\">");
            mw.WriteLine("<div class=\"accesslist\">Access rules</div>");
            mw.WriteLine("<div class=\"owner\">Directory owner</div>");
            mw.WriteLine("<div class=\"noinheritance\" style=\"font-size: 9pt;\">&#x0424; Inheritance disabled</div>");
            mw.WriteLine("<div class=\"error\">Access denied to you</div>");
            mw.WriteLine("<div class=\"missed\">Inconsistently missing rules from parent</div>");
            mw.WriteLine("<div class=\"toolong\">Directory name longer than 255 characters</div>");
            mw.WriteLine("</div>");
            if (root != null)
            {
                // Counts must be computed before writing, because WriteDirectory hides subtrees
                // whose total is zero.
                root.CalculateAccessNumbers();
                mw.WriteLine("<table cellspacing=\"0\">");
                WriteDirectory(mw,root, hideDirectories, hideAccounts, hideInheritedPermissions);
                mw.WriteLine("</table>");
            }
            else
            {
                mw.WriteLine("<p>The list is empty</p>");
            }
            mw.WriteLine("</body></html>");
            // Pushes buffered text into the stream; without it, the copy would lose the end of the
            // page.
            mw.Flush();
            return ReSaveReport(fileName);
        }

        public bool ReSaveReport(String fileName)
        {
            // Returns false until SaveReport has built a page.
            if (ms == null)
                return false;
            TextWriter tw = null;
            // An IOException or UnauthorizedAccessException while the file is opened or written
            // gives false instead of an exception, and the writer is closed in every case.
            try
            {
                tw = new StreamWriter(fileName);
                // Rewinds the stream so each call copies the page from the start, which lets the
                // same report be written again.
                ms.Seek(0, SeekOrigin.Begin);
                TextReader tr = new StreamReader(ms);
                String line;
                while ((line = tr.ReadLine()) != null)
                {
                    tw.WriteLine(line);
                }
                tw.Close();
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            finally
            {
                if (tw != null)
                {
                    tw.Close();
                }
            }
            return true;
        }

        /// <summary>
        /// Writes one table row per directory. The first cell holds the name, styled by Error and
        /// marked with a symbol when inheritance is disabled. The second cell holds the owner, the
        /// access list and a nested table of children. A cell that gets none of these holds a
        /// non-breaking space instead of staying blank.
        /// </summary>
        private void WriteDirectory(TextWriter tw, DirectoryEntry de, bool hideDirectories, bool hideAccounts, bool hideInheritedPermissions)
        {
            // With hideDirectories set, a directory with no effect anywhere in its subtree is left
            // out together with all its children.
            if ((hideDirectories==true)&&(de.TotalEffectCount==0))
                return;
            tw.WriteLine("<tr><td valign=\"top\" class=\"title\">");
            if (de.Error==DirectoryEntry.None)
            {
                tw.WriteLine("<span class=\"dirname\">");
            }
            else if (de.Error == DirectoryEntry.PermissionError)
            {
                tw.WriteLine("<span class=\"error\">");
            }
            else if (de.Error == DirectoryEntry.PathLengthError)
            {
                tw.WriteLine("<span class=\"toolong\">");
            }
            if ((de.InheritsPermissionsFromParent == false) && (de.Error == DirectoryEntry.None))
            {
                tw.Write("<span class='noinheritance'>&#x0424;</span> ");
            }
            tw.WriteLine(HttpUtility.HtmlEncode(de.ToString()) + "</span>");
            tw.WriteLine("</td>");
            tw.WriteLine("<td class=\"title\">");
            bool empty = true;
            // Both owners are null when owners were not scanned, so nothing is shown. At the root,
            // ParentOwner is null, so any scanned owner is shown.
            if ((de.Owner != null) && (!de.Owner.Equals(de.ParentOwner)))
            {
                tw.WriteLine("<div class=\"owner\">");
                tw.WriteLine(HttpUtility.HtmlEncode(de.Owner));
                tw.WriteLine("</div>");
                empty = false;
            }
            // The list is written only when the directory has non-inherited entries, but all
            // entries are then considered, inherited ones included, and filtered below. The list
            // is skipped for paths that are too long.
            if ((de.RuleCount > 0) && (de.Error != DirectoryEntry.PathLengthError))
            {
                tw.WriteLine("<ul class=\"accesslist\">");
                foreach (AccessEntry ae in de.accessList)
                {
                    // Filters in order: system accounts when hideAccounts is set; inherited
                    // entries when hideInheritedPermissions is set, except in a directory with
                    // inheritance disabled; and broken copies in a directory with inheritance
                    // disabled. Broken entries that pass get the missed style.
                    if ((hideAccounts==false)||(isSystemAccount(ae.Name)==false))
                    {
                        if ((hideInheritedPermissions==false)||(ae.Inherited==false)||(de.InheritsPermissionsFromParent==false))
                        {
                            if ((ae.Broken==false)||(de.InheritsPermissionsFromParent==true))
                            {
                                if (ae.Broken == true)
                                {
                                    tw.Write("<li class='missed'>");
                                }
                                else
                                {
                                    tw.Write("<li>");
                                }
                                tw.WriteLine(HttpUtility.HtmlEncode(ae.Name) + " <i>" + HttpUtility.HtmlEncode(ae.Type) + "</i></li>");
                            }
                        }
                    }
                }
                tw.WriteLine("</ul>");
                empty = false;
            }
            // The nested table opens only if at least one child has a nonzero total. Every child
            // is then passed down and applies hideDirectories itself, so with hiding off, quiet
            // siblings of an interesting child are still shown.
            if (de.interestingSubdirectoryCount() > 0)
            {
                tw.WriteLine("<table cellspacing=\"0\">");
                foreach (DirectoryEntry ide in de.subDirectories)
                {
                    WriteDirectory(tw, ide, hideDirectories, hideAccounts, hideInheritedPermissions);
                }
                tw.WriteLine("</table>");
                empty = false;
            }
            if (empty == true)
            {
                tw.Write("&nbsp;");
            }
            tw.WriteLine("</td></tr>");
        }

        /// <summary>
        /// Exact, case-sensitive match against seven fixed account names, consulted only when
        /// hideAccounts is set.
        /// </summary>
        private bool isSystemAccount(String name)
        {
            if (name == "CREATOR OWNER")
                return true;
            if (name == "NT AUTHORITY\\Authenticated Users")
                return true;
            if (name == "NT AUTHORITY\\SYSTEM")
                return true;
            if (name == "NT AUTHORITY\\BATCH")
                return true;
            if (name == "NT AUTHORITY\\INTERACTIVE")
                return true;
            if (name == "NT AUTHORITY\\SERVICE")
                return true;
            if (name == "NT AUTHORITY\\LOCAL SERVICE")
                return true;
            return false;
        }

        /// <summary>
        /// Runs on the worker thread, and each message goes through Invoke so the label changes on
        /// the UI thread. Each of these calls also sets the bar to 0, the final Done included.
        /// </summary>
        public void Scan()
        {
            if (parentForm!=null)
                parentForm.Invoke(parentForm.updateProgressDelegate, "Counting directories...", 0);
            if (parentForm != null)
                parentForm.Invoke(parentForm.updateProgressDelegate, "Scanning...", 0);
            root = this.Scan(folder);
            if (parentForm != null)
                parentForm.Invoke(parentForm.updateProgressDelegate, "Done", 0);
        }

        /// <summary>
        /// Counts the directory itself plus all descendants, so a folder with two empty subfolders
        /// gives 3.
        /// </summary>
        private int CountDirectories(DirectoryInfo dirInfo)
        {
            int count = 1;
            DirectoryInfo[] dirs = dirInfo.GetDirectories();
            foreach (DirectoryInfo d in dirs)
            {
                count += CountDirectories(d);
            }
            return count;
        }

        private DirectoryEntry Scan(String directoryName)
        {
            return Scan(directoryName, 0, 100, null);
        }

        /// <summary>
        /// Scans one directory and its subtree, which are given the progress range from
        /// startProgress to endProgress. Owners are read as account names, with the SID string used
        /// when the owner cannot be mapped. A rule counts as inherited when the parent has an entry
        /// with the same name and type. An error is recorded on the entry, which is still returned
        /// and linked into the parent with whatever was read before the failure.
        /// </summary>
        private DirectoryEntry Scan(String directoryName, double startProgress, double endProgress, DirectoryEntry parent)
        {
            DirectoryEntry de = new DirectoryEntry(directoryName, parent);
            try
            {
                DirectoryInfo di = new DirectoryInfo(de.Name);
                DirectorySecurity ds = di.GetAccessControl();
                if (scanOwner)
                {
                    try
                    {
                        de.Owner = ds.GetOwner(typeof(NTAccount)).Value;
                    }
                    catch (IdentityNotMappedException)
                    {
                        de.Owner = ds.GetOwner(typeof(SecurityIdentifier)).Value;
                    }
                }
                // Both explicit and inherited rules are read, translated to account names; rules
                // are marked protected when inheritance is disabled, which sets the flag below.
                AuthorizationRuleCollection arc = ds.GetAccessRules(true, true, typeof(NTAccount));
                de.InheritsPermissionsFromParent = !(ds.AreAccessRulesProtected);
                if (arc.Count > 0)
                {
                    foreach (FileSystemAccessRule fsac in arc)
                    {
                        AccessEntry ae = new AccessEntry(fsac);
                        if (parent != null)
                        {
                            if (parent.FindAccessRule(ae) == true)
                            {
                                ae.Inherited = true;
                            }
                        }
                        de.AddAccessRule(ae);
                    }
                }
                // Must follow the loop above, because it adds broken copies only for parent rules
                // not already present.
                de.CheckInheritingRules();
                DirectoryInfo[] dirs = di.GetDirectories();
                // The range is split evenly among the children: with 0 to 100 and four subfolders,
                // the second one gets 25 to 50. With no subfolders, the loop does not run.
                double step = (endProgress - startProgress)/dirs.Length;
                double sp = startProgress;
                foreach (DirectoryInfo diSub in dirs)
                {
                    DirectoryEntry deSub = Scan(directoryName + "\\" + diSub.Name, sp, sp+step, de);
                    de.AddSubDirectory(deSub);
                    de.DirectoryCount += deSub.DirectoryCount;
                    sp += step;
                }
            }
            catch (System.UnauthorizedAccessException)
            {
                de.Error = DirectoryEntry.PermissionError;
            }
            catch (PathTooLongException)
            {
                de.Error = DirectoryEntry.PathLengthError;
            }
            // Each finished directory reports the end of its range, capped at 100, the bar's
            // default maximum.
            int progress = (int)endProgress;
            if (progress > 100)
                progress = 100;
            if (parentForm != null)
                parentForm.Invoke(parentForm.updateProgressDelegate, null, progress);
            return de;
        }
    }
}

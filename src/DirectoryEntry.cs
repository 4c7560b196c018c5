/*
 * Models one scanned directory as a tree node that owns its access entries and child nodes and
 * keeps a link to its parent. The scanner builds the tree top down and fills each node's rules
 * before calling CheckInheritingRules, which needs the parent's list to be complete already.
 * Before rendering, CalculateAccessNumbers runs on the root so every node's counts cover its whole
 * subtree, and these counts decide which directories the report hides.
 */
using System;
using System.Collections.Generic;

namespace AccessScanner
{
    class DirectoryEntry
    {
        /// <summary>
        /// Values for Error; the report chooses the style of the directory name from them.
        /// </summary>
        public const int None = 0;
        public const int PermissionError = 1;
        public const int PathLengthError = 2;

        String name;
        String shortName;
        string owner;
        DirectoryEntry parent;

        public LinkedList<AccessEntry> accessList;
        public LinkedList<DirectoryEntry> subDirectories;
        int error;
        int totalEffectCount;
        int effectCount;
        int ruleCount;
        int directoryCount;
        bool inheritsPermissionsFromParent;

        public DirectoryEntry(String n)
            : this(n,null)
        {
        }

        public DirectoryEntry(String n, DirectoryEntry p)
        {
            name = n;
            parent = p;
            // Keeps the part after the last backslash, so "C:\Data\Docs" gives "Docs". A name
            // without a backslash is kept whole, and a name ending in a backslash, such as "C:\",
            // gives an empty part and falls back to the full name.
            shortName = name.Substring(name.LastIndexOf('\\')+1, name.Length-name.LastIndexOf('\\')-1);
            if (shortName.Equals("")) { shortName = name; };
            accessList = new LinkedList<AccessEntry>();
            subDirectories = new LinkedList<DirectoryEntry>();
            // Counts the directory itself; the scanner adds each child's count to it.
            directoryCount = 1;
        }

        public override string ToString()
        {
            return shortName;
        }

        public String Name
        {
            get { return name; }
        }

        public string Owner
        {
            get { return owner; }
            set { owner = value; }
        }

        public string ParentOwner
        {
            get { return (parent==null)?null:parent.owner; }
        }

        public int EffectCount
        {
            get { return effectCount; }
        }

        public int RuleCount
        {
            get { return ruleCount; }
        }

        public bool InheritsPermissionsFromParent
        {
            get { return inheritsPermissionsFromParent; }
            set { inheritsPermissionsFromParent = value; }
        }

        public int TotalEffectCount
        {
            get { return totalEffectCount; }
        }

        public int DirectoryCount
        {
            get { return directoryCount; }
            set { directoryCount = value; }
        }

        public int Error
        {
            get { return error; }
            set { error = value; }
        }

        public bool isEmpty()
        {
            return accessList.First == null;
        }

        /// <summary>
        /// Counts only children whose subtree total is above zero, so the counts must be calculated
        /// first.
        /// </summary>
        public int interestingSubdirectoryCount()
        {
            int count = 0;
            foreach (DirectoryEntry de in subDirectories)
            {
                if (de.totalEffectCount > 0)
                    count++;
            }
            return count;
        }

        public void AddAccessRule(String s)
        {
            accessList.AddLast(new AccessEntry(s));
        }

        public void AddAccessRule(AccessEntry ae)
        {
            accessList.AddLast(ae);
        }

        public void AddSubDirectory(DirectoryEntry e)
        {
            subDirectories.AddLast(e);
        }

        /// <summary>
        /// effectCount counts what makes this directory worth showing: an owner that differs from
        /// the parent's (always the case at the root), an error, and each non-inherited entry,
        /// broken copies included. Example: a child with the parent's owner, no error and two own
        /// rules gets 2. Children are calculated first and their totals are added, so
        /// totalEffectCount covers the whole subtree.
        /// </summary>
        public void CalculateAccessNumbers()
        {
            totalEffectCount = 0;
            effectCount = 0;
            if ((parent==null) || (owner!=parent.Owner))
                effectCount++;
            if (Error != None)
                effectCount++;
            foreach (AccessEntry ae in accessList)
            {
                if (ae.Inherited == false)
                {
                    effectCount++;
                    ruleCount++;
                }
            }
            foreach (DirectoryEntry de in subDirectories)
            {
                de.CalculateAccessNumbers();
                totalEffectCount += de.totalEffectCount;
            }
            totalEffectCount += effectCount;
        }

        /// <summary>
        /// Linear search using AccessEntry.Equals, so a match needs the same name and the same type
        /// string.
        /// </summary>
        public bool FindAccessRule(AccessEntry ae)
        {
            foreach (AccessEntry a in accessList)
            {
                if (ae.Equals(a))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Adds a broken, non-inherited copy of each parent rule that has no equal entry here. The
        /// parent's own broken copies are skipped, so a missing rule is flagged only below the
        /// directory where it first disappears.
        /// </summary>
        public void CheckInheritingRules()
        {
            if (parent == null)
                return;
            foreach (AccessEntry a in parent.accessList)
            {
                if ((!(a.Broken)) && (FindAccessRule(a)==false))
                {
                    AccessEntry aeb = new AccessEntry(a);
                    aeb.Broken = true;
                    aeb.Inherited = false;
                    AddAccessRule(aeb);
                }
            }
        }
    }
}

/*
 * Holds one access rule as an account name plus a compact type string such as "+write" or "-read",
 * along with two flags the scanner sets: Inherited when the parent directory has an equal rule,
 * and Broken when the entry is a copy of a parent rule missing from this directory.
 */
using System;
using System.Security.AccessControl;
using System.Security.Principal;

namespace AccessScanner
{
    class AccessEntry
    {
        String name;
        String type;
        bool inherited;
        bool broken;

        public AccessEntry(String name)
            : this(name,null)
        {
        }

        public AccessEntry(String name, String type)
        {
            this.name = name;
            this.type = type;
        }

        /// <summary>
        /// The type starts with + for allow or - for deny, so a length of one means no right has
        /// been named yet. Example: an allow rule with ChangePermissions and WriteData becomes
        /// "+changeperm,write," and the trailing comma is cut to give "+changeperm,write".
        /// </summary>
        public AccessEntry(FileSystemAccessRule fsac)
        {
            name = fsac.IdentityReference.Value;
            if (fsac.AccessControlType == AccessControlType.Allow)
            {
                type = "+";
            }
            else
            {
                type = "-";
            }
            FileSystemRights rights = fsac.FileSystemRights;
            if ((rights & FileSystemRights.ChangePermissions)!=0)
            {
                type += "changeperm,";
            } 
            // Only the first match among write, delete and read is recorded, so a rule with both
            // WriteData and ReadData shows only write; createfolder below is added only when
            // nothing else was named.
            if ((rights & FileSystemRights.WriteData) != 0)
            {
                type += "write,";
            }
            else if ((rights & FileSystemRights.Delete) != 0)
            {
                type += "del,";
            }
            else if ((rights & FileSystemRights.ReadData) != 0)
            {
                type += "read,";
            }
            if (type.Length <= 1)
            {
                if ((rights & FileSystemRights.AppendData) != 0)
                    type += "createfolder,";
            }

            if (type.Length > 1)
                type = type.Substring(0, type.Length-1);
        }

        public override string ToString()
        {
            return name + " " + type;
        }

        /// <summary>
        /// Used to make a flagged copy of a parent's entry without changing the parent's own entry.
        /// </summary>
        public AccessEntry(AccessEntry o)
        {
            name = o.name;
            type = o.type;
            inherited = o.inherited;
            broken = o.broken;
        }

        public String Name
        {
            get { return name; }
        }

        public bool Inherited
        {
            get { return inherited; }
            set { inherited = value; }
        }

        public bool Broken
        {
            get { return broken; }
            set { broken = value; }
        }

        public String Type
        {
            get { return type; }
        }

        /// <summary>
        /// Compares name and type only and ignores both flags. As an overload, it is not used by
        /// code that calls Object.Equals.
        /// </summary>
        public bool Equals(AccessEntry o)
        {
            if ((name == o.name) && (type == o.type))
                return true;
            return false;
        }
    }
}
